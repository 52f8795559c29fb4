/*
 * Clicking switches the shared tabs StateManager to the configured state.
 */
using UnityEngine;

public class CageItemsViewTabSelector : MonoBehaviour
{
    public StateManager tabs;
    public string state;

    void OnClick()
    {
        tabs.ChangeState(state);
    }
}
