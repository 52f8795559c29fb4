/*
 * Pages through every character, sorted by number, in a fixed wCount × hCount grid of item views
 * created once in Awake. Populate refills that grid for the current page and hides surplus cells,
 * and a click opens the detail screen for that character. The page number is static, so it
 * survives this view being rebuilt until ResetCurrentPage is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CharacterCollectionView : MonoBehaviour
{
    static int currentPage = 0;

    public CharacterCollectionViewItem itemPrefab;
    public int wCount, hCount;
    public Vector3 spacing;
    public GameObject previousButton, nextButton;
    public Transform itemButtonsLocator;

    List<CharacterMetadata> _allCharacters;
    CharacterCollectionViewItem[,] _items;

    int itemsPerPage { get { return wCount * hCount; } }

    /// <summary>
    /// Float division lets a partial last page count. With 25 characters at 12 per page the ratio
    /// is 2.08, so page 1 has a next page (2.08 &gt; 2) and page 2 does not (2.08 &gt; 3 fails).
    /// </summary>
    bool hasNextPage { get { return (float)_allCharacters.Count / itemsPerPage > currentPage + 1; } }
    bool hasPreviousPage { get { return currentPage > 0; } }

    public static void ResetCurrentPage()
    {
        currentPage = 0;
    }

    public void Back()
    {
        ScreenManager.finder.cached.GoToCage();
    }

    public void PreviousPressed()
    {
        currentPage--;
        RefreshPreviousAndNextButtons();
        Populate();
    }

    public void NextPressed()
    {
        currentPage++;
        RefreshPreviousAndNextButtons();
        Populate();
    }

    void Awake()
    {
        var settings = AppSettingsManager.cachedSettings;
        _allCharacters = new List<CharacterMetadata>(
            settings.characters.Values.OrderBy(c => c.number));

        // The array is indexed [column, row], and cells are filled row by row.
        _items = new CharacterCollectionViewItem[wCount, hCount];
        for (int h = 0; h < hCount; h++)
            for (int w = 0; w < wCount; w++)
            {
                var item = (CharacterCollectionViewItem)Instantiate(itemPrefab);
                item.transform.parent = itemButtonsLocator;
                item.transform.localPosition = Vector3.Scale(spacing, new Vector2(w, h));
                item.transform.localScale = Vector3.one;
                item.clicked += OnCharacterClicked;
                _items[w, h] = item;
            }

        RefreshPreviousAndNextButtons();
    }

    void Start()
    {
        Populate();
    }

    void Populate()
    {
        // With a 3 × 4 grid, page 2 starts at character index 24.
        var index = currentPage * itemsPerPage;

        for (int h = 0; h < hCount; h++)
            for (int w = 0; w < wCount; w++)
            {
                var item = _items[w, h];
                if (index < _allCharacters.Count)
                {
                    item.gameObject.SetActive(true);
                    item.Show(_allCharacters[index]);
                }
                else
                    item.gameObject.SetActive(false);
                index++;
            }
    }

    void OnCharacterClicked(object sender, EventArgs e)
    {
        var item = (CharacterCollectionViewItem)sender;
        var character = item.character;

        var detailState = ScreenManager.finder.cached.GoTo("CharacterDetail");
        var detailView = detailState.screen.GetComponent<CharacterDetailView>();
        detailView.Show(character);
    }

    void RefreshPreviousAndNextButtons()
    {
        previousButton.SetActive(hasPreviousPage);
        nextButton.SetActive(hasNextPage);
    }
}
