/*
 * Tracks unsigned health, triggers death and recovery, and reports deaths to the game's events. A
 * zombie that dies is put into its recovery state, while a player death raises the player-died
 * event.
 */
using UnityEngine;

public class CharacterHealth : MonoBehaviour
{
    [SerializeField] 
    protected uint healthAmount = 100;

    private uint defaultHealth;

    protected Character controller;

    public uint HealthAmount
    {
        get
        {
            return healthAmount;
        }
    }

    public bool IsAlive
    {
        get
        {
            return healthAmount != 0;
        }
    }

    public virtual void PrepareHealth(Character controller)
    {
        this.controller = controller;
        // Captures the inspector value as the amount that a no-argument Heal restores.
        defaultHealth = healthAmount;
        
        this.controller.CharacterAnimator.SetBool("Die", false);
    }

    /// <summary>
    /// Clamps at zero instead of letting uint wrap: 30 damage at 20 health leaves 0. Damage to an
    /// already dead character is ignored, so Die runs once per death.
    /// </summary>
    public void DealDamage(uint damage)
    {
        if (healthAmount == 0)
        {
            return;
        }
        
        if (damage > healthAmount)
        {
            healthAmount = 0;
        }
        else
        {
            healthAmount -= damage;
        }

        if (!IsAlive)
        {
            Die();
        }
    }

    /// <summary>
    /// There is no cap: at 40 health with default 100, Heal() gives 140. Heal(0) behaves like
    /// Heal().
    /// </summary>
    public void Heal(uint heal = 0)
    {
        if (heal == 0)
        {
            heal = defaultHealth;
        }
        
        healthAmount += heal;

        if (IsAlive)
        {
            Recover();
        }
    }

    /// <summary>
    /// The Die animator bool also acts as the movement gate in CharacterMovement. Zombies switch to
    /// ZombieRecoveryState and raise the zombie-died event; the player raises the player-died
    /// event.
    /// </summary>
    protected virtual void Die()
    {
        controller.CharacterAnimator.SetBool("Die", true);
        
        if (controller is Zombie)
        {
            var aiController = controller.GetComponent<ZombieAIController>();
            if (aiController)
            {
                aiController.ChangeState(new ZombieRecoveryState());
            }
            
            var game = FindObjectOfType<GameController>();
            if (game)
            {
                game.GameEvents.CallOnZombieDied();
            }
        }

        if (controller is Player)
        {
            var game = FindObjectOfType<GameController>();
            if (game)
            {
                game.GameEvents.CallOnPlayerDied();
            }
        }
    }

    protected virtual void Recover()
    {
        controller.CharacterAnimator.SetBool("Die", false);
    }
}
