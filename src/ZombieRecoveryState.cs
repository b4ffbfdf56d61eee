/*
 * Keeps a downed zombie in place for ten seconds, then heals it and resumes patrol.
 */
using UnityEngine;

public class ZombieRecoveryState : BaseZombieAIState
{
    private float startTime;
    
    private float recoveryTime = 10;
    
    public override void InitState()
    {
        base.InitState();

        startTime = Time.time;
        
        controller.Zombie.Movement.MoveTo(controller.transform.position);
    }

    public override void UpdateState()
    {
        base.UpdateState();
        // Heal() restores the default amount, which clears the Die bool, before patrol starts
        // moving the zombie again.
        if (Time.time - startTime > recoveryTime)
        {
            controller.Zombie.Health.Heal();
            controller.ChangeState(new ZombiePatrolState());
        }
    }
}
