/*
 * Orbits the camera around focusPosition while the game prepares, from farther out than the menu
 * view.
 */
using UnityEngine;

public class PreprareGameCameraState : BaseCameraState
{
    private float rotationSpeed = 3;
    private float fov = 60;
    private Vector3 cameraOffset =new Vector3(0,20,-30);
    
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
        
        // Rotates the (0,20,-30) offset about y by Time.time*3 degrees, one orbit per 120 seconds.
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
