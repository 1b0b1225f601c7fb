// Replacement for the notification web service behind INotificationService. It answers from
// notifications.xml beside the program, read anew on each request.
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;
using NotificationManager.NotificationService;

namespace StandInServer
{
    public class StandInNotificationService : INotificationService
    {
        public const string DataFileName = "notifications.xml";

        public ObservableCollection<Notification> GetNotifications(Guid productCode, string productVersion, string culture, bool includeTest)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DataFileName));
            ObservableCollection<Notification> notifications = new ObservableCollection<Notification>();
            foreach (XmlElement xmlNotification in xmlDoc.SelectNodes("//Notification"))
            {
                // An empty attribute and a missing one both mean "any".
                string version = xmlNotification.GetAttribute("Version");
                string notificationCulture = xmlNotification.GetAttribute("Culture");
                string test = xmlNotification.GetAttribute("Test");
                if ((new Guid(xmlNotification.GetAttribute("ProductCode")) == productCode)
                    && ((version == String.Empty) || (version == productVersion))
                    && ((notificationCulture == String.Empty) || String.Equals(notificationCulture, culture, StringComparison.OrdinalIgnoreCase))
                    && (includeTest || (test == String.Empty) || (Convert.ToBoolean(test) == false)))
                {
                    notifications.Add(new Notification
                    {
                        Id = new Guid(xmlNotification.GetAttribute("Id")),
                        Name = xmlNotification.GetAttribute("Name"),
                        Url = xmlNotification.GetAttribute("Url"),
                        Type = (NotificationManager.NotificationService.Type)Enum.Parse(typeof(NotificationManager.NotificationService.Type), xmlNotification.GetAttribute("Type"))
                    });
                }
            }
            // MainWindow shows "No notifications available." only for a null list.
            if (notifications.Count == 0)
            {
                return null;
            }
            return notifications;
        }
    }
}
