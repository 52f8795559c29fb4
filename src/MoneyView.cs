/*
 * Polls the money count every frame and rewrites the label only when it changes, with thousands
 * separators.
 */
using UnityEngine;

public class MoneyView : MonoBehaviour
{
    private UILabel _label;
    /// <summary>
    /// Nullable, so the first frame always differs and sets the label.
    /// </summary>
    private int? _lastMoney;

    private void Awake()
    {
        _label = GetComponent<UILabel>();
    }

    private void Update()
    {
        int money = DataFinder.Cached<ICountableItemsData>().Money().count;
        if (money != _lastMoney)
        {
            _label.text = string.Format("{0:N0}", money);
            _lastMoney = money;
        }
    }
}
