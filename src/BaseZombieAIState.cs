/*
 * Base for zombie AI states, carrying a reference to their ZombieAIController.
 */
using UnityEngine;

public class BaseZombieAIState : BaseState
{
   public ZombieAIController controller;
}
