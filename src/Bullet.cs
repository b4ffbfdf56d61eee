/*
 * A bullet that launches itself on creation and damages the first Character it hits.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    private Rigidbody rigid;

    [SerializeField] 
    private float force = 10;

    [SerializeField] 
    private uint damage = 10;

    private void Awake()
    {
        rigid = GetComponent<Rigidbody>();
        // VelocityChange sets speed directly, ignoring mass, along the bullet's own spawn
        // rotation.
        rigid.AddRelativeForce(Vector3.forward * force, ForceMode.VelocityChange);
        
        // Removes the bullet after 3 seconds if it hits nothing.
        Destroy(gameObject, 3);
    }

    private void OnCollisionEnter(Collision collision)
    {
        var character = collision.gameObject.GetComponent<Character>();
        if (character)
        {
            character.Health.DealDamage(damage);
        }
        
        // Destroyed on any collision; damage applies only if the other object has a Character.
        Destroy(gameObject);
    }
}
