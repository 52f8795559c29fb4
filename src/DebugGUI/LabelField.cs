/*
 * Draws a fixed label beside a second label whose text is fetched again on each draw; the string
 * constructor wraps a constant in a function.
 */
using System;
using UnityEngine;

namespace DebugGUI {
    public class LabelField : Control {
        private string _label;
        private Func<string> _label2;

        public LabelField(string label, string label2) : this(label, () => label2) {
        }

        public LabelField(string label, Func<string> label2) {
            _label = label;
            _label2 = label2;
        }

        public override void Draw() {
            GUILayout.BeginHorizontal();
            GUILayout.Label(_label);
            GUILayout.Label(_label2());
            GUILayout.EndHorizontal();
        }
    }
}
