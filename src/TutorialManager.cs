/*
 * Tag-based finders locate the main UI buttons for tutorial steps. TutorialManager treats each
 * StateManager state as a phase with an order number. Moving to a phase switches the state and
 * stores the progress, holding the save storage lock in between. Orders of 100 or more end the
 * tutorial: the arrow is hidden and the lock is released.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public static class TutorialHelper
{
    public static readonly ComponentFinderWithTag<StateManager> fieldButton = new ComponentFinderWithTag<StateManager>("FieldButton");
    public static readonly ComponentFinderWithTag<StateManager> shopButton = new ComponentFinderWithTag<StateManager>("ShopButton");
    public static readonly ComponentFinderWithTag<StateManager> collectionButton = new ComponentFinderWithTag<StateManager>("CollectionButton");
    public static readonly ComponentFinderWithTag<StateManager> shopPurchasableItemsButton = new ComponentFinderWithTag<StateManager>("ShopPurchasableItemsButton");
    public static readonly ComponentFinderWithTag<StateManager> shopRewardButton = new ComponentFinderWithTag<StateManager>("ShopRewardButton");
}

public class TutorialManager : MonoBehaviour
{
    public StateManager stateManager;
    
    public static readonly ComponentFinderWithTag<TutorialManager> finder = new ComponentFinderWithTag<TutorialManager>("TutorialManager");
    
    ITutorialData data {
        get {
            return DataFinder.Cached<ITutorialData>();
        }
    }
    
    public void StartTutorial() {
        GoToPhase(data.progress);
    }
    
    public GameObject GetPhase(int order) {
        // This query is lazy, so the error for a state without a phase component is logged only
        // when the ordering below runs.
        IEnumerable<ITutorialPhase> phases = stateManager.states.Select(s => {
            var p = s.GetComponent(typeof(ITutorialPhase)) as ITutorialPhase;
            if(p == null) {
                Debug.LogError(string.Format("Phase `{0}' doesn't implement {1}!", s.name, typeof(ITutorialPhase).FullName), this);
            }
            return p;
        });
        
        // Picks the lowest order at or above the one requested. Example: with orders 0, 10 and 20,
        // a request for 15 gives 20, and a request for 25 gives null.
        ITutorialPhase phase = phases.OrderBy(p => p.order)
                                     .FirstOrDefault(p => {
            return p.order >= order;
        });
        
        return phase != null ? (phase as MonoBehaviour).gameObject : null;
    }
    
    public void GoToPhase(int order) {
        GameObject go = GetPhase(order);
        if(go != null) {
            // The storage stays locked while the tutorial runs. The lock is lifted only around the
            // Save below, then taken again.
            SaveManager.finder.cached.storage.locker.Lock(this);
            GameObject changed = stateManager.ChangeState(go.name);
            if(changed != null) {
                // Progress is stored only if the state actually changed.
                data.progress = order;
                SaveManager.finder.cached.storage.locker.Unlock(this);
                SaveManager.finder.cached.Save();
                SaveManager.finder.cached.storage.locker.Lock(this);
            }
        }
        // Runs even when no phase matched, so an order past the last phase still finishes the
        // tutorial.
        if(order >= 100) {
            TutorialArrow.finder.cached.Hide();
            SaveManager.finder.cached.storage.locker.Unlock(this);
        }
    }
}
