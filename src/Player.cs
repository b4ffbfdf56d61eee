/*
 * The player character adds a shooter and the antenna-carrying flag.
 */
using UnityEngine;

public class Player : Character
{
    [SerializeField] 
    private CharacterShooter shooter;

    [SerializeField] 
    private bool hasAntena;

    public CharacterShooter Shooter
    {
        get
        {
            return shooter;
        }
    }
    
    public bool HasAntena {
        get
        {
            return hasAntena;
        }
        set
        {
            hasAntena = value;
        }
    }

    /// <summary>
    /// Base preparation runs first, then the shooter is prepared.
    /// </summary>
    public override void PrepareCharacter()
    {
        base.PrepareCharacter();
        
        shooter.PrepareShooter(this);
    }
}
