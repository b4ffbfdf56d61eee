/*
 * Performs a cooldown-limited melee attack.
 */
using UnityEngine;

public class CharacterAttacker : MonoBehaviour
{
    protected Character controller;

    [SerializeField] 
    private float attackInterval = 2;

    [SerializeField] 
    private uint attackDamage = 30;
    
    private float lastAttack;
    
    public virtual void PrepareAttacker(Character controller)
    {
        this.controller = controller;
        lastAttack = 0;
    }

    /// <summary>
    /// With lastAttack 0 and interval 2, the first attack fires only once Time.time exceeds 2.
    /// Every attack plays the animation, but damage is dealt only when the attacker is a Zombie
    /// with a ZombieAIController. That damage goes to its Target, which must be set.
    /// </summary>
    public void Attack()
    {
        if (Time.time - lastAttack > attackInterval)
        {
            lastAttack = Time.time;
            controller.CharacterAnimator.SetTrigger("Attack");
            if (controller is Zombie)
            {
                var zombieController = controller.GetComponent<ZombieAIController>();
                if (zombieController)
                {
                    var character = zombieController.Target.GetComponent<Character>();
                    if (character)
                    {
                        character.Health.DealDamage(attackDamage);
                    }
                }
            }
        }
    }
}
