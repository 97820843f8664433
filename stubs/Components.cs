// Stands in for the Unity engine: the components that the scripts set and read. They hold values
// only: there is no physics, audio output or rendering. A wheel's rpm is set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1;
        bool playing;
        public bool isPlaying { get { return playing && isActiveAndEnabled; } }
        public void Play() { playing = isActiveAndEnabled; }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        public Vector3 centerOfMass;
        /// <summary>The sum of the forces added so far; nothing moves the body here.</summary>
        public Vector3 force;
        public void AddForce(Vector3 f) { force = force + f; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class WheelCollider : Collider
    {
        public float radius = 0.5f;
        public float rpm;
        public float steerAngle;
        public float motorTorque;
        public float brakeTorque;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Camera : Behaviour { }
    public class Halo : Behaviour { }
    public class ParticleEmitter : Component { }

    public class Material : Object
    {
        public Color color = Color.white;
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public void SetTextureOffset(string name, Vector2 offset) { offsets[name] = offset; }
        public Vector2 GetTextureOffset(string name) { return offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero; }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class RectTransform : Component
    {
        public Rect rect;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color = Color.white;
        public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }
    }
}
