/*
 * Offers the ad dialog when a scene starts, but only if the ad-icon check came back True or Error.
 * After a 0.5 delay on the scheduler's clock it stores the field items and saves. It then shows
 * AdDialog only for players at full tutorial progress whose field holds at least one item and no
 * more than five harvestable sheep.
 */
using UnityEngine;
using System.Collections;

public class AdDialogManager : MonoBehaviour
{
    EventScheduler _scheduler;

    void Awake()
    {
        _scheduler = gameObject.AddComponent<EventScheduler>();
    }

    void Start()
    {
        var showAd = (AdControllerChecker.finder.cached.adIcons == AdControllerRequest.Result.True) ||
                     (AdControllerChecker.finder.cached.adIcons == AdControllerRequest.Result.Error);
        if (!showAd)
        {
            return;
        }

        // The dump and save run before the condition is tested, so they happen whenever the ad
        // flag allows, even when no dialog follows.
        _scheduler.ScheduleEvent(() =>
        {
            Field.finder.cached.DumpItems();
            SaveManager.finder.cached.Save();
            var fieldData = DataFinder.Cached<IFieldData>();
            Debug.Log(string.Format("AdDialogManager.Start: progress={0}, all={1}, woolly={2}",
                                    DataFinder.Cached<ITutorialData>().progress,
                                    fieldData.fieldItems.Count,
                                    CountHarvestableSheep(fieldData.fieldItems)));
            // ゲーム進行度が100.0%以上
            // 羊が5匹以下（刈り取り可能の羊の数）
            if (DataFinder.Cached<ITutorialData>().progress >= 100 &&
                fieldData.fieldItems.Count > 0 &&
                CountHarvestableSheep(fieldData.fieldItems) <= 5)
            {
                DialogManager.finder.cached.ShowDialog<AdDialog>(null);
            }
        }, 0.5f);
    }

    /// <summary>
    /// Decodes each stored field item through the field settings and counts those whose status is
    /// harvestable; an empty list gives 0.
    /// </summary>
    int CountHarvestableSheep(IList fieldItems)
    {
        var fs = (NyankoFieldSettings)AppSettingsManager.cachedSettings.fieldSettings;
        var count = 0;
        foreach (IDictionary item in fieldItems)
        {
            SheepStatus status;
            string metadataId;
            fs.LoadItem(item, out status, out metadataId);
            if (status.harvestable)
            {
                ++count;
            }
        }
        return count;
    }
}
