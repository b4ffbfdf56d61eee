/*
 * Attaches an object to a carrier and places it back on the ground.
 */
using UnityEngine;

public class GrabableObject : MonoBehaviour
{
    public void GrabObject(GameObject graber)
    {
        transform.SetParent( graber.transform);
        // Sits one unit up in the carrier's local space.
        transform.localPosition = Vector3.up;
    }

    public void DropObject()
    {
        transform.SetParent(null);
        // Keeps x and z but puts the object at height 0.5.
        transform.position = new Vector3(transform.position.x, 0.5f, transform.position.z);
    }
}
