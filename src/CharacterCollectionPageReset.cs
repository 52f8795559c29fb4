/*
 * Resets the collection's remembered page only when the screen goes from CharacterCollection to
 * Home, so every other transition keeps the page.
 */
using UnityEngine;

public class CharacterCollectionPageReset : MonoBehaviour
{
    ScreenManager _screenManager;

    void Awake()
    {
        _screenManager = GetComponent<ScreenManager>();
        _screenManager.stateManager.stateChanged += OnScreenChanged;
    }

    void OnScreenChanged(object sender, StateChangedEventArgs e)
    {
        if (e.from == "CharacterCollection" && e.to == "Home")
        {
            CharacterCollectionView.ResetCurrentPage();
        }
    }
}
