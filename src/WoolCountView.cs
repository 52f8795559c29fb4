/*
 * Keeps a label showing the wool count followed by "m". It checks every frame and rewrites the
 * text only when the count changes, for example "1,234m" under an English culture.
 */
using UnityEngine;

public class WoolCountView : MonoBehaviour
{
    public UILabel label;

    private int? _lastWoolCount;

    private void Awake()
    {
        this.RefreshDisplay();
    }

    private void Update()
    {
        this.RefreshDisplay();
    }

    private void RefreshDisplay()
    {
        var woolCount = NyankoCountableItems.Wool(DataFinder.Cached<ICountableItemsData>()).count;

        // On the first call _lastWoolCount has no value, so the label is always written once.
        if (_lastWoolCount != woolCount || !_lastWoolCount.HasValue)
        {
            label.text = string.Format("{0:N0}m", woolCount);
            _lastWoolCount = woolCount;
        }
    }
}
