/*
 * Draws an optional label followed by a horizontal row with one button for each option, and passes
 * the clicked option to the callback. The options function is called on every draw, so the row
 * follows changes in its source. The array constructors wrap a fixed array, and the constructors
 * without a label pass null, which skips the label.
 */
using System;
using UnityEngine;

namespace DebugGUI {
    public class ListBox : Control {
        private string _label;
        private ListBoxCallback _callback;
        private Func<ListBoxOption[]> _options;

        public ListBox(string label, Func<ListBoxOption[]> options, ListBoxCallback callback) {
            _label = label;
            _callback = callback;
            _options = options;
        }

        public ListBox(string label, ListBoxOption[] options, ListBoxCallback callback) : this(label, () => options, callback) {
        }

        public ListBox(Func<ListBoxOption[]> options, ListBoxCallback callback) : this(null, options, callback) {
        }

        public ListBox(ListBoxOption[] options, ListBoxCallback callback) : this(() => options, callback) {
        }

        private GUILayoutOption[] _buttonOptions;

        public override void Draw() {
            GUILayout.BeginHorizontal();
            if (!string.IsNullOrEmpty(_label)) GUILayout.Label(_label);
            foreach (ListBoxOption option in _options()) {
                if (GUILayout.Button(option.name)) _callback(option);
            }
            GUILayout.EndHorizontal();
        }
    }
}
