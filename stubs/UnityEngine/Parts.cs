// Stand-in for the Unity engine: the components and assets the game touches (Camera, Animation,
// colliders, Rigidbody, Renderer, Material, audio), written from the game's callers. Nothing is
// drawn or played; values the game only sets are plain fields.

namespace UnityEngine
{
    // Maps points one to one.
    public class Camera : Component
    {
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public enum WrapMode { Default, Loop }

    public class AnimationState
    {
        public float length { get { return 1f; } }
        public float speed;
        public WrapMode wrapMode;
    }

    // Any clip name has a state of 1 s; CrossFade plays it for that long.
    public class Animation : Component
    {
        float playingUntil = -1f;

        public AnimationState this[string name] { get { return new AnimationState(); } }
        public bool isPlaying { get { return Host.Time < playingUntil; } }
        public void CrossFade(string animation, float fadeLength) { playingUntil = Host.Time + this[animation].length; }
        public void Stop() { playingUntil = -1f; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
    public class BoxCollider : Collider { }
    public class SphereCollider : Collider { }
    public class CapsuleCollider : Collider
    {
        public Vector3 center;
    }

    // Marks a mover that fires triggers (Host.Moved).
    public class Rigidbody : Component { }

    public class Material : Object
    {
        public Color color;
    }

    // A field, so the engine stand-in fills it with a blank Material; the Player reads its name.
    public class Renderer : Component
    {
        public Material material;
    }

    public class AudioClip : Object
    {
        public float length { get { return 0f; } }
    }

    public class AudioSource : Component
    {
        public void Pause() { }
        public void UnPause() { }
        public void PlayOneShot(AudioClip clip) { }
    }
}
