/*
 * Shows a row of tab headers above the control of the selected page. The headers are a ListBox
 * whose option values are page indexes, and choosing one swaps the single control inside the page
 * panel.
 */
using System.Linq;
using UnityEngine;

namespace DebugGUI {
    public class TabControl : Control {
        private Panel _basePanel = new Panel();
        private Panel _pagePanel;
        private TabPage[] _tabPages;

        private int _selectedIndex = -1;

        public TabControl(TabPage[] tabPages) {
            _tabPages = tabPages;
            
            var tabHeaderOptions = tabPages.Select((page, index) => new ListBoxOption(page.text, index)).ToArray();
            _basePanel.controls.Add(new ListBox(tabHeaderOptions, selectedOption => {
                selectedIndex = (int) selectedOption.value;
            }));

            _pagePanel = new Panel();
            _basePanel.controls.Add(_pagePanel);

            // Shows the first page right away; with no pages the index becomes -1 and the page
            // panel stays empty.
            selectedIndex = 0;
        }

        public int selectedIndex {
            get {
                return _selectedIndex;
            }
            set {
                // ElementAtOrDefault gives null for a negative or too large index, which sets -1
                // but leaves the page already shown in place.
                var page = _tabPages.ElementAtOrDefault(value);
                if (page != null) {
                    _selectedIndex = value;
                    _pagePanel.controls.Clear();
                    _pagePanel.controls.Add(page.control);
                } else {
                    _selectedIndex = -1;
                }
            }
        }

        public override void Draw() {
            _basePanel.Draw();
        }
    }
}
