/*
 * Listeners are stored wrapped as Action<GEvent> and keyed by their event's exact type; events of
 * a subtype do not reach them. QueueEvent only appends, and Update delivers the events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Queued events reach the listeners of their own type on the manager's next Update.
/// </summary>
public class EventManager : Singleton<EventManager>
{
    private Dictionary<Type, List<Action<GEvent>>> listeners = new Dictionary<Type, List<Action<GEvent>>>();
    private List<GEvent> queue = new List<GEvent>();

    public void AddListener<T>(Action<T> listener) where T : GEvent
    {
        if (!listeners.ContainsKey(typeof(T)))
            listeners[typeof(T)] = new List<Action<GEvent>>();
        listeners[typeof(T)].Add(e => listener((T)e));
    }

    public void QueueEvent(GEvent e)
    {
        queue.Add(e);
    }

    void Update()
    {
        List<GEvent> events = queue;
        // Swapping the queue before delivery means events queued by a listener wait for the next
        // Update instead of growing this loop.
        queue = new List<GEvent>();
        foreach (GEvent e in events)
        {
            if (listeners.ContainsKey(e.GetType()))
            {
                // ToArray copies the list, so a listener can add listeners while it is being
                // called.
                foreach (Action<GEvent> listener in listeners[e.GetType()].ToArray())
                    listener(e);
            }
        }
    }
}
