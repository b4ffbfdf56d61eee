/*
 * Pursues the target at full speed and hands off to attack, patrol or transport depending on
 * distance and the target's state.
 */
using UnityEngine;

public class ZombieChaseState : BaseZombieAIState
{
    private float attackRange = 1;
    private float maxChaseDistance = 20;
    
    /// <summary>
    /// Clears slow movement while chasing; DeinitState sets it back on every exit.
    /// </summary>
    public override void InitState()
    {
        base.InitState();
        
        controller.Zombie.Movement.IsSlowerDown = false;
    }

    public override void UpdateState()
    {
        base.UpdateState();
        if (controller.Target)
        {
            if (!controller.Target.Health.IsAlive)
            {
                controller.ChangeState(new ZombiePatrolState());
                return;
            }
            
            // A player no longer carrying the antenna sends the zombie to ZombieTransportState.
            if (controller.Target is Player && !(controller.Target as Player).HasAntena)
            {
                controller.ChangeState(new ZombieTransportState());
                return;
            }
            
            // Below 1 unit the zombie attacks, beyond 20 it gives up and patrols, and otherwise it
            // re-paths toward the target every frame.
            var distance = Vector3.Distance(controller.transform.position, controller.Target.transform.position);
            if (distance < attackRange)
            {
                controller.ChangeState(new ZombieAttackState());
            }
            else if (distance > maxChaseDistance)
            {
                controller.ChangeState(new ZombiePatrolState());
            }
            else
            {
                controller.Zombie.Movement.MoveTo(controller.Target.transform.position);
            }
        }
    }

    public override void DeinitState()
    {
        controller.Zombie.Movement.IsSlowerDown = true;
        
        base.DeinitState();
    }
}
