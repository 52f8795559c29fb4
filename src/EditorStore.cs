/*
 * Implements IStore from products set on the component and reports ready only after delay seconds
 * through an attached EventScheduler. EditorStoreProduct holds fixed text, and its Buy does
 * nothing.
 */
using System;
using System.Linq;
using UnityEngine;

public class EditorStore : MonoBehaviour, IStore {
    public EditorStoreProduct[] products;
    public float delay = 1.0f;

    EventScheduler _scheduler;
    bool _ready = false;

    public bool ready {
        get{ return _ready; }
    }

    public IStoreProduct GetProduct(string id) {
        // Returns null until ready, and also for an unknown id.
        return _ready ? products.FirstOrDefault(p => p.id == id) : null;
    }

    public void RefreshProducts() {
        _ready = false;
        // A ready event still pending from Start or an earlier refresh is not cancelled and can
        // end this wait early.
        _scheduler.ScheduleEvent(() => {
            _ready = true;
        }, delay);
    }

    void Awake() {
        _scheduler = gameObject.AddComponent<EventScheduler>();
    }

    void Start() {
        _scheduler.ScheduleEvent(() => {
            _ready = true;
        }, delay);
    }
}

public class EditorStoreProduct : IStoreProduct {
    String _id;
    String _title;
    String _description;
    String _price;

    public EditorStoreProduct(string id, string title, string description, string price) {
        _id = id;
        _title = title;
        _description = description;
        _price = price;
    }

    // IStoreProduct

    public string id {get{ return _id; }}
    public string title {get{ return _title; }}
    public string description {get{ return _description; }}
    public string price {get{ return _price; }}

    public void Buy() {
    }
}
