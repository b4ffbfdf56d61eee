/*
 * Moves a character through its NavMeshAgent, either toward a destination or by a direct step. It
 * keeps the animator's Velocity parameter in sync. Every movement call is ignored while the
 * animator's Die bool is set. IsSlowerDown chooses between the two speeds.
 */
using UnityEngine;
using UnityEngine.AI;


public class CharacterMovement : MonoBehaviour
{
    protected Character controller;
    protected NavMeshAgent navAgent;

    [SerializeField] 
    private bool isSlowedDown;

    [SerializeField] 
    private float normalSpeed = 10;

    [SerializeField] 
    private float slowSpeed = 7;

    public NavMeshAgent NavAgent
    {
        get
        {
            return navAgent;
        }
    }

    /// <summary>
    /// Takes effect on the next MoveTo, which sets the agent speed, or the next MoveBy, which reads
    /// CurrentSpeed directly.
    /// </summary>
    public bool IsSlowerDown
    {
        get
        {
            return isSlowedDown;
        }
        set
        {
            isSlowedDown = value;
        }
    }

    private float CurrentSpeed
    {
        get
        {
            return isSlowedDown ? slowSpeed : normalSpeed;
        }
    }

    public virtual void PrepareMovement(Character controller)
    {
        this.controller = controller;
        navAgent = GetComponent<NavMeshAgent>();
    }

    /// <summary>
    /// Velocity is refreshed only while the agent has a path, clamped so any speed of 1 or more
    /// reads as 1.
    /// </summary>
    private void Update()
    {
        if (navAgent.hasPath)
        {
            controller.CharacterAnimator.SetFloat("Velocity", Mathf.Clamp01(navAgent.velocity.magnitude));
        }
    }

    /// <summary>
    /// Velocity is set to 1 right away, before the agent starts moving.
    /// </summary>
    public virtual void MoveTo(Vector3 targetPosition)
    {
        if (controller.CharacterAnimator.GetBool("Die"))
        {
            return;
        }
        controller.CharacterAnimator.SetFloat("Velocity", 1);
        navAgent.speed = CurrentSpeed;
        navAgent.SetDestination(targetPosition);
    }

    /// <summary>
    /// Steps the agent directly without pathfinding. The input is normalized, so speed does not
    /// depend on its length; only the animator sees that length. For example, (0.3,0,0.4) has
    /// length 0.5, so Velocity is 0.5, and the step is CurrentSpeed*deltaTime along (0.6,0,0.8).
    /// </summary>
    public virtual void MoveBy(Vector3 moveDirection)
    {
        if (controller.CharacterAnimator.GetBool("Die"))
        {
            return;
        }
        
        controller.CharacterAnimator.SetFloat("Velocity", Mathf.Clamp01(moveDirection.magnitude));
        RotateTo(moveDirection);
        navAgent.Move(moveDirection.normalized * CurrentSpeed * Time.deltaTime);
    }

    public virtual void LookAt(Vector3 lookTarget)
    {
        if (controller.CharacterAnimator.GetBool("Die"))
        {
            return;
        }
        
        // Flattens the target to the agent's height so only yaw changes.
        lookTarget.y = navAgent.transform.position.y;
        navAgent.transform.LookAt(lookTarget);
    }

    public virtual void RotateTo(Vector3 direction)
    {
        if (controller.CharacterAnimator.GetBool("Die"))
        {
            return;
        }

        // A zero vector is skipped because it would set a zero forward.
        if (direction.magnitude <= 0)
        {
            return;
        }

        direction.y = 0;
        direction = direction.normalized;
        navAgent.transform.forward = direction;
    }
}
