/*
 * Starts a chase when a living player carrying the antenna enters this trigger.
 */
using UnityEngine;

public class ZombieDetector : MonoBehaviour
{
    [SerializeField] 
    private ZombieAIController aiController;
    
    /// <summary>
    /// Sets the target and enters a fresh chase even if the zombie is already chasing.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        var player = other.GetComponent<Player>();
        
        if (player && player.Health.IsAlive && player.HasAntena)
        {
            aiController.Target = player;
            aiController.ChangeState(new ZombieChaseState());
        }
    }
}
