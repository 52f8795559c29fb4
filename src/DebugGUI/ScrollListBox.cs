/*
 * Draws a label beside a vertical scroll view that holds one button for each option, and passes
 * the clicked option to the callback. Options are fetched on every draw, and the scroll position
 * is kept between passes.
 */
using System;
using UnityEngine;

namespace DebugGUI {
    public class ScrollListBox : Control {
        string _label;
        ListBoxCallback _callback;
        Func<ListBoxOption[]> _options;
        Vector2 _scrollPosition = Vector2.zero;
        GUILayoutOption[] _scrollViewOptions;

        public ScrollListBox(string label, Func<ListBoxOption[]> options, ListBoxCallback callback) {
            _label = label;
            _callback = callback;
            _options = options;
        }

        public ScrollListBox(string label, ListBoxOption[] options, ListBoxCallback callback) : this(label, () => options, callback) {
        }

        public ScrollListBox(Func<ListBoxOption[]> options, ListBoxCallback callback) : this(null, options, callback) {
        }

        public ScrollListBox(ListBoxOption[] options, ListBoxCallback callback) : this(() => options, callback) {
        }

        public GUILayoutOption[] scrollViewOptions {
            get { return _scrollViewOptions; }
            set { _scrollViewOptions = value; }
        }

        public override void Draw() {
            GUILayout.BeginHorizontal();
                // Unlike ListBox, this draws the label without checking whether it is empty.
                GUILayout.Label(_label);
                GUILayout.BeginVertical();
                    // A null scrollViewOptions becomes an empty array, and the scroll view then
                    // takes its size from the layout.
                    _scrollPosition = GUILayout.BeginScrollView(_scrollPosition, scrollViewOptions ?? new GUILayoutOption[0]);
                        foreach (ListBoxOption option in _options()) {
                            if (GUILayout.Button(option.name)) _callback(option);
                        }
                    GUILayout.EndScrollView();
                GUILayout.EndVertical();
            GUILayout.EndHorizontal();
        }
    }
}
