/*
 * Display model for a received notification and its attachments. Both are created in the
 * constructor, so a view that reads them before they are assigned sees empty objects rather than
 * null.
 */
#region
using System.Collections.Generic;
using CYRODOR.OHMS.Domain.Entities;
#endregion

namespace OHMS.Provider.Models
{
    public class ReceivedNotificationViewModel
    {
        private Notification _notification;
        private List<NotificationAttachment> _notificationAttachment;

        public ReceivedNotificationViewModel()
        {
            _notification = new Notification();
            _notificationAttachment = new List<NotificationAttachment>();
        }

        public Notification Notification
        {
            get
            {
                return _notification;
            }
            set
            {
                _notification = value;
            }
        }

        /// <summary>
        /// The setter accepts null, and the constructor's empty list only covers the case where
        /// this is never set.
        /// </summary>
        public List<NotificationAttachment> NotificationAttachment
        {
            get
            {
                return _notificationAttachment;
            }
            set
            {
                _notificationAttachment = value;
            }
        }

    }
}
