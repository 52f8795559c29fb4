/*
 * Hosts the debug controls in one IMGUI window, scaled so that guiScreenHeight virtual units fill
 * the screen height. The window is centred at start, dragged by its top strip, resized from its
 * bottom-right corner and hidden with its x button. All sizes and mouse positions are in these
 * virtual units.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DebugGUI {
    public class Window : MonoBehaviour {
        public enum SizeMode {
            Pixel,
            Percent,
        }
        public SizeMode sizeMode = SizeMode.Pixel;

        public string title = "Debug GUI";
        public float width = 320;
        public float height = 320;
        public float guiScreenHeight = 640;
        public bool visible = true;

        private Rect _rect;
        private Panel _panel = new Panel();

        public List<Control> controls {
            get {
                return _panel.controls;
            }
        }

        public float guiScale {
            get {
                // With a 1280-pixel screen and guiScreenHeight 640 the scale is 2, so a 320-unit
                // window covers 640 pixels.
                return Screen.height / guiScreenHeight;
            }
        }

        public Rect rect {
            get {
                return _rect;
            }
        }

        void Start() {
            InitializeRect();
        }

        private bool _resizing;
        private Vector2 _resizingClickPos = Vector2.zero;

        void Update() {
            // Flips y, since Input measures from the bottom and GUI from the top, then divides by
            // the scale to get window units.
            var mousePosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y) * (1 / guiScale);

            if (Input.GetMouseButtonDown(0)) {
                // Keeps the press's offset from the corner so the corner does not jump to the
                // cursor while resizing.
                _resizingClickPos.x = mousePosition.x - _rect.xMax;
                _resizingClickPos.y = mousePosition.y - _rect.yMax;
                // Resizing starts only for a press within 20 units of the bottom-right corner on
                // both axes.
                if (Mathf.Abs(_resizingClickPos.x) <= 20f && Mathf.Abs(_resizingClickPos.y) <= 20f) {
                    _resizing = true;
                }
            } else
            if (!Input.GetMouseButton(0)) {
                _resizing = false;
            }

            if (_resizing) {
                _rect.width = mousePosition.x - _rect.x - _resizingClickPos.x;
                _rect.height = mousePosition.y - _rect.y - _resizingClickPos.y;
            }
        }

        void OnGUI() {
            GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one * guiScale);
            if (visible) DrawWindow();
        }

        void InitializeRect() {
            if (sizeMode == SizeMode.Pixel) {
                _rect.width = width;
                _rect.height = height;
            }
            else
            if (sizeMode == SizeMode.Percent) {
                // Percent mode takes a share of the virtual screen: at 1920 by 1080 pixels the
                // scale is 1.6875, so width 50 gives round(1137.8 × 0.5) = 569 units.
                _rect.width = Mathf.Round(Screen.width / guiScale * width / 100);
                _rect.height = Mathf.Round(Screen.height / guiScale * height / 100);
            }
            _rect.x = (Screen.width / guiScale - _rect.width) / 2;
            _rect.y = (Screen.height / guiScale - _rect.height) / 2;
        }

        void DrawWindow() {
            // Keeps the window at least 100 by 100 units, which also overrides smaller sizes
            // dragged in Update.
            _rect.width = Mathf.Max(_rect.width, 100);
            _rect.height = Mathf.Max(_rect.height, 100);
            _rect = GUI.Window(0, _rect, id => {
                // close x button
                if (GUI.Button(new Rect(
                    _rect.width - 35.0f - 5.0f,
                    5.0f,
                    35.0f,
                    25.0f
                ), "x")) {
                    visible = false;
                }

                GUI.DragWindow(new Rect(0, 0, _rect.width, 20));
                GUILayout.Space(10);
                _panel.Draw();
            }, title);
        }
    }
}
