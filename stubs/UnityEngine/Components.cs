// A plain stand-in for Unity: physics, camera, animation and audio components that keep what they are told.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    /// <summary>Moves its own object's transform at once.</summary>
    public class Rigidbody : Component
    {
        public Vector3 position => transform.position;

        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public class Camera : Component
    {
        /// <summary>The camera looks straight down, so screen point (x, y) lies over ground point (x, 0, y).</summary>
        public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, transform.position.y, position.y), new Vector3(0, -1, 0));
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics
    {
        /// <summary>The only collider is the ground plane y = 0, on the Default layer (bit 0 of the mask).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            var distance = ray.direction.y < 0 ? -ray.origin.y / ray.direction.y : -1;
            if ((layerMask & 1) == 0 || distance < 0 || distance > maxDistance) return false;
            hitInfo.point = ray.origin + ray.direction * distance;
            return true;
        }
    }

    public class Animator : Component
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>The length of the clip the current state plays, as the scene's controller gives it.</summary>
        public float currentStateLength = 1;

        public void SetBool(string name, bool value) => parameters[name] = value;

        public void SetInteger(string name, int value) => parameters[name] = value;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { length = currentStateLength };
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public readonly List<AudioClip> played = new List<AudioClip>();

        public AudioClip clip { get; set; }

        public void PlayOneShot(AudioClip clip) => played.Add(clip);

        public void Play() => played.Add(clip);
    }
}
