/*
 * Base for debug GUI controls; Draw does nothing unless overridden.
 */
namespace DebugGUI {
    public class Control {
        public virtual void Draw() {
        }
    }
}
