/*
 * Bundles a character's health, movement, animator and grabber, and prepares them together so each
 * part can reach the others through this object.
 */
using UnityEngine;



public class Character : MonoBehaviour
{
    [SerializeField] 
    private CharacterHealth health;
    
    [SerializeField] 
    private CharacterMovement movement;

    [SerializeField] 
    private Animator characterAnimator;

    [SerializeField] 
    private CharacterGraber graber;

    public CharacterHealth Health
    {
        get
        {
            return health;
        }
    }

    public CharacterMovement Movement
    {
        get
        {
            return movement;
        }
    }

    public Animator CharacterAnimator
    {
        get
        {
            return characterAnimator;
        }
    }

    public CharacterGraber Graber
    {
        get
        {
            return graber;
        }
    }
    
    /// <summary>
    /// Passes this character to each part in turn. PrepareHealth already uses CharacterAnimator, so
    /// the animator must be assigned. Player overrides this to also prepare its shooter.
    /// </summary>
    public virtual void PrepareCharacter()
    {
        health.PrepareHealth(this);
        movement.PrepareMovement(this);
        graber.PrepareGrabber(this);
    }
}
