// Stand-in for the Unity engine: the built-in components, materials and shaders, navigation and UI
// that the scripts call. There is no renderer, sound device or nav mesh. It is not Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Component
    {
        public bool orthographic { get; set; }
        public float fieldOfView { get; set; } = 60;
    }

    public class Light : Component
    {
        public float range { get; set; } = 10;
        public float intensity { get; set; } = 1;
        public Color color { get; set; }
    }

    public class Animator : Component
    {
        private Dictionary<string, float> parameters = new();

        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
        public bool GetBool(string name) => parameters.GetValueOrDefault(name) != 0;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = 1;
    }

    /// <summary>
    /// Prints the sound's object name in place of a sound device.
    /// </summary>
    public class AudioSource : Component
    {
        public void Play() => Console.WriteLine("sound: " + gameObject.name);
    }

    public class Renderer : Component
    {
        public Material material { get; set; }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, int> ids = new();

        /// <summary>
        /// In this stub any non-empty name gives a new shader, while Unity returns null for a
        /// shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => string.IsNullOrEmpty(name) ? null : new Shader { name = name };

        public static int PropertyToID(string name) => ids.TryGetValue(name, out var id) ? id : ids[name] = ids.Count + 1;
    }

    public class Material : Object
    {
        private readonly Dictionary<int, float> floats = new();

        public Material(Shader shader)
        {
            name = shader.name;
        }

        public void SetFloat(int nameID, float value) => floats[nameID] = value;
        public float GetFloat(int nameID) => floats.GetValueOrDefault(nameID);
    }

    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    /// <summary>
    /// A body of mass 1: forces and torques change the velocities, the frame loop moves it.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public float maxAngularVelocity { get; set; } = 7;

        public void AddRelativeForce(Vector3 force, ForceMode mode) => velocity += Change(transform.rotation * force, mode);

        public void AddRelativeTorque(Vector3 torque, ForceMode mode)
        {
            var spin = angularVelocity + Change(transform.rotation * torque, mode);
            angularVelocity = spin.magnitude > maxAngularVelocity ? spin.normalized * maxAngularVelocity : spin;
        }

        /// <summary>
        /// Force and Acceleration scale by the frame's Time.deltaTime here, while Unity applies
        /// them over its fixed physics step.
        /// </summary>
        private static Vector3 Change(Vector3 amount, ForceMode mode) => mode == ForceMode.Force || mode == ForceMode.Acceleration ? amount * Time.deltaTime : amount;
    }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// With no nav mesh, SetDestination walks a straight line at speed, stepped by the frame loop.
    /// </summary>
    public class NavMeshAgent : Component
    {
        public float speed { get; set; } = 3.5f;
        public Vector3 destination { get; private set; }
        public bool hasPath { get; private set; }
        public Vector3 velocity { get; private set; }

        /// <summary>
        /// Returns true for any target in this stub, where Unity returns false when the destination
        /// cannot be requested.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        public void Move(Vector3 offset) => transform.position += offset;

        internal void Step()
        {
            var way = destination - transform.position;
            hasPath = way.magnitude > speed * Time.deltaTime;
            velocity = hasPath ? way.normalized * speed : Vector3.zero;
            transform.position = hasPath ? transform.position + velocity * Time.deltaTime : destination;
        }
    }

    public class NavMeshPath
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public float fillAmount { get; set; } = 1;
    }

    public class Text : MonoBehaviour
    {
        public string text { get; set; }
    }
}

namespace UnityEngine.Rendering
{
    internal static class Placeholder
    {
    }
}
