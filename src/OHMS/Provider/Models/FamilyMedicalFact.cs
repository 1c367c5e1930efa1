/*
 * Extends the employee medical facts with family-care fields: the type of patient care, nullable
 * relation and disability flags, and a nested FamilyLeaveRequest holding the care types and leave
 * estimates, created along with the object so FamilyLR is not null after construction.
 */
using System;

namespace OHMS.Provider.Models
{
    public class FamilyMedicalFact : EmployeeMedicalFact
    {
        public string? TypeOfPatientCare { get; set; }
        /// <summary>
        /// Nullable, so an unset value can be told apart from an explicit false.
        /// </summary>
        public bool? spouse { get; set; }
        public bool? parent { get; set; }
        public bool? child { get; set; }
        public bool? physicaldisability { get; set; }
        public FamilyLeaveRequest FamilyLR { get; set; } = new FamilyLeaveRequest();
    }
    public class FamilyLeaveRequest
    {        
        public bool IsCareBasicMedical { get; set; }
        public bool IsCareTransportation { get; set; }
        public bool IsCarePhysical { get; set; }
        public bool IsCarePsychological { get; set; }
        public bool IsCareOther { get; set; }
        public string? CareOtherDescription { get; set; }
        public string? LeaveEstimateForCare { get; set; }
        public DateTime? ReducedWorkEstimateFromDate { get; set; }
        public DateTime? ReducedWorkEstimateToDate { get; set; }
        public short? ReducedWorkEstimateHours { get; set; }
        public short? ReducedWorkEstimateWeek { get; set; }
        public DateTime? ReasonImpactDate { get; set; }
    }
}
