/*
 * On Start, sets each cage item sprite to the id of the currently selected item of its type and
 * resizes it to the sprite's native size. Nothing here updates the sprites afterwards.
 */
using UnityEngine;


public class NyankoCageItemsManager : MonoBehaviour {
    public UISprite ball;
    public UISprite tower;
    public UISprite litterbox;

    private ICageItemsData cageItemsData {
        get { return DataFinder.Cached<ICageItemsData>(); }
    }

    private void Start() {
        ball.spriteName = cageItemsData.GetItemType("Ball").current;
        ball.MakePixelPerfect();
        tower.spriteName = cageItemsData.GetItemType("Tower").current;
        tower.MakePixelPerfect();
        litterbox.spriteName = cageItemsData.GetItemType("Litterbox").current;
        litterbox.MakePixelPerfect();
    }
}
