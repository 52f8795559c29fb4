/*
 * Inserts a gap of the given size in the current layout direction, or 20 units when no size is
 * given.
 */
using UnityEngine;

namespace DebugGUI {
    public class Space : Control {
        private float _height;

        public Space(float height) {
            _height = height;
        }

        public Space() : this(20f) {}

        public float height {
            get {
                return _height;
            }
            set {
                _height = value;
            }
        }

        public override void Draw() {
            GUILayout.Space(_height);
        }
    }
}
