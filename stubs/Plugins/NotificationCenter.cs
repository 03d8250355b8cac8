// Small working replacement for the notification plugin that the enemies and breakables post to:
// observers registered for a name get each notification of that name through SendMessage.
using System.Collections.Generic;
using UnityEngine;

public class Notification
{
	public Component sender;
	public string name;
	public object data;

	public Notification(Component sender, string name, object data)
	{
		this.sender = sender;
		this.name = name;
		this.data = data;
	}
}

public class NotificationCenter
{
	private static NotificationCenter defaultCenter;
	private Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

	public static NotificationCenter DefaultCenter()
	{
		if (defaultCenter == null) defaultCenter = new NotificationCenter();
		return defaultCenter;
	}

	public void AddObserver(Component observer, string name)
	{
		if (!observers.ContainsKey(name)) observers[name] = new List<Component>();
		if (!observers[name].Contains(observer)) observers[name].Add(observer);
	}

	// Calls the method named like the notification on each live observer, with the notification.
	public void PostNotification(Component sender, string name, object data)
	{
		List<Component> list;
		if (!observers.TryGetValue(name, out list)) return;
		Notification notification = new Notification(sender, name, data);
		foreach (Component observer in list.ToArray())
			if (observer != null) observer.SendMessage(name, notification);
	}
}
