using System;

namespace CYRODOR.OHMS.Domain.DTO
{
    /// <summary>
    /// One row of the provider's list of recertification requests.
    /// </summary>
    public class ViewRecertificationDTO
    {
        public int Id { get; set; }
        public int LeaveId { get; set; }
        public int EIN { get; set; }
        public string EmployeeName { get; set; }
        public int StatusId { get; set; }
        public string StatusName { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
    }

    /// <summary>
    /// A recertification request as the provider answers it: HR's figures and remarks, and the
    /// provider's episodic frequency, duration and remarks.
    /// </summary>
    public class RecertificationProviderDTO
    {
        public int Id { get; set; }
        public int LeaveId { get; set; }
        public int StatusId { get; set; }
        public string EmployerName { get; set; }
        public string CurrentFrequency { get; set; }
        public string CurrentDuration { get; set; }
        public string ActualFrequency { get; set; }
        public string ActualDuration { get; set; }
        public string HRRemarks { get; set; }
        public string EpisodicFrequencyCount { get; set; }
        public int? EpisodicWeekOrMonth { get; set; }
        public string DurationFlareupsCount { get; set; }
        public int? DurationDaysOrHours { get; set; }
        public string ProviderRemarks { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
    }

    /// <summary>
    /// The provider's entries sent back; IsSubmit moves the request on to HR.
    /// </summary>
    public class UpdateRecertificationDTO
    {
        public int Id { get; set; }
        public string EpisodicFrequencyCount { get; set; }
        public int? EpisodicWeekOrMonth { get; set; }
        public string DurationFlareupsCount { get; set; }
        public int? DurationDaysOrHours { get; set; }
        public string ProviderRemarks { get; set; }
        public bool IsSubmit { get; set; }
    }

    public class RecertificationAttachmentDTO
    {
    }
}
