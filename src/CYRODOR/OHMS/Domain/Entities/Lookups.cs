/*
 * Plain lookup records for leave reasons, relations, case statuses, denial reasons and
 * recertification statuses, each a numeric id with a display text. Two small holders carry an
 * application group's name and e-mail address and a notification's uploaded files. vDept and
 * NotificationAttachment declare no members.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;

namespace CYRODOR.OHMS.Domain.Entities
{
    public class LeaveReason
    {
        public int ReasonId { get; set; }
        public string ReasonName { get; set; }
    }

    public class Relation
    {
        public int RelationId { get; set; }
        public string RelationName { get; set; }
    }

    public class CaseStatus
    {
        public int StatusID { get; set; }
        public string Description { get; set; }
    }

    public class DenialReason
    {
        public int DenialReasonId { get; set; }
        public string DenialReasonDesc { get; set; }
    }

    public class RecertificationStatus
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class vDept
    {
    }

    public class ApplicationGroup
    {
        public string ApplicationGroupName { get; set; }
        public string ApplicationGroupEmail { get; set; }
    }

    public class Notification
    {
        /// <summary>
        /// Files posted with a form and bound by ASP.NET Core; the list can hold any number of
        /// uploads.
        /// </summary>
        public List<IFormFile> NotificationFile { get; set; }
    }

    public class NotificationAttachment
    {
    }
}
