/*
 * Holds the data a leave-request details view shows and posts back, and turns four lookup lists
 * into dropdown items. Each dropdown property maps its list to SelectListItem entries, using the
 * id as value and the name as text. It puts those entries after the one blank-valued placeholder
 * from DefaultItems. While its list is unset, a dropdown property returns null rather than the
 * placeholder alone, so the list must be filled before the view reads it.
 */
using Microsoft.AspNetCore.Mvc.Rendering;
using CYRODOR.OHMS.Domain.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYRODOR.OHMS.Provider.Models
{
    public class FMLDetailsViewModel
    {
        /// <summary>
        /// EmpDetails starts as an empty EmployeeDetail, so reading it never hits null, unlike ed
        /// and Lr, which stay null until set.
        /// </summary>
        public EmployeeDetail EmpDetails { get; set; } = new EmployeeDetail();

        public EmployeeDetail ed { get; set; }

        public LeaveRequest Lr { get; set; }

        public int LeaveId { get; set; }
        public int EIN { get; set; }

        public List<LeaveReason> LReasonLst { get; set; }
        public int? PreviousStatusId { get; set; }
        public DateTime? previousStartDt { get; set; }
        public DateTime? previousEndDt { get; set; }
        public int RecertificationId { get; set; }

        public string ProviderRemarks { get; set; }
        public bool IsSubmit { get; set; }
        public string EpisodicFrequencyCount { get; set; }

        public int? EpisodicWeekOrMonth { get; set; }

        public string DurationFlareupsCount { get; set; }

        public int? DurationDaysOrHours { get; set; }

        public string ActualFrequency { get; set; }
        public string ActualDuration { get; set; }
        public string CurrentFrequency { get; set; }

        public string CurrentDuration { get; set; }
        public string EmployerName { get; set; }
        public string HRRemarks { get; set; }

        public IEnumerable<SelectListItem> LReasonItems
        {
            get
            {
                // A null list yields null, while an empty list still yields the placeholder alone.
                if (LReasonLst == null) return null;

                // Select is deferred, so the list is read each time the result is enumerated. With
                // two reasons whose ids are 4 and 7, the result is the placeholder with value "",
                // then "4", then "7".
                var items = LReasonLst.Select(f => new SelectListItem
                {
                    Value = f.ReasonId.ToString(),
                    Text = f.ReasonName
                });

                return DefaultItems.Concat(items);
            }
        }

        public List<Relation> RelationLst { get; set; }

        public IEnumerable<SelectListItem> RelationItems
        {
            get
            {
                if (RelationLst == null) return null;

                var items = RelationLst.Select(f => new SelectListItem
                {
                    Value = f.RelationId.ToString(),
                    Text = f.RelationName
                });

                return DefaultItems.Concat(items);
            }
        }
        public List<CaseStatus> StatusList { get; set; }

        public IEnumerable<SelectListItem> StatusItems
        {
            get
            {
                if (StatusList == null) return null;

                var items = StatusList.Select(f => new SelectListItem
                {
                    Value = f.StatusID.ToString(),
                    Text = f.Description
                });

                return DefaultItems.Concat(items);
            }
        }

        public List<DenialReason> DenialList { get; set; }

        public IEnumerable<SelectListItem> DenialItems
        {
            get
            {
                if (DenialList == null) return null;

                var items = DenialList.Select(f => new SelectListItem
                {
                    Value = f.DenialReasonId.ToString(),
                    Text = f.DenialReasonDesc
                });

                return DefaultItems.Concat(items);
            }
        }
        /// <summary>
        /// Each read builds a new placeholder, and its empty value cannot match any id string
        /// produced from the lists.
        /// </summary>
        public IEnumerable<SelectListItem> DefaultItems
        {
            get { return Enumerable.Repeat(new SelectListItem { Value = "", Text = "- Please Select -" }, 1); }
        }
    }
}
