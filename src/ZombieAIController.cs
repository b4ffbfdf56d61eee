/*
 * Runs a zombie's state machine and holds its current target for the states to read.
 */
using UnityEngine;

public class ZombieAIController : StateController<BaseZombieAIState>
{
   [SerializeField] 
   private Zombie zombie;
   
   private Character target;

   public Zombie Zombie
   {
      get
      {
         return zombie;
      }
   }

   /// <summary>
   /// Set by ZombieDetector and cleared when patrol begins.
   /// </summary>
   public Character Target
   {
      get
      {
         return target;
      }
      set
      {
         target = value;
      }
   }
   
   /// <summary>
   /// Gives every state this controller before it initializes.
   /// </summary>
   protected override void PrepareStateForInit(BaseZombieAIState state)
   {
      base.PrepareStateForInit(state);
      state.controller = this;
   }

   /// <summary>
   /// Prepares the zombie's components before the first state uses them, then starts patrolling.
   /// </summary>
   private void Start()
   {
      Zombie.PrepareCharacter();
      
      ChangeState(new ZombiePatrolState());
   }
}
