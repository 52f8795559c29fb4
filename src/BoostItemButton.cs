/*
 * Drives the flower food button. Each frame it shows the owned booster count and a progress bar
 * for the running fever. On press it either explains that none are left, or asks for confirmation
 * and starts the fever on the shared FeverManager. The save storage is locked when the fever
 * starts. When the manager raises feverFinished, one booster is consumed, the storage is unlocked
 * and the game is saved.
 */
using System;
using UnityEngine;

public class BoostItemButton : MonoBehaviour
{
    const string DISPLAY_FORMAT = "{0:N0}";
    const int MAX_FLOWER_FOOD_DISPLAY = 99;
    const string USE_FLOWER_FOOD_CONFIRMATION_LOCALIZATION_KEY = "FIELD_CONFIRMATION_USE_FLOWER_FOOD";

    public FeverManager flowerFoodManager;

    ConfirmationDialog _confirmDialog;

    ICountableItemsData itemsData { get { return DataFinder.Cached<ICountableItemsData>(); } }

    [SerializeField]
    UILabel amountOwnedLabel;

    [SerializeField]
    UISprite progressBarSprite;

    [SerializeField]
    BoxCollider buttonCollider;

    void Awake()
    {
        // Must be subscribed before any fever can finish, since FeverFinished is what consumes the
        // booster and releases the save lock.
        flowerFoodManager.feverFinished += FeverFinished;
    }

    void Start()
    {
        UpdateDisplay();
    }

    void Update()
    {
        UpdateDisplay();
    }

    public void OnFlowerFoodPressed()
    {
        if (flowerFoodManager.isRunning)
            return;

        if (itemsData.Booster().count <= 0)
        {
            // Show SNS dialog
            var snsTexture = CharacterSNSTextures.GetTexture(CharacterManager.finder.cached.current);
            var snsDialog = DialogManager.finder.cached.ShowDialog<SNSDialog>();
            snsDialog.title = Localization.Get("NO_FLOWER_FOOD_DIALOG_TITLE");
            snsDialog.text = Localization.Get("NO_FLOWER_FOOD_DIALOG_TEXT");
            snsDialog.SetSNSMessage(Localization.Get("NO_FLOWER_FOOD_SNS_MESSAGE"), snsTexture);

            return;
        }

        _confirmDialog = DialogManager.finder.cached.ShowDialog<ConfirmationDialog>();
        _confirmDialog.text = Localization.Get(USE_FLOWER_FOOD_CONFIRMATION_LOCALIZATION_KEY);
        _confirmDialog.dialog.closed += delegate
        {
            if (_confirmDialog.isOK)
            {
                // Locking before StartFever keeps the storage held for the whole fever; the
                // booster itself is only consumed later, in FeverFinished.
                SaveManager.finder.cached.storage.locker.Lock(this);
                flowerFoodManager.StartFever();
                UpdateDisplay();
            }
        };
    }

    void UpdateDisplay()
    {
        // The shown count is capped, so owning 150 displays "99".
        var amountOwned = Mathf.Min(MAX_FLOWER_FOOD_DISPLAY, itemsData.Booster().count);
        amountOwnedLabel.text = string.Format(DISPLAY_FORMAT, amountOwned);

        // The bar is hidden only when a booster is available and no fever runs. While running,
        // fill grows as time runs out: with 6 of 15 seconds left, normalizedRemainingTime is 0.4
        // and the fill is 0.6. With no boosters and no fever it shows empty at 0.
        if (itemsData.Booster().count >= 1 && !flowerFoodManager.isRunning)
        {
            NGUITools.SetActive(progressBarSprite.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(progressBarSprite.gameObject, true);
            progressBarSprite.fillAmount = (flowerFoodManager.isRunning
                ? 1 - flowerFoodManager.normalizedRemainingTime
                : 0);
        }
    }

    void FeverFinished(object sender, EventArgs e)
    {
        itemsData.Booster().Consume(1);
        SaveManager.finder.cached.storage.locker.Unlock(this);
        SaveManager.finder.cached.Save();
    }
}
