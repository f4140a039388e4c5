// Stand-in for Unity's physics and meshes, the plainest that lets the game run: rigidbodies moved
// each frame with gravity; a rigidbody's SphereCollider tested against every other enabled
// BoxCollider and MeshCollider, sending OnTriggerEnter / OnCollisionEnter once per new contact and
// pushing the sphere out of solids; 2D circle queries; meshes from .obj files and their combining;
// a perspective camera for screen/world conversion.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        List<int[]> _SubMeshes = new List<int[]> { new int[0] };
        public int vertexCount => vertices.Length;
        public int subMeshCount => _SubMeshes.Count;
        public int[] triangles { get => _SubMeshes.SelectMany(s => s).ToArray(); set => _SubMeshes = new List<int[]> { value }; }
        public int[] GetTriangles(int submesh) => _SubMeshes[submesh];

        internal static Mesh FromObj(string name, string[] lines)
        {
            var verts = new List<Vector3>();
            var tris = new List<int>();
            foreach (var l in lines)
            {
                var p = l.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (p.Length < 4) continue;
                if (p[0] == "v") verts.Add(new Vector3(F(p[1]), F(p[2]), F(p[3])));
                if (p[0] == "f") for (int i = 2; i < p.Length - 1; i++) tris.AddRange(new[] { I(p[1]), I(p[i]), I(p[i + 1]) });
            }
            return new Mesh { name = name, vertices = verts.ToArray(), triangles = tris.ToArray() };
            float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);
            int I(string s) => int.Parse(s.Split('/')[0]) - 1;
        }

        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes = true)
        {
            var verts = new List<Vector3>();
            var subs = new List<int[]>();
            foreach (var ci in combine)
            {
                int offset = verts.Count;
                var m = ci.mesh;
                if (m == null) { Debug.LogError("Combine instance mesh is null"); continue; } // skipped, as in Unity
                verts.AddRange(m.vertices.Select(v => ci.transform.MultiplyPoint(v)));
                subs.Add(m.triangles.Select(i => i + offset).ToArray());
            }
            vertices = verts.ToArray();
            _SubMeshes = mergeSubMeshes ? new List<int[]> { subs.SelectMany(s => s).ToArray() } : subs;
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        /// <summary>
        /// Returns the shared mesh itself, unlike Unity, whose mesh getter gives the filter its own
        /// copy on first use.
        /// </summary>
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material[] _Materials = { null };
        public Material sharedMaterial { get => _Materials.FirstOrDefault(); set => _Materials = new[] { value }; }
        public Material[] sharedMaterials { get => (Material[])_Materials.Clone(); set => _Materials = (Material[])value.Clone(); }
        /// <summary>This renderer's own copy of its material, made on first use.</summary>
        public Material material
        {
            // Only the name and color are set on the new copy here, while Unity copies every
            // property of the material.
            get => sharedMaterial != null && sharedMaterial.name.EndsWith(" (Instance)") ? sharedMaterial
                : sharedMaterial = new Material((sharedMaterial?.name ?? "Default-Material") + " (Instance)") { color = sharedMaterial?.color ?? Color.white };
            set => sharedMaterial = value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true, isKinematic;
        public Vector3 position { get => transform.position; set => transform.position = value; }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        internal bool Live => enabled && !_Destroyed && gameObject.activeInHierarchy;
        /// <summary>The point of this collider nearest to p, in world space.</summary>
        internal virtual Vector3 ClosestPoint(Vector3 p) => transform.position;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        internal float WorldRadius { get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override Vector3 ClosestPoint(Vector3 p)
        {
            var local = transform.InverseTransformPoint(p);
            for (int i = 0; i < 3; i++)
                local[i] = Math.Max(center[i] - size[i] / 2, Math.Min(center[i] + size[i] / 2, local[i]));
            return transform.TransformPoint(local);
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        internal override Vector3 ClosestPoint(Vector3 p)
        {
            if (sharedMesh == null) return transform.position;
            var m = transform.localToWorldMatrix;
            var v = sharedMesh.vertices.Select(x => m.MultiplyPoint(x)).ToArray();
            var t = sharedMesh.triangles;
            Vector3 best = v.Length > 0 ? v[0] : transform.position;
            for (int i = 0; i + 2 < t.Length; i += 3)
            {
                var q = Physics.ClosestOnTriangle(p, v[t[i]], v[t[i + 1]], v[t[i + 2]]);
                if ((q - p).sqrMagnitude < (best - p).sqrMagnitude) best = q;
            }
            return best;
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static readonly HashSet<(Collider, Collider)> Contacts = new HashSet<(Collider, Collider)>();

        internal static void Simulate(float dt)
        {
            var now = new HashSet<(Collider, Collider)>();
            // Only box and mesh colliders can be hit by a rigidbody's sphere, so sphere-to-sphere
            // contacts, which Unity reports, never happen in this stub.
            var colliders = Host.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider>())
                .Where(c => c is BoxCollider || c is MeshCollider).ToList();
            foreach (var rb in Host.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Rigidbody>()).ToList())
            {
                if (rb.isKinematic) continue;
                if (rb.useGravity) rb.velocity += gravity * dt;
                // A rigidbody without a SphereCollider falls and moves but never collides,
                // whatever other colliders it has.
                var sphere = rb.GetComponent<SphereCollider>();
                float r = sphere != null ? sphere.WorldRadius : 0;
                int steps = sphere == null ? 1 : Math.Max(1, (int)Math.Ceiling(rb.velocity.magnitude * dt / (r * 0.5f)));
                for (int s = 0; s < steps; s++)
                {
                    rb.position += rb.velocity * (dt / steps);
                    if (sphere == null || !sphere.Live) continue;
                    foreach (var other in colliders)
                    {
                        if (!other.Live || other.gameObject == rb.gameObject) continue;
                        var c = sphere.transform.TransformPoint(sphere.center);
                        var q = other.ClosestPoint(c);
                        var d = c - q;
                        if (d.sqrMagnitude >= r * r) continue;
                        var pair = (sphere, other);
                        // Only enter messages exist here; OnTriggerStay, OnTriggerExit,
                        // OnCollisionStay and OnCollisionExit are never sent, unlike in Unity.
                        bool fresh = now.Add(pair) && !Contacts.Contains(pair);
                        if (other.isTrigger || sphere.isTrigger)
                        {
                            if (fresh) Send(sphere, other, "OnTriggerEnter", other, sphere);
                            continue;
                        }
                        var n = d.magnitude > 1e-5f ? d.normalized : Vector3.up;
                        rb.position += n * (r - d.magnitude);
                        var hit = new Collision { collider = other };
                        float into = Vector3.Dot(rb.velocity, n);
                        if (into < 0) rb.velocity -= n * into;
                        if (fresh) Send(sphere, other, "OnCollisionEnter", hit, new Collision { collider = sphere });
                    }
                }
            }
            Contacts.Clear();
            Contacts.UnionWith(now);
        }

        static void Send(Collider a, Collider b, string message, object toA, object toB)
        {
            foreach (var mb in a.gameObject.GetComponents<MonoBehaviour>()) Host.Call(mb, message, toA);
            foreach (var mb in b.gameObject.GetComponents<MonoBehaviour>()) Host.Call(mb, message, toB);
        }

        internal static Vector3 ClosestOnTriangle(Vector3 p, Vector3 a, Vector3 b, Vector3 c)
        {
            Vector3 ab = b - a, ac = c - a, ap = p - a;
            float d1 = Vector3.Dot(ab, ap), d2 = Vector3.Dot(ac, ap);
            if (d1 <= 0 && d2 <= 0) return a;
            Vector3 bp = p - b;
            float d3 = Vector3.Dot(ab, bp), d4 = Vector3.Dot(ac, bp);
            if (d3 >= 0 && d4 <= d3) return b;
            float vc = d1 * d4 - d3 * d2;
            if (vc <= 0 && d1 >= 0 && d3 <= 0) return a + ab * (d1 / (d1 - d3));
            Vector3 cp = p - c;
            float d5 = Vector3.Dot(ab, cp), d6 = Vector3.Dot(ac, cp);
            if (d6 >= 0 && d5 <= d6) return c;
            float vb = d5 * d2 - d1 * d6;
            if (vb <= 0 && d2 >= 0 && d6 <= 0) return a + ac * (d2 / (d2 - d6));
            float va = d3 * d6 - d5 * d4;
            if (va <= 0 && d4 - d3 >= 0 && d5 - d6 >= 0) return b + (c - b) * ((d4 - d3) / (d4 - d3 + d5 - d6));
            float denom = 1 / (va + vb + vc);
            return a + ab * (vb * denom) + ac * (vc * denom);
        }
    }

    public class Collider2D : Component
    {
        public bool enabled = true;
        public Vector2 offset;
        internal Vector2 Center => (Vector2)transform.position + offset;
        internal virtual bool Overlaps(Vector2 p, float r) => (Center - p).magnitude <= r;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        /// <summary>
        /// The radius is not scaled by the transform here, unlike Unity.
        /// </summary>
        internal override bool Overlaps(Vector2 p, float r) => (Center - p).magnitude <= r + radius;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        /// <summary>
        /// Treats the box as axis-aligned and unscaled, where Unity applies the transform's
        /// rotation and scale.
        /// </summary>
        internal override bool Overlaps(Vector2 p, float r)
        {
            var c = Center;
            var q = new Vector2(Math.Max(c.x - size.x / 2, Math.Min(c.x + size.x / 2, p.x)), Math.Max(c.y - size.y / 2, Math.Min(c.y + size.y / 2, p.y)));
            return (q - p).magnitude <= r;
        }
    }

    public static class Physics2D
    {
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
            Host.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider2D>())
                .Where(c => c.enabled && c.Overlaps(point, radius)).ToArray();
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        /// <summary>
        /// Also accepts an untagged object named "Main Camera", while Unity goes by the MainCamera
        /// tag alone.
        /// </summary>
        public static Camera main => Host.Objects.Where(o => o.activeInHierarchy && (o.tag == "MainCamera" || o.name == "Main Camera"))
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        float TanHalf => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
        float Aspect => (float)Screen.width / Screen.height;

        /// <summary>Screen pixels (z = depth in front of the camera) to a world point; the camera looks along its +z.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float x = (2 * p.x / Screen.width - 1) * p.z * TanHalf * Aspect, y = (2 * p.y / Screen.height - 1) * p.z * TanHalf;
            return transform.position + transform.rotation * new Vector3(x, y, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3((v.x / (v.z * TanHalf * Aspect) + 1) / 2 * Screen.width, (v.y / (v.z * TanHalf) + 1) / 2 * Screen.height, v.z);
        }
    }
}
