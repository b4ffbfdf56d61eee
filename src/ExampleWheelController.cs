/*
 * Spins a rigidbody wheel with the arrow keys and feeds its spin rate to a material property.
 */
using UnityEngine;

public class ExampleWheelController : MonoBehaviour
{
    public float acceleration;
    public Renderer motionVectorRenderer;

    Rigidbody m_Rigidbody;

    /// <summary>
    /// Looks up the shader property ID once so each frame's SetFloat avoids a string lookup.
    /// </summary>
    static class Uniforms
    {
        internal readonly static int _MotionAmount = Shader.PropertyToID("_MotionAmount");
    }
    
    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();

        // Do not ever do this in a real project
        m_Rigidbody.maxAngularVelocity = 100f;
    }

    void Update()
    {
        // Up and Down apply opposite torques about the local x axis; Up wins if both are held.
        if (Input.GetKey(KeyCode.UpArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(-1.0f * acceleration, 0.0f, 0.0f), ForceMode.Acceleration);
        else if (Input.GetKey(KeyCode.DownArrow))
            m_Rigidbody.AddRelativeTorque(new Vector3(1.0f * acceleration, 0.0f, 0.0f), ForceMode.Acceleration);
        
        // Quick hack to visualize the motion vectors
        var amount = -m_Rigidbody.angularVelocity.x / 100f; 
        
        // amount is -angularVelocity.x / 100, clamped to ±0.25. For example, an x spin of -40
        // gives 0.4, which is clamped to 0.25.
        if (motionVectorRenderer)
            motionVectorRenderer.material.SetFloat(Uniforms._MotionAmount, Mathf.Clamp(amount, -0.25f, 0.25f));
    }
}
