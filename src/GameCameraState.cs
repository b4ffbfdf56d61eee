/*
 * Follows a target from a fixed diagonal offset. Over the first two seconds after entering, it
 * blends position, facing and field of view from the camera's prior pose. After that it shifts the
 * camera toward the mouse cursor. objectToFollow must be set before the first update.
 */
using UnityEngine;

public class GameCameraState : BaseCameraState
{
    private float targetFov = 20;
    private float startFov;
    
    public Transform objectToFollow;

    private Vector3 cameraOffset =new Vector3(12,12,12);
    
    private Vector3 startPosition;
    private Vector3 targetPosition;
    
    private Vector3 startDir;

    private Vector3 offsetForce = new Vector3(-4,0,-4);
    
    private float startTime;
    private float transitionDuration = 2f;
    
    /// <summary>
    /// Records the pose and FOV at entry, so the blend starts from wherever the previous state left
    /// the camera.
    /// </summary>
    public override void InitState()
    {
        base.InitState();
        
        startTime = Time.time;

        startPosition = gameController.CameraController.MainCamera.transform.position;
        startDir = gameController.CameraController.MainCamera.transform.forward;
        
        startFov = gameController.CameraController.MainCamera.fieldOfView;
    }

    public override void UpdateState()
    {
        base.UpdateState();
        
        // The (12,12,12) offset puts the camera above and diagonal to the target; dir points back
        // at it.
        targetPosition = objectToFollow.position + cameraOffset;
        var dir =  (objectToFollow.position - targetPosition).normalized;
       
        
        // progress runs from 0 to 1 over two seconds; 0.5 seconds in, it is 0.25. Each component
        // goes through Mathfx.Hermite from start to target.
        if (Time.time - startTime < transitionDuration)
        {
            var progress = (Time.time - startTime) / transitionDuration;
            
            Vector3 position = new Vector3(Mathfx.Hermite(startPosition.x, targetPosition.x, progress),
                Mathfx.Hermite(startPosition.y, targetPosition.y, progress),
                Mathfx.Hermite(startPosition.z, targetPosition.z,progress));
            
            
            // The forward vector is blended component by component and is not renormalized here.
            Vector3 direction = new Vector3(Mathfx.Hermite(startDir.x, dir.x, progress),
                Mathfx.Hermite(startDir.y, dir.y, progress),
                Mathfx.Hermite(startDir.z, dir.z, progress));

            
            gameController.CameraController.MainCamera.transform.position = position;
            gameController.CameraController.MainCamera.fieldOfView = Mathfx.Hermite(startFov, targetFov, progress);
            cameraController.MainCamera.transform.forward = direction;
            
        }
        else
        {
            // The cursor offset from screen centre is scaled to about -0.5..0.5 per axis,
            // multiplied by -4 on x and z, then rotated 45° about y. A cursor at the right edge
            // gives x = -2 before rotation.
            var mouseForce = new Vector3(Input.mousePosition.x - Screen.width / 2, 0, Input.mousePosition.y - Screen.height / 2);
            mouseForce = Vector3.Scale(mouseForce,new Vector3(1f/ Screen.width, 0, 1f / Screen.height ));
            mouseForce = Vector3.Scale(mouseForce, offsetForce);
            mouseForce = Quaternion.Euler(0, 45,0) * mouseForce;

            gameController.CameraController.MainCamera.transform.position = targetPosition + mouseForce;
            cameraController.MainCamera.transform.forward = dir;
        }
    }

    public override void DeinitState()
    {
        // Restores the FOV captured at entry.
        gameController.CameraController.MainCamera.fieldOfView = startFov;
        
        base.DeinitState();
    }
}
