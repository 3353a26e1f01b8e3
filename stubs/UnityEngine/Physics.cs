// Plain stand-in for the Unity engine (headless): camera projection, box colliders, raycasts, layers, straight-line NavMesh.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A perspective camera looking along its transform's forward (+Z).</summary>
    public class Camera : Behaviour
    {
        float _fov = 60f, _near = 0.3f;

        public float fieldOfView { get => _fov; set => _fov = value; }
        public float nearClipPlane { get => _near; set => _near = value; }

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        float TanHalf => Mathf.Tan(_fov * 0.5f * Mathf.Deg2Rad);
        static float Aspect => Screen.height == 0 ? 1f : (float)Screen.width / Screen.height;

        /// <summary>Ray from the near plane through a screen point (origin bottom-left, in pixels).</summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float t = TanHalf;
            float nx = Screen.width == 0 ? 0f : pos.x / Screen.width * 2f - 1f;
            float ny = Screen.height == 0 ? 0f : pos.y / Screen.height * 2f - 1f;
            var local = new Vector3(nx * t * Aspect, ny * t, 1f);
            Transform tr = transform;
            Vector3 origin = tr.position + tr.rotation * (local * _near);
            Vector3 dir = tr.rotation * local;
            return new Ray(origin, dir.normalized);
        }

        /// <summary>Screen pixels of a world point; z is its distance along the camera's forward.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform tr = transform;
            Vector3 l = Quaternion.Inverse(tr.rotation) * (position - tr.position);
            float t = TanHalf;
            float nx = l.x / (l.z * t * Aspect);
            float ny = l.y / (l.z * t);
            return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, l.z);
        }
    }

    /// <summary>A collider is a box on its transform: a unit box.</summary>
    public class Collider : Component
    {
        bool _enabled = true;
        public bool enabled { get => _enabled; set => _enabled = value; }
        internal virtual Vector3 BoxCenter => Vector3.zero;
        internal virtual Vector3 BoxSize => new Vector3(1f, 1f, 1f);
    }

    public class BoxCollider : Collider { }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        /// <summary>Nearest enabled collider of an active object on a masked layer that the ray enters (not one it starts inside).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            float best = float.PositiveInfinity;
            Vector3 dir = ray.direction.normalized;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (HitBox(c, ray.origin, dir, out float d) && d <= maxDistance && d < best)
                {
                    best = d;
                    hitInfo = new RaycastHit { collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        // Slab test in the box's local space; t stays the world distance since the mapping is affine.
        static bool HitBox(Collider c, Vector3 origin, Vector3 dir, out float dist)
        {
            dist = 0f;
            Transform tr = c.transform;
            Quaternion inv = Quaternion.Inverse(tr.rotation);
            Vector3 s = tr.lossyScale;
            if (s.x == 0f || s.y == 0f || s.z == 0f) return false;
            Vector3 o = inv * (origin - tr.position), d = inv * dir;
            o = new Vector3(o.x / s.x, o.y / s.y, o.z / s.z);
            d = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            Vector3 min = c.BoxCenter - c.BoxSize * 0.5f, max = c.BoxCenter + c.BoxSize * 0.5f;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float oi = os[i], di = ds[i], lo = Math.Min(mins[i], maxs[i]), hi = Math.Max(mins[i], maxs[i]);
                if (di == 0f)
                {
                    if (oi < lo || oi > hi) return false;
                    continue;
                }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2) (t1, t2) = (t2, t1);
                tNear = Math.Max(tNear, t1);
                tFar = Math.Min(tFar, t2);
                if (tNear > tFar) return false;
            }
            if (tNear < 0f) return false;
            dist = tNear;
            return true;
        }
    }

    public struct LayerMask
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>
        {
            { 0, "Default" }, { 1, "TransparentFX" }, { 2, "Ignore Raycast" }, { 4, "Water" }, { 5, "UI" },
            { 8, "Job" }, { 9, "MGUI" },
        };

        public static int NameToLayer(string layerName)
        {
            foreach (var kv in names) if (kv.Value == layerName) return kv.Key;
            return -1;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshPath
    {
        internal Vector3[] _corners = new Vector3[0];
        public Vector3[] corners => (Vector3[])_corners.Clone();
    }

    /// <summary>There is no navigation mesh: every path is the straight line from source to target.</summary>
    public static class NavMesh
    {
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path._corners = new[] { sourcePosition, targetPosition };
            return true;
        }
    }
}
