// NotificationCenter: observers registered by name (a method of that name is called) or by listener type (INotifiable.Notify is called).
using System;
using System.Collections.Generic;
using System.Reflection;

public class NotificationCenter
{
	public class Notification
	{
		public Notification(object sender, string name, Dictionary<string, object> data)
		{
			Sender = sender;
			Name = name;
			// Data is never null, so observers can read it without checking.
			Data = data ?? new Dictionary<string, object>();
		}

		public object Sender { get; private set; }

		public string Name { get; private set; }

		public Dictionary<string, object> Data { get; private set; }
	}

	/// <summary>
	/// One instance shared by every caller of DefaultCenter. Instances made with new keep their own
	/// observer tables.
	/// </summary>
	private static readonly NotificationCenter _defaultCenter = new NotificationCenter();

	private readonly Dictionary<string, List<object>> _observers = new Dictionary<string, List<object>>();

	public static NotificationCenter DefaultCenter
	{
		get { return _defaultCenter; }
	}

	public void AddObserver(object observer, string name)
	{
		List<object> list;
		if (!_observers.TryGetValue(name, out list))
		{
			list = new List<object>();
			_observers[name] = list;
		}
		// Adding the same observer twice under one key does nothing, so it is still called once
		// per post.
		if (!list.Contains(observer))
		{
			list.Add(observer);
		}
	}

	/// <summary>Observers of a listener type get every notification posted under that type, through INotifiable.Notify.</summary>
	public void AddObserver(object observer, Type listenerType)
	{
		// Keyed by the type's FullName, while PostNotification by type names the notification with
		// the short Name.
		AddObserver(observer, listenerType.FullName);
	}

	public void RemoveObserver(object observer, string name)
	{
		List<object> list;
		// An emptied list stays in the table, and a later post simply finds no observers.
		if (observer != null && _observers.TryGetValue(name, out list))
		{
			list.Remove(observer);
		}
	}

	public void RemoveObserver(object observer, Type listenerType)
	{
		RemoveObserver(observer, listenerType.FullName);
	}

	public void PostNotification(object sender, string name, Dictionary<string, object> data)
	{
		Post(name, new Notification(sender, name, data), false);
	}

	public void PostNotification(object sender, Type listenerType, Dictionary<string, object> data)
	{
		// byType makes INotifiable observers receive Notify. Other observers of the type get the
		// method named after the type's short name, as with a name post.
		Post(listenerType.FullName, new Notification(sender, listenerType.Name, data), true);
	}

	/// <summary>Observers added or removed while a notification is delivered take effect from the next one.</summary>
	private void Post(string key, Notification notification, bool byType)
	{
		List<object> list;
		if (!_observers.TryGetValue(key, out list))
		{
			return;
		}
		foreach (object observer in list.ToArray())
		{
			INotifiable notifiable = observer as INotifiable;
			// For name posts INotifiable is ignored and only the reflection path runs.
			if (byType && notifiable != null)
			{
				notifiable.Notify(notification);
				continue;
			}
			// Looks for a public or non-public instance method with that name taking exactly one
			// Notification. An observer without one is skipped silently, and an exception thrown
			// inside it arrives wrapped in TargetInvocationException.
			MethodInfo method = observer.GetType().GetMethod(notification.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(Notification) }, null);
			if (method != null)
			{
				method.Invoke(observer, new object[] { notification });
			}
		}
	}
}
