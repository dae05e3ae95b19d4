// Stand-in for UnityEngine's rendering and physics pieces (Renderer, Material, Shader, Camera,
// Collider, Rigidbody, Physics): plain data, no drawing; cameras and rays by simple geometry. Not Unity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Renderer, Material and Shader hold plain data. Camera maps screen pixels to world points,
    /// and Physics.Raycast tests rays against axis-aligned collider boxes.
    /// </summary>
    public class Renderer : Component
    {
        /// <summary>This renderer's own material instances; the host may set them.</summary>
        public Material[] materials = { new Material(null) };
        public bool enabled = true;
        public Material material => materials[0];
    }

    public class TrailRenderer : Renderer { }

    public class Shader
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        public string name;
        /// <summary>
        /// Unlike Unity, which gives null for an unknown name, any name yields a shader here, the
        /// same instance each time for that name.
        /// </summary>
        public static Shader Find(string name) =>
            shaders.TryGetValue(name, out var s) ? s : shaders[name] = new Shader { name = name };
    }

    public class Material
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Color GetColor(string property) => colors.TryGetValue(property, out var c) ? c : default;
        public void SetColor(string property, Color value) => colors[property] = value;
        public float GetFloat(string property) => floats.TryGetValue(property, out var f) ? f : 0;
        public void SetFloat(string property, float value) => floats[property] = value;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        internal Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    /// <summary>One world unit per screen pixel, centred on the camera, looking along its forward.</summary>
    public class Camera : Component
    {
        public float fieldOfView = 60;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera[] allCameras => Engine.Active().SelectMany(o => o.components.OfType<Camera>()).ToArray();
        public static Camera main => allCameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera");

        public Ray ScreenPointToRay(Vector3 point) => new Ray(ScreenToWorldPoint(new Vector3(point.x, point.y, 0)), transform.rotation * Vector3.forward);

        /// <summary>
        /// Ignores fieldOfView and rect, unlike a Unity camera's projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 point) =>
            transform.position + transform.rotation * new Vector3(point.x - Screen.width / 2f, point.y - Screen.height / 2f, point.z);
    }

    /// <summary>A box at the object's position, of the given size, not turned with the object.</summary>
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal Vector3 Min => transform.position - size * 0.5f;
        internal Vector3 Max => transform.position + size * 0.5f;

        internal bool Overlaps(Collider o)
        {
            for (int i = 0; i < 3; i++)
                if (Min[i] > o.Max[i] || o.Min[i] > Max[i]) return false;
            return true;
        }

        /// <summary>Distance along the ray to the box, or -1 when the ray misses it.</summary>
        internal float Hit(Ray ray)
        {
            // Starting near at zero counts a box around the ray's origin as hit at distance 0,
            // whereas Unity's raycasts miss colliders they start inside.
            float near = 0, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float o = ray.origin[i], d = ray.direction[i];
                if (Mathf.Abs(d) < 1e-9f)
                {
                    if (o < Min[i] || o > Max[i]) return -1;
                    continue;
                }
                float a = (Min[i] - o) / d, b = (Max[i] - o) / d;
                near = System.Math.Max(near, System.Math.Min(a, b));
                far = System.Math.Min(far, System.Math.Max(a, b));
                if (near > far) return -1;
            }
            return near;
        }
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }

    public static class Physics
    {
        /// <summary>The nearest active collider that the ray crosses within distance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance = Mathf.Infinity)
        {
            hit = default;
            float best = distance;
            foreach (var c in Engine.Active().SelectMany(o => o.components.OfType<Collider>()))
            {
                float d = c.Hit(ray);
                if (d >= 0 && d <= best)
                {
                    best = d;
                    hit.transform = c.transform;
                }
            }
            return hit.transform != null;
        }
    }
}
