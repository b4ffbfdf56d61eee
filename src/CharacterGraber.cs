/*
 * Lets a character pick up and put down one grabbable object it overlaps. Triggers record the
 * object in range, Grab moves it to held, and Drop moves it back. For the player, holding an
 * object sets HasAntena, switches to slow movement and updates the goal text.
 */
using UnityEngine;

public class CharacterGraber : MonoBehaviour
{
    protected Character controller;

    private GrabableObject objectInRange;
    private GrabableObject holdingObject;
    
    public virtual void PrepareGrabber(Character controller)
    {
        this.controller = controller;
    }

    /// <summary>
    /// Does nothing unless a trigger has recorded an object in range. Any grabbed object counts as
    /// the antenna for the player, which also blocks shooting and marks the player for zombie
    /// detection.
    /// </summary>
    public void Grab()
    {
        if (objectInRange)
        {
            objectInRange.GrabObject(controller.gameObject);
            holdingObject = objectInRange;
            objectInRange = null;
            
            if (controller is Player)
            {
                (controller as Player).HasAntena = true;
                
                // Carrying makes later MoveTo and MoveBy calls use slowSpeed.
                controller.Movement.IsSlowerDown = true;
                
                var game = FindObjectOfType<GameController>();
                if (game)
                {
                    game.UIController.GameplayView.CurrentGoalText.text = "Place antenna in a place with the best signal!";
                }
            }
        }
    }

    /// <summary>
    /// The dropped object becomes objectInRange again, so Grab can pick it back up without a fresh
    /// trigger enter. The goal text chosen depends on whether the portal is currently active.
    /// </summary>
    public void Drop()
    {
        if (holdingObject)
        {
            holdingObject.DropObject();
            objectInRange = holdingObject;
            holdingObject = null;

            if (controller is Player)
            {
                (controller as Player).HasAntena = false;
                controller.Movement.IsSlowerDown = false;
                
                var game = FindObjectOfType<GameController>();
                if (game)
                {
                    if (game.MapPortal.gameObject.activeInHierarchy)
                    {
                        game.UIController.GameplayView.CurrentGoalText.text =
                            "Find portal to escape from Zombie horde!";
                    }
                    else
                    {
                        game.UIController.GameplayView.CurrentGoalText.text =
                            "Find antenna and avoid Zombies!";
                    }
                }
            }
        }
    }

    /// <summary>
    /// Zombies never track grabbables. Only one object is remembered, and the latest one entered
    /// replaces any earlier one.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(controller is Zombie)return;
        
        var grab = other.GetComponent<GrabableObject>();
        if (grab)
        {
            objectInRange = grab;
        }
    }

    /// <summary>
    /// Any grabbable leaving clears the slot, even one other than the object being tracked.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if(controller is Zombie)return;
        
        var grab = other.GetComponent<GrabableObject>();
        if (grab)
        {
            objectInRange = null;
        }
    }
}
