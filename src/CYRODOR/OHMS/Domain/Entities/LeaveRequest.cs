using System;

namespace CYRODOR.OHMS.Domain.Entities
{
    /// <summary>
    /// An employee's leave request; RelationId is null when the leave is for the employee's own
    /// condition, else it names the family member cared for.
    /// </summary>
    public class LeaveRequest
    {
        public int LeaveId { get; set; }
        public int EIN { get; set; }
        public int? ProviderId { get; set; }
        public int ReasonId { get; set; }
        public int? RelationId { get; set; }
        public int StatusId { get; set; }
        public int? DenialReasonId { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime? LeaveStartDate { get; set; }
        public DateTime? LeaveEndDate { get; set; }
        public bool? IsCareBasicMedical { get; set; }
        public bool? IsCareTransportation { get; set; }
        public bool? IsCarePhysical { get; set; }
        public bool? IsCarePsychological { get; set; }
        public bool? IsCareOther { get; set; }
        public string CareOtherDescription { get; set; }
        public string LeaveEstimateForCare { get; set; }
        public DateTime? ReducedWorkEstimateFromDate { get; set; }
        public DateTime? ReducedWorkEstimateToDate { get; set; }
        public short? ReducedWorkEstimateHours { get; set; }
        public short? ReducedWorkEstimateWeek { get; set; }
        public DateTime? Reason_ImpactDate { get; set; }
    }

    public class LeaveRequestDetail
    {
        public LeaveRequest LeaveRequest { get; set; }
    }

    /// <summary>
    /// One row of the provider's dashboard of leave requests.
    /// </summary>
    public class LRDashboardDetails
    {
        public int LeaveId { get; set; }
        public int EIN { get; set; }
        public string EmployeeName { get; set; }
        public string ReasonName { get; set; }
        public int? RelationId { get; set; }
        public string RelationName { get; set; }
        public int StatusId { get; set; }
        public string StatusDescription { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime? LeaveStartDate { get; set; }
        public DateTime? LeaveEndDate { get; set; }
    }

    /// <summary>
    /// A leave request's move to a case status, and when it happened.
    /// </summary>
    public class CaseHistory
    {
        public int LeaveId { get; set; }
        public int StatusId { get; set; }
        public DateTime CreatedDate { get; set; }
    }

    public class EmployeeDetail
    {
        public int EIN { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string JobTitle { get; set; }
        public string DepartmentName { get; set; }
    }
}
