/*
 * Maps each notification name to the components registered for it. A post for a name nobody
 * registered returns at once. Otherwise sender, name and optional data go into one Notification,
 * which SendMessage hands to every component on each observer's object that has a one-parameter
 * method of that name, not only to the observer. The same observer added twice gets each post
 * twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named notifications: posting one calls the method of that name on each of its observers by
/// SendMessage.
/// </summary>
public class NotificationCenter
{
    public static NotificationCenter DefaultCenter = new NotificationCenter();

    Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public class Notification
    {
        public Component sender;
        public string name;
        public Hashtable data;
    }

    public void AddObserver(Component observer, string name)
    {
        if (!observers.ContainsKey(name))
        {
            observers[name] = new List<Component>();
        }
        observers[name].Add(observer);
    }

    public void PostNotification(Component sender, string name)
    {
        PostNotification(sender, name, null);
    }

    public void PostNotification(Component sender, string name, Hashtable data)
    {
        if (!observers.ContainsKey(name))
        {
            return;
        }
        // Observers destroyed with their scene are dropped.
        observers[name].RemoveAll(observer => observer == null);
        Notification note = new Notification { sender = sender, name = name, data = data };
        foreach (Component observer in observers[name].ToArray())
        {
            observer.gameObject.SendMessage(name, note);
        }
    }
}
