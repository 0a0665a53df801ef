/*
 * Contract for scheduling a notification under an id at a given time, and for removing one or all
 * notifications.
 */
using System;

namespace GenericApp.Timing
{
    public interface INotification
    {
        void CreateNotification(string title, string text, DateTime datetime, int notificationId);
        void DeleteAllNotifications();
        void DeleteNotification(int notificationId);
    }
}
