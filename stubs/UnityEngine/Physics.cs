// Stand-in for UnityEngine's Camera, Ray, RaycastHit, LayerMask, Physics, Collider and BoxCollider (Unity 4 API
// shape), flat: a screen point is the same world point, and a ray hits the nearest enabled box collider on an active
// scene object of a masked layer whose x/y bounds hold the point.
namespace UnityEngine
{
    /// <summary>Rays here all run along +z, so only the origin is kept.</summary>
    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public struct LayerMask
    {
        static readonly string[] _names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "NGUI" };

        public static int NameToLayer(string layerName)
        {
            return System.Array.IndexOf(_names, layerName);
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>A ray along +z through the same x/y in world space.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { origin = new Vector3(position.x, position.y, -1000f) };
        }
    }

    public abstract class Collider : Component
    {
        [SerializeField] bool _enabled = true;

        public bool enabled { get { return _enabled; } set { _enabled = value; } }

        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;

        public override Bounds bounds
        {
            get
            {
                var s = Vector3.Scale(size, transform.lossyScale);
                return new Bounds(transform.TransformPoint(center), new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)));
            }
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Collider best = null;
            float bestDistance = 0;
            foreach (var go in EngineLoop.ActiveObjects())
            {
                if ((layerMask & (1 << go.layer)) == 0) continue;
                foreach (var c in go.GetComponents<Collider>())
                {
                    if (!c.enabled) continue;
                    var b = c.bounds;
                    var p = ray.origin;
                    if (p.x < b.min.x || p.x > b.max.x || p.y < b.min.y || p.y > b.max.y) continue;
                    var d = b.min.z - p.z;
                    if (d > distance || (best != null && d >= bestDistance)) continue;
                    best = c;
                    bestDistance = d;
                }
            }
            hitInfo.collider = best;
            return best != null;
        }
    }
}
