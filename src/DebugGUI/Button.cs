/*
 * A debug GUI control that draws a layout button and runs its callback in the GUI pass where it is
 * clicked.
 */
namespace DebugGUI {
    public class Button : Control {
        private string _text;
        private ButtonCallback _callback;

        public Button(string text, ButtonCallback callback) {
            _text = text;
            _callback = callback;
        }

        public override void Draw() {
            if (UnityEngine.GUILayout.Button(_text)) _callback();
        }
    }
}
