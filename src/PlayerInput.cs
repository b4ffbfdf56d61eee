using UnityEngine;

/// <summary>
/// Drives the player from the keys while a session is in progress. W/A/S/D move relative to the
/// game camera, which looks along −x −z; Space or Mouse0 shoots; E grabs, or drops the antenna.
/// </summary>
public class PlayerInput : MonoBehaviour
{
    [SerializeField]
    private Player player;

    [SerializeField]
    private GameController gameController;

    private void Update()
    {
        if (gameController.CurrentGame.SessionState != CurrentGameData.SessionStateEnum.InProgress)
        {
            return;
        }

        var direction = Vector3.zero;
        if (Input.GetKey(KeyCode.W))
        {
            direction += new Vector3(-1, 0, -1);
        }
        if (Input.GetKey(KeyCode.S))
        {
            direction += new Vector3(1, 0, 1);
        }
        if (Input.GetKey(KeyCode.A))
        {
            direction += new Vector3(1, 0, -1);
        }
        if (Input.GetKey(KeyCode.D))
        {
            direction += new Vector3(-1, 0, 1);
        }
        player.Movement.MoveBy(direction);

        if (Input.GetKey(KeyCode.Space) || Input.GetKey(KeyCode.Mouse0))
        {
            player.Shooter.Shoot();
        }

        if (Input.GetKeyDown(KeyCode.E))
        {
            if (player.HasAntena)
            {
                player.Graber.Drop();
            }
            else
            {
                player.Graber.Grab();
            }
        }
    }
}
