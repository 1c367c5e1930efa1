/*
 * Holds the form state for composing a notification: the Notification being edited, the groups
 * offered as e-mail recipients, the earlier message shown for a reply, and any uploaded files. The
 * caller fills EMailDistributions, and the view reads SelectListItems, which is rebuilt from that
 * list on every read.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using CYRODOR.OHMS.Domain.Entities;

namespace OHMS.Provider.Models
{
    public class CreateNotificationViewModel
    {
        Notification _notification;

        public IEnumerable<ApplicationGroup> EMailDistributions { get; set; } = new List<ApplicationGroup>();

        /// <summary>
        /// Starts with an empty Notification whose file list is an empty list, so a view can bind
        /// to it before anything is assigned.
        /// </summary>
        public CreateNotificationViewModel()
        {
            _notification = new Notification();
            _notification.NotificationFile = new List<IFormFile>();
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
        public IEnumerable<SelectListItem> SelectListItems
        {
            get
            {
                // This is a deferred projection, so each enumeration re-reads EMailDistributions.
                // The group name is shown and the group e-mail is posted as the option value.
                var collection = EMailDistributions.Select(f => new SelectListItem()
                {
                    Text = f.ApplicationGroupName,
                    Value = f.ApplicationGroupEmail.ToString()
                });
                return collection;
            }
        }
        public string PreviousNotificationValue { get; set; }
        public string Sender { get; set; } 
        public string Receiver { get; set; }
        public string NotificationDate { get; set; }
        public string PreviousMessage { get; set; }
        public string NotificationStringValue { get; set; }

        public IEnumerable<IFormFile> NotificationFile { get; set; }
        public List<NotificationAttachment> NotificationDocumentList { get; set; }
    }
}
