/*
 * Runs each action once the current time reaches its due time, which is the time at scheduling
 * plus the delay; Update checks this every frame. The time source is Time.time unless replaced,
 * and the returned handle is what cancels an event.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class EventScheduler : MonoBehaviour {
    public class Event {
        Action _action;
        Single _time;

        public Event(Action action, Single time) {
            _action = action;
            _time = time;
        }

        public Action action {
            get{ return _action; }
        }

        public Single time {
            get{ return _time; }
        }
    }

    Func<Single> _time = () => Time.time;
    HashSet<Event> _events = new HashSet<Event>();

    public Func<Single> time {
        get { return _time; }
        set { _time = value; }
    }

    public Event ScheduleEvent(Action action, Single delay) {
        var value = new Event(action, _time() + delay);
        _events.Add(value);
        return value;
    }

    public void CancelEvent(Event e) {
        _events.Remove(e);
    }

    public void CancelAllEvents() {
        _events.Clear();
    }

    public Boolean IsEventQueued(Event e) {
        return _events.Contains(e);
    }

	void Update() {
        // All due events are collected and removed before any of them runs, so actions may
        // schedule or cancel events; cancelling an event already collected does not stop it.
        var dueEvents = _events.Where(e => _time() >= e.time).ToArray();
        foreach (var e in dueEvents) _events.Remove(e);
        foreach (var e in dueEvents) e.action();
	}
}
