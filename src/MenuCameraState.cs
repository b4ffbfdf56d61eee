/*
 * Orbits the camera around focusPosition for the menu, always looking at it.
 */
using UnityEngine;

public class MenuCameraState : BaseCameraState
{
    private float rotationSpeed = 3;
    private float fov = 60;
    private Vector3 cameraOffset =new Vector3(0,5,-10);
    
    public Vector3 focusPosition;
    private Vector3 targetPosition;
    
    public override void InitState()
    {
        base.InitState();
        
        // Forces a perspective camera at a 60 degree FOV.
        cameraController.MainCamera.orthographic = false;
        cameraController.MainCamera.fieldOfView = fov;
    }

    public override void UpdateState()
    {
        base.UpdateState();
        
        // Rotates the (0,5,-10) offset about y by Time.time*3 degrees, so one full orbit takes 120
        // seconds.
        targetPosition = focusPosition  + Quaternion.Euler(0, Time.time * rotationSpeed, 0) * cameraOffset;
        
        cameraController.MainCamera.transform.position = targetPosition;
        
        var dir =  (focusPosition - targetPosition).normalized;
        
        cameraController.MainCamera.transform.forward = dir;
    }

    public override void DeinitState()
    {
        base.DeinitState();
    }
}
