/*
 * Pairs the text shown on a list button with an optional payload that comes back with the option
 * on click, such as a tab index.
 */
using UnityEngine;

namespace DebugGUI {
    public class ListBoxOption {
        private string _name;
        private object _value;

        public ListBoxOption(string name, object value = null) {
            _name = name;
            _value = value;
        }

        public string name {
            get {
                return _name;
            }
        }

        public object value {
            get {
                return _value;
            }
        }
    }
}
