// Stands in for Unity (UnityEngine): the built-in components and assets the scripts use, kept
// plain. There is no physics world, animation system, audio or renderer behind them.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Keeps its parameters and a current state that a host enters with Play.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<int, bool> parameters = new Dictionary<int, bool>();
        string state = string.Empty;
        public RuntimeAnimatorController runtimeAnimatorController;

        public static int StringToHash(string name) => name.GetHashCode();

        public void SetBool(int id, bool value) => parameters[id] = value;
        public void SetTrigger(string name) => parameters[StringToHash(name)] = true;
        public bool GetBool(string name) => parameters.GetValueOrDefault(StringToHash(name));
        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        public AnimatorStateInfo(string state) => this.state = state;

        public bool IsName(string name) => state == name;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public void PlayOneShot(AudioClip clip) { }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class CapsuleCollider : Collider
    {
        public float height = 2;
    }

    /// <summary>Rotation acts on the transform directly.</summary>
    public class Rigidbody : Component
    {
        public Quaternion rotation
        {
            get => transform.rotation;
            set => transform.rotation = value;
        }

        public void MoveRotation(Quaternion rot) => rotation = rot;
    }

    public class Collision
    {
        public readonly GameObject gameObject;

        public Collision(GameObject gameObject) => this.gameObject = gameObject;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        /// <summary>There is no physics world, so a ray hits nothing.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            return false;
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class RuntimeAnimatorController : Object { }

    public class Texture : Object
    {
        public int width, height;
    }

    /// <summary>A blank texture of the given size.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public static class Resources
    {
        /// <summary>The only assets loaded are animator controllers; the art is not shipped, so each is blank.</summary>
        public static Object Load(string path) => new RuntimeAnimatorController { name = path };
    }
}
