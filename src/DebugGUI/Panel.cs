/*
 * Draws a list of controls in order inside a scroll view. The scroll position is kept in a field
 * between GUI passes, and the list is returned as is, so callers add or remove children directly.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DebugGUI {
    public class Panel : Control {
        private List<Control> _controls = new List<Control>();

        private Vector2 _scrollPosition = Vector2.zero;

        public Panel() {
        }

        public Panel(IEnumerable<Control> controls) {
            _controls.AddRange(controls);
        }

        public List<Control> controls {
            get {
                return _controls;
            }
        }

        public override void Draw() {
            _scrollPosition = GUILayout.BeginScrollView(_scrollPosition);
            foreach(Control control in _controls) control.Draw();
            GUILayout.EndScrollView();
        }
    }
}
