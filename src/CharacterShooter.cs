/*
 * Fires bullets on a cooldown, blocked while the player carries the antenna.
 */
using UnityEngine;

public class CharacterShooter : MonoBehaviour
{
    protected Character controller;

    [SerializeField] 
    private float shootInterval = 0.2f;

    private float lastShoot;

    [SerializeField] 
    private Transform spawnBulletPoint;
    
    [SerializeField] 
    private GameObject bulletPrefab;
    
    public virtual void PrepareShooter(Character controller)
    {
        this.controller = controller;
        lastShoot = 0;
    }

    public void Shoot()
    {
        // Carrying the antenna disables shooting for the player only.
        if (controller is Player && ((controller as Player).HasAntena))
        {
            return;
        }

        // A 0.2 second interval allows at most about five shots per second. The spawned bullet
        // launches itself in its own Awake.
        if (Time.time - lastShoot > shootInterval)
        {
            controller.CharacterAnimator.SetTrigger("FireGun");
            lastShoot = Time.time;
            Instantiate(bulletPrefab, spawnBulletPoint.position, spawnBulletPoint.rotation);
        }
    }
}
