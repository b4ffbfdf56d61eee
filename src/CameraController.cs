/*
 * Holds the main camera and feeds camera states the references they use to move it.
 */
using UnityEngine;

public class CameraController : StateController<BaseCameraState>
{   
    [SerializeField] 
    private Camera mainCamera;
    private GameController gameController;
    
    public Camera MainCamera
    {
        get
        {
            return mainCamera;
        }
    }

    /// <summary>
    /// Fills each state's two references so states can reach MainCamera. PrepareCamera has to run
    /// before a state is prepared, or gameController is still null.
    /// </summary>
    protected override void PrepareStateForInit(BaseCameraState state)
    {
        base.PrepareStateForInit(state);
        
        state.cameraController = this;
        state.gameController = gameController;
    }

    public void PrepareCamera(GameController gameController)
    {
        this.gameController = gameController;
    }
}


public class BaseCameraState : BaseState
{
    public GameController gameController;
    public CameraController cameraController;
}
