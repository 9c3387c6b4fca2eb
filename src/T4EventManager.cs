/*
 * Keeps multicast delegates per event id, with one table for listeners that take no argument and
 * one table per argument type. TriggerEvent<T> reaches only listeners registered with that same T.
 * GameManager's money event therefore needs bool listeners, and its sanity event needs int
 * listeners.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The game's event hub. Listeners that take an argument are kept by its type, apart from the plain
/// listeners on the same id.
/// </summary>
public static class T4EventManager
{
    private static readonly Dictionary<T4EventsID, Action> events = new Dictionary<T4EventsID, Action>();

    /// <summary>
    /// Each closed Typed&lt;T&gt; has its own static dictionary.
    /// </summary>
    private static class Typed<T>
    {
        public static readonly Dictionary<T4EventsID, Action<T>> events = new Dictionary<T4EventsID, Action<T>>();
    }

    public static void StartListening(T4EventsID id, Action listener)
    {
        events.TryGetValue(id, out var listeners);
        events[id] = listeners + listener;
    }

    public static void StopListening(T4EventsID id, Action listener)
    {
        events.TryGetValue(id, out var listeners);
        // Removing the last listener stores null, which TriggerEvent skips. Removing a listener
        // that was never added leaves the chain as it was.
        events[id] = listeners - listener;
    }

    public static void TriggerEvent(T4EventsID id)
    {
        events.TryGetValue(id, out var listeners);
        listeners?.Invoke();
    }

    public static void StartListening<T>(T4EventsID id, Action<T> listener)
    {
        Typed<T>.events.TryGetValue(id, out var listeners);
        Typed<T>.events[id] = listeners + listener;
    }

    public static void StopListening<T>(T4EventsID id, Action<T> listener)
    {
        Typed<T>.events.TryGetValue(id, out var listeners);
        Typed<T>.events[id] = listeners - listener;
    }

    public static void TriggerEvent<T>(T4EventsID id, T argument)
    {
        Typed<T>.events.TryGetValue(id, out var listeners);
        listeners?.Invoke(argument);
    }
}
