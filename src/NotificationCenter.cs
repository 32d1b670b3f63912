/*
 * A message bus keyed by name. AddObserver lists a component under a name. PostNotification wraps
 * the sender, name and data in a Notification and sends it through SendMessage, which calls the
 * observer's method of that name if it has one. A name with no observers is ignored.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands each posted notification to every observer of its name, through the observer's method of
/// that name.
/// </summary>
public class NotificationCenter
{
    private static NotificationCenter defaultCenter;

    private readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public static NotificationCenter DefaultCenter()
    {
        if (defaultCenter == null)
            defaultCenter = new NotificationCenter();
        return defaultCenter;
    }

    public void AddObserver(Component observer, string name)
    {
        if (!observers.ContainsKey(name))
            observers[name] = new List<Component>();
        // Duplicates are kept, so a component added twice is called twice.
        observers[name].Add(observer);
    }

    public void PostNotification(Component sender, string name, object data = null)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
            return;
        Notification notification = new Notification { sender = sender, name = name, data = data };
        // Dispatch runs over a copy, so an observer may add observers while it handles the
        // message.
        foreach (Component observer in list.ToArray())
            observer.SendMessage(name, notification);
    }
}

public class Notification
{
    public Component sender;
    public string name;
    public object data;
}
