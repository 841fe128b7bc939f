// Stand-in for UnityEngine's built-in components and assets (audio, animator, camera, canvas,
// renderers, colliders, physics queries): state only, no renderer, GPU or sound output.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }
    public enum AvatarIKGoal { LeftFoot = 0, RightFoot = 1, LeftHand = 2, RightHand = 3 }
    public enum RigidbodyConstraints2D { None = 0, FreezeAll = 7 }

    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Texture : Object { }
    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; }
        public int[] triangles { get; set; }
        public Vector2[] uv { get; set; }
        public Vector2[] uv2 { get; set; }
    }

    public class RenderTexture : Texture
    {
        /// <summary>
        /// The size and depth are dropped; a Unity RenderTexture keeps them as its width, height
        /// and depth.
        /// </summary>
        public RenderTexture(int width, int height, int depth) { }
    }

    public class Shader : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; name = shader?.name ?? "Material"; }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public void SetFloat(string name, float value) => properties[name] = value;
        public float GetFloat(string name) => properties.TryGetValue(name, out var v) ? (float)v : 0;
        public void SetVector(string name, Vector4 value) => properties[name] = value;
        public Vector4 GetVector(string name) => properties.TryGetValue(name, out var v) ? (Vector4)v : default;
    }

    /// <summary>Nothing is drawn: a blit is printed and kept in Host.Log.</summary>
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat) =>
            Debug.Log("Graphics.Blit: " + source?.name + " -> " + dest?.name + " with " + mat?.name);
    }

    /// <summary>Plays only with a clip set; plays until Stop (clips have no length here).</summary>
    public class AudioSource : Behaviour
    {
        bool playing;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public bool isPlaying => playing;
        public void Play() => playing = clip != null;
        public void Stop() => playing = false;
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        readonly Vector3[] ikPositions = new Vector3[4];
        readonly Quaternion[] ikRotations = new Quaternion[4];
        readonly float[] ikPositionWeights = new float[4], ikRotationWeights = new float[4];

        public float speed { get; set; } = 1;
        public void SetBool(string name, bool value) => parameters[name] = value;
        /// <summary>A trigger stays set until read as a bool: no state machine consumes it here.</summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v;

        public void SetIKPosition(AvatarIKGoal goal, Vector3 position) => ikPositions[(int)goal] = position;
        public void SetIKRotation(AvatarIKGoal goal, Quaternion rotation) => ikRotations[(int)goal] = rotation;
        public void SetIKPositionWeight(AvatarIKGoal goal, float weight) => ikPositionWeights[(int)goal] = weight;
        public void SetIKRotationWeight(AvatarIKGoal goal, float weight) => ikRotationWeights[(int)goal] = weight;
        public Vector3 GetIKPosition(AvatarIKGoal goal) => ikPositions[(int)goal];
        public Quaternion GetIKRotation(AvatarIKGoal goal) => ikRotations[(int)goal];
        public float GetIKPositionWeight(AvatarIKGoal goal) => ikPositionWeights[(int)goal];
        public float GetIKRotationWeight(AvatarIKGoal goal) => ikRotationWeights[(int)goal];
    }

    public class Camera : Behaviour { }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts { get; set; } = true;
    }

    public class Renderer : Component
    {
        Material instance;
        /// <summary>
        /// On first read this gives a new material with no shader, whereas Unity's
        /// Renderer.material returns a per-renderer copy of the shared material.
        /// </summary>
        public Material material { get => instance ??= new Material((Shader)null); set => instance = value; }
    }

    public class MeshRenderer : Renderer { }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Bounds bounds => enabled && gameObject.activeInHierarchy ? box : new Bounds { empty = true };
        internal virtual Bounds box => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Bounds box => new Bounds(transform.TransformPoint(center), Abs(Vector3.Scale(size, transform.lossyScale)));
        internal static Vector3 Abs(Vector3 v) => new Vector3(System.Math.Abs(v.x), System.Math.Abs(v.y), System.Math.Abs(v.z));
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public Bounds bounds => enabled && gameObject.activeInHierarchy ? box : new Bounds { empty = true };
        internal virtual Bounds box => new Bounds(transform.TransformPoint(offset), Vector3.zero);
    }

    /// <summary>Its bounds are flat: z extent 0 at the object's z.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override Bounds box
        {
            get
            {
                Vector3 s = BoxCollider.Abs(Vector3.Scale(size, transform.lossyScale));
                return new Bounds(transform.TransformPoint(offset), new Vector3(s.x, s.y, 0));
            }
        }
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic { get; set; }
        public float gravityScale { get; set; } = 1;
        public RigidbodyConstraints2D constraints { get; set; }
    }

    /// <summary>What the host hands OnCollisionEnter: the other collider.</summary>
    public class Collision
    {
        public Collision(Collider other) { collider = other; }
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct ContactPoint2D
    {
        public Vector2 point { get; internal set; }
    }

    /// <summary>What the host hands OnCollisionEnter2D: the other collider and one contact point.</summary>
    public class Collision2D
    {
        public Collision2D(Collider2D other, Vector2 point)
        {
            collider = other;
            contacts = new[] { new ContactPoint2D { point = point } };
        }

        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public ContactPoint2D[] contacts { get; }
    }

    public struct RaycastHit
    {
        /// <summary>
        /// Only the collider is filled in; Unity's RaycastHit also gives the point, normal and
        /// distance of the hit.
        /// </summary>
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>The nearest enabled box collider of an active object along the ray, within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float best = maxDistance;
            Vector3 d = direction.normalized;
            foreach (var go in Engine.objects)
            {
                if (!go.activeInHierarchy) continue;
                // Only BoxCollider is tested, so sphere, capsule, mesh and other 3D colliders that
                // Unity's Physics.Raycast would hit are passed over.
                foreach (var box in go.components)
                    if (box is BoxCollider c && c.enabled && Hit(origin, d, c.bounds, out float t) && t < best)
                    {
                        best = t;
                        hitInfo = new RaycastHit { collider = c };
                    }
            }
            return hitInfo.collider != null;
        }

        static bool Hit(Vector3 o, Vector3 d, Bounds b, out float t)
        {
            // Starting near at 0 means a ray whose origin lies inside a box hits it at distance 0;
            // Unity's Physics.Raycast does not report colliders that the ray starts inside.
            float near = 0, far = float.MaxValue;
            float[] origin = { o.x, o.y, o.z }, dir = { d.x, d.y, d.z }, min = { b.min.x, b.min.y, b.min.z }, max = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (System.Math.Abs(dir[i]) < 1e-9f)
                {
                    if (origin[i] < min[i] || origin[i] > max[i]) { t = 0; return false; }
                    continue;
                }
                float t1 = (min[i] - origin[i]) / dir[i], t2 = (max[i] - origin[i]) / dir[i];
                near = System.Math.Max(near, System.Math.Min(t1, t2));
                far = System.Math.Min(far, System.Math.Max(t1, t2));
            }
            t = near;
            return near <= far;
        }
    }
}
