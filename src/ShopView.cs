/*
 * Chooses which shop menu to show from the cached lineStore check, which is read once in Awake,
 * and only then turns on the base object.
 */
using UnityEngine;

public class ShopView : MonoBehaviour {
    public GameObject baseObject;
    public GameObject menu;
    public GameObject menuWithLineStore;

    void Awake() {
        ApplyResult(AdControllerChecker.finder.cached.lineStore);
    }

    void ApplyResult(AdControllerRequest.Result result) {
        if (result == AdControllerRequest.Result.True ||
            result == AdControllerRequest.Result.Error) {
            // キャンペーン中 or エラーが発生 （エラーの場合も出しておく。）
            menu.SetActive(false);
            menuWithLineStore.SetActive(true);
        }
        else {
            // 出さない
            menu.SetActive(true);
            menuWithLineStore.SetActive(false);
        }
        // Enabled last, after exactly one menu variant is active.
        baseObject.SetActive(true);
    }
}
