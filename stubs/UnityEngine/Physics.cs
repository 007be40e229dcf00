// Part of the Unity engine stand-in: physics types keep state only; a raycast tests the box colliders of active objects.
namespace UnityEngine
{
    public class Collider : Component
    {
        private bool m_Enabled = true;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;
    }

    public struct Ray
    {
        private Vector3 m_Origin;
        private Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
        public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }
        public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }
    }

    /// <summary>A hit: the collider struck, the point and its distance along the ray.</summary>
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    [System.Serializable]
    public struct LayerMask
    {
        private int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

        private static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
            null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null };

        /// <summary>The layer of a name: the built-in names, else a stable slot from 8 to 31 for each new name.</summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            lock (s_Names)
            {
                for (int i = 0; i < 32; i++) if (s_Names[i] == layerName) return i;
                // An unknown name claims the first free slot from 8 and keeps it for the run,
                // unlike Unity, where NameToLayer returns -1 for a name no layer was given in the
                // project settings.
                for (int i = 8; i < 32; i++)
                    if (s_Names[i] == null) { s_Names[i] = layerName; return i; }
            }
            return -1;
        }

        public static string LayerToName(int layer)
        {
            if (layer < 0 || layer >= 32) return "";
            return s_Names[layer] ?? "";
        }
    }

    /// <summary>No physics world: a ray is tested against the enabled box colliders of active objects on the layers of
    /// the mask (Ignore Raycast left out by default), and the nearest hit is reported.</summary>
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Vector3 origin, Vector3 direction) { RaycastHit hit; return Raycast(new Ray(origin, direction), out hit, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { RaycastHit hit; return Raycast(new Ray(origin, direction), out hit, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { RaycastHit hit; return Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(new Ray(origin, direction), out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask); }
        public static bool Raycast(Ray ray) { RaycastHit hit; return Raycast(ray, out hit, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, float maxDistance) { RaycastHit hit; return Raycast(ray, out hit, maxDistance, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, float maxDistance, int layerMask) { RaycastHit hit; return Raycast(ray, out hit, maxDistance, layerMask); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            // Only BoxColliders are tested, unlike Unity, which hits every collider type; a
            // sphere, capsule or mesh collider is never struck here, so a raycast that relies on
            // one reports a miss.
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                float distance;
                if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0 || !HitBox(box, ray, out distance)) continue;
                if (distance > maxDistance || (found && distance >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { collider = box, distance = distance, point = ray.GetPoint(distance) };
                found = true;
            }
            return found;
        }

        /// <summary>Where the ray enters the box (slabs in the box's own space, where the ray keeps its parameter); a
        /// ray that starts inside hits at 0. A box scaled flat has no inside and is not hit.</summary>
        private static bool HitBox(BoxCollider box, Ray ray, out float distance)
        {
            distance = 0f;
            Vector3 origin = box.transform.InverseTransformPoint(ray.origin) - box.center;
            Vector3 direction = box.transform.InverseTransformVector(ray.direction);
            if (direction == Vector3.zero) return false;
            float far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float half = Mathf.Abs(box.size[i]) * 0.5f;
                if (direction[i] == 0f)
                {
                    if (Mathf.Abs(origin[i]) > half) return false;
                    continue;
                }
                float a = (-half - origin[i]) / direction[i];
                float b = (half - origin[i]) / direction[i];
                distance = Mathf.Max(distance, Mathf.Min(a, b));
                far = Mathf.Min(far, Mathf.Max(a, b));
            }
            // With distance starting at 0, an origin inside the box returns a hit at distance 0,
            // unlike Unity, whose raycasts do not detect a collider the ray starts inside.
            return distance <= far;
        }
    }
}
