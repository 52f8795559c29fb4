/*
 * Switches the store state machine to its Android state and hands the configured product ids to
 * its AndroidStore, which reads them in its Start.
 */
using System.Linq;
using UnityEngine;

public class StoreInitializer : MonoBehaviour {
    public StateManager store;

    static IAPSettings iapSettings { get{ return AppSettingsManager.cachedSettings.iapSettings; } }

    void Start() {
        var storeObject = store.ChangeState("Android", null);
        var storeImpl = storeObject.GetComponent<AndroidStore>();
        storeImpl.productIds = iapSettings.productIds.ToArray();
    }
}
