/*
 * Wanders between random nearby points, pausing at each before picking the next.
 */
using UnityEngine;
using UnityEngine.AI;

public class ZombiePatrolState : BaseZombieAIState
{
    private float waitAtTarget = 3;

    private float targetReachTime;
    private NavMeshPath path;
    private int currentPathIndex;
    private bool targetReached;
    
    /// <summary>
    /// Clears any target so patrol never holds on to a chased character.
    /// </summary>
    public override void InitState()
    {
        base.InitState();

        controller.Target = null;
        
        GenerateNewTarget();
    }

    public override void UpdateState()
    {
        base.UpdateState();

        // Counts as arrived within 3 units of the agent's current destination. The wait timer
        // starts only once per target.
        if (!targetReached && Vector3.Distance(controller.transform.position, controller.Zombie.Movement.NavAgent.destination) < 3)
        {
            targetReachTime = Time.time;
            targetReached = true;
        }

        // After 3 seconds at a point, a new point is chosen.
        if (targetReached && Time.time - targetReachTime > waitAtTarget)
        {
            GenerateNewTarget();
            return;
        }
    }

    private void GenerateNewTarget()
    {
        // The integer Random.Range gives -15 to 14 on each axis, relative to the current position.
        var target = controller.transform.position + new Vector3(Random.Range(-15, 15), 0, Random.Range(-15, 15));
        
        targetReached = false;
        
        controller.Zombie.Movement.MoveTo(target);
    }
}
