/*
 * Manages up to three litter objects in the cage. On Start, it recomputes the count from the hours
 * since the last cleaning and shows that many. Each litterbox click removes one, shifts the clean
 * time, saves, spawns particles, and pays money based on the current litterbox. Both paths go
 * through the IFunData count and time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class FunManager : MonoBehaviour {
    public NyankoCageItemsManager cageItemsManager;
    public GameObject cleaningParticlesGeneratorPrefab;
    public Transform cleaningParticlesLocator;
    public GameObject fun1;
    public GameObject fun2;
    public GameObject fun3;

    private static AppSettings settings {
        get { return AppSettingsManager.cachedSettings; }
    }

    private IFunData funData {
        get { return DataFinder.Cached<IFunData>(); }
    }

    private ICageItemsData cageItemsData {
        get { return DataFinder.Cached<ICageItemsData>(); }
    }

    private ICountableItemsData countableItemsData {
        get { return DataFinder.Cached<ICountableItemsData>(); }
    }

    private IEnumerable<GameObject> funs {
        get {
            yield return fun1;
            yield return fun2;
            yield return fun3;
        }
    }

    public void RefreshDisplayFuns() {
        var t = 0;
        foreach (var fun in funs) {
            // Only the first funCount objects are shown. The count is re-read from storage on each
            // pass.
            if (t < funData.funCount) {
                fun.SetActive(true);
            } else {
                fun.SetActive(false);
            }
            t++;
        }
    }

    public void UpdateFunCountByTime() {
        // On the very first run it only records the time and leaves the stored count as it is.
        if (!funData.lastCleanTime.HasValue) {
            funData.lastCleanTime = DateTime.UtcNow;
            return;
        }
        // One litter per six hours, capped at 3. 14 hours gives RoundToInt(2.33) = 2, 15 hours
        // gives 2.5, which rounds to even 2, and 21 hours gives 3.5, which rounds to 4 and is
        // capped to 3.
        funData.funCount = Mathf.Min(Mathf.RoundToInt((float)((DateTime.UtcNow - funData.lastCleanTime.Value).TotalHours / 6d)), 3);
    }

    public void CleanFun() {
        if (funData.funCount <= 0) {
            return;
        }

        // The clean time is set back 6 hours for each litter left, so the next time-based recount
        // starts from the litter still there.
        funData.funCount--;
        // From 3 the count drops to 2 and the time is set 12 hours back, which the next recount
        // turns into 2 again.
        funData.lastCleanTime = DateTime.UtcNow - TimeSpan.FromHours(6 * funData.funCount);
        SaveManager.finder.cached.Save();
        RefreshDisplayFuns();

        var particlesGenerator = (GameObject)Instantiate(cleaningParticlesGeneratorPrefab);
        particlesGenerator.transform.parent = cleaningParticlesLocator;
        particlesGenerator.transform.localPosition = Vector3.zero;
        particlesGenerator.transform.localScale = Vector3.one;

        // The reward is twice the current litterbox's number, so a number of 5 pays 10.
        var drop = 2 * settings.Litterboxes()[cageItemsData.Litterbox().current].number;
        countableItemsData.Money().Acquire(drop);
        // Saved a second time so that the granted money persists as well.
        SaveManager.finder.cached.Save();
        Character.finder.cached.GetComponent<PPEffectCreator>().CreateEffect(drop, cageItemsManager.litterbox.transform.position);
    }

    public void OnLitterboxClick() {
        CleanFun();
    }

    private void Start() {
        UpdateFunCountByTime();
        RefreshDisplayFuns();
    }
}
