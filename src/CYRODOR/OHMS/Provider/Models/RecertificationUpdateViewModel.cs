/*
 * Carries one recertification record between the update view and its handler. It holds employee
 * and department details, frequency and duration figures, review flags, attachments and the
 * selectable statuses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using CYRODOR.OHMS.Domain.DTO;
using static System.String;

namespace CYRODOR.OHMS.Provider.Models
{
    public class RecertificationUpdateViewModel
    {
        public int Id { get; set; }
        public string EIN { get; set; }

        public string EmployeeName { get; set; }

        public int DepartmentId { get; set; }

        public string DepartmentName { get; set; }

        public string SupervisorName { get; set; }

        public int LeaveId { get; set; }

        public DateTime DesignatedDate { get; set; }

        /// <summary>
        /// These strings and ProviderRemarks are marked as allowed to be null, unlike EIN and the
        /// other plain string properties.
        /// </summary>
        public string? CurrentFrequency { get; set; }

        public string? CurrentDuration { get; set; }

        public string? ActualFrequency { get; set; }

        public string? ActualDuration { get; set; }

        public bool RequiredForEssentialEmployees { get; set; }

        public bool WhenLeaveDenied { get; set; }

        public bool AdjacentToDaysOffHolidays { get; set; }

        public bool IneligibleVacation { get; set; }

        public bool HRReview { get; set; }

        public bool Acknowledge { get; set; }

        public IList<RecertificationAttachmentDTO> Attachments { get; set; }

        /// <summary>
        /// HRRemarks is the only property with validation attributes. Validation fails when it is
        /// empty or longer than 4000 characters.
        /// </summary>
        [Required]
        [Display(Name = "HR Remarks")]
        [MaxLength(4000, ErrorMessage = "The HR Remarks field must not be longer than 4000 charcaters.")]
        public string HRRemarks { get; set; }

        public int StatusId { get; set; }

        public string EpisodicFrequencyCount { get; set; }
        public int? EpisodicWeekOrMonth { get; set; }

        public string DurationFlareupsCount { get; set; }
        public int? DurationDaysOrHours { get; set; }

        public string? ProviderRemarks { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime ModifiedDate { get; set; }
        /// <summary>
        /// These three start as String.Empty through the static String import, so they are not null
        /// unless something assigns null.
        /// </summary>
        public string ManagerRemarks { get; set; } = Empty;

        public string CreatedBy { get; set; } = Empty;

        public string ModifiedBy { get; set; } = Empty;

        public IList<CYRODOR.OHMS.Domain.Entities.RecertificationStatus> Statuses { get; set; }
    }

}
