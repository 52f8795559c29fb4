/*
 * Draws a checkbox from the getter's value and passes the result to the setter on every draw,
 * whether or not it changed.
 */
using System;
using UnityEngine;

namespace DebugGUI {
    public class Toggle : Control {
        private string _label;
        private Func<bool> _getter;
        private Action<bool> _setter;

        public Toggle(string label, Func<bool> getter, Action<bool> setter) {
            _label = label;
            _getter = getter;
            _setter = setter;
        }

        public override void Draw() {
            _setter( GUILayout.Toggle(_getter(), _label) );
        }
    }
}
