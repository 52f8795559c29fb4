// Stand-in for UnityEngine's Transform (Unity 4 API shape): local position/rotation/scale, world values through the
// parent chain, parenting that keeps the world position, children enumeration and Find by child path.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (value == _parent) return;
                var pos = position;
                var rot = rotation;
                var scale = lossyScale;
                SetParentRaw(value);
                if (value != null)
                {
                    localPosition = value.InverseTransformPoint(pos);
                    localRotation = Quaternion.Inverse(value.rotation) * rot;
                    localScale = Divide(scale, value.lossyScale);
                }
                else
                {
                    localPosition = pos;
                    localRotation = rot;
                    localScale = scale;
                }
                EngineLoop.SyncTree(gameObject);
            }
        }

        internal void SetParentRaw(Transform value)
        {
            if (_parent != null) _parent._children.Remove(this);
            _parent = value;
            if (value != null) value._children.Add(this);
        }

        public Transform root
        {
            get { return _parent == null ? this : _parent.root; }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
            set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            // In this stub the scales are multiplied axis by axis and rotation is ignored, unlike
            // Unity, where rotated parents with uneven scale change the result.
            get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            var q = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return _parent == null ? q : _parent.TransformPoint(q);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (_parent != null) p = _parent.InverseTransformPoint(p);
            return Divide(Quaternion.Inverse(localRotation) * (p - localPosition), localScale);
        }

        static Vector3 Divide(Vector3 v, Vector3 s)
        {
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        /// <summary>The descendant at a child-name path such as "Level/Label" (inactive ones too), or null.</summary>
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t._children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator()
        {
            return _children.ToArray().GetEnumerator();
        }
    }
}
