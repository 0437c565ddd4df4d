// The game's local notification scheduler: keeps the reminders the map asks for (type, object,
// title, fire time) until they are removed; the device posts them while the game is paused, here
// they stay in the list.
using System;
using System.Collections.Generic;
using UnityEngine;

public class NotificationManager : ServiceBaseMonoBehaviour, INotificationManager
{
    public class Notification
    {
        public int Id;
        public NotificationType Type;
        public int ObjectId;
        public string Title;
        public DateTime FireTime;
    }

    private readonly List<Notification> mNotifications = new List<Notification>();
    private int mNextId = 1;

    public static NotificationManager Instance { get; private set; }

    public bool Paused { get; private set; }

    public IList<Notification> Notifications
    {
        get { return mNotifications; }
    }

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>Starts a session: the reminders of the last one are dropped.</summary>
    public void Init()
    {
        mNotifications.Clear();
    }

    /// <summary>A reminder time milliseconds from now; one per type, object and title.</summary>
    public int MakeNotification(NotificationType type, int objectId, string objTitle, double time)
    {
        RemoveNotification(type, objectId, objTitle);
        Notification notification = new Notification
        {
            Id = mNextId++, Type = type, ObjectId = objectId, Title = objTitle,
            FireTime = DateTime.Now.AddMilliseconds(time)
        };
        mNotifications.Add(notification);
        return notification.Id;
    }

    public void RemoveNotification(NotificationType type, int objectId, string objTitle)
    {
        mNotifications.RemoveAll(n => n.Type == type && n.ObjectId == objectId && n.Title == objTitle);
    }

    public void ExternalPauseChanged(bool paused)
    {
        Paused = paused;
    }
}
