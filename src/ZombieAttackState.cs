/*
 * Attacks the target while it is in reach.
 */
using UnityEngine;

public class ZombieAttackState : BaseZombieAIState
{
    private float attackRange = 2;

    /// <summary>
    /// Target must be non-null here. A dead target returns the zombie to patrol. Within 2 units it
    /// attacks, with the attacker's own cooldown limiting hits; otherwise it goes back to chase.
    /// Chase enters this state only below 1 unit, so small movements don't flip between the two
    /// states.
    /// </summary>
    public override void UpdateState()
    {
        base.UpdateState();
        
        if (!controller.Target.Health.IsAlive)
        {
            controller.ChangeState(new ZombiePatrolState());
            return;
        }
        var distance = Vector3.Distance(controller.transform.position, controller.Target.transform.position);
        
        if (distance < attackRange)
        {
            controller.Zombie.Attacker.Attack();
        }
        else
        {
            controller.ChangeState(new ZombieChaseState());
        }
    }
}
