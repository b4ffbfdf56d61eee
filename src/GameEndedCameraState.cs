/*
 * Narrows the field of view for the game-over view.
 */
using UnityEngine;

public class GameEndedCameraState : BaseCameraState
{
    private float targetFov = 1;
    private float startFov = 20;
    private float startTime;
    private float transitionDuration = 2f;
    
    public override void InitState()
    {
        base.InitState();
        
        startTime = Time.time;
    }

    public override void UpdateState()
    {
        base.UpdateState();
        
        // Blends FOV from a fixed 20 to 1 over two seconds. After that, FOV stays at whatever the
        // last blended frame set.
        if (Time.time - startTime < transitionDuration)
        {
            var progress = (Time.time - startTime) / transitionDuration;
            
            gameController.CameraController.MainCamera.fieldOfView = Mathfx.Hermite(startFov, targetFov, progress);
        }
    }

    public override void DeinitState()
    {
        // Resets FOV to the fixed 20, not to the value the camera had on entry.
        cameraController.MainCamera.fieldOfView = startFov;
        
        base.DeinitState();
    }
}
