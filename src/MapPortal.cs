/*
 * Serves as the exit: EnablePortal and DisablePortal show or hide it, and a player entering its
 * trigger ends the session as a success.
 */
using UnityEngine;

public class MapPortal : MonoBehaviour
{
    public void EnablePortal()
    {
        gameObject.SetActive(true);
    }

    public void DisablePortal()
    {
        gameObject.SetActive(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only the player escapes through the open portal.
        var game = FindObjectOfType<GameController>();
        if (other.GetComponent<Player>() && game)
        {
            game.FinishGame(CurrentGameData.SessionStateEnum.FinishedWithSuccess);
        }
    }
}
