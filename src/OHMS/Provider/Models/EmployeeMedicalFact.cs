/*
 * Carries the medical facts for one leave as flat properties: embedded employee and provider
 * details, yes/no flags grouped by kind of condition, and the dates and free-text notes that go
 * with each flag. No logic links a flag to its dates, so a flag and its fields are set and read
 * independently, and any agreement between them has to be kept by whatever fills the object. The
 * nested objects start as fresh instances. FamilyMedicalFact inherits all of it and adds
 * family-care fields.
 */
using CYRODOR.OHMS.Domain.Entities;
using System;
using System.ComponentModel.DataAnnotations;
namespace OHMS.Provider.Models
{
    public class EmployeeMedicalFact
    {
        /// <summary>
        /// Identifies the leave these facts belong to; it stays 0 until assigned.
        /// </summary>
        public int LeaveId { get; set; }
        /// <summary>
        /// Starts as a new instance, so the property is not null right after construction;
        /// ProvDetails below works the same way.
        /// </summary>
        public EmployeeDetail EmpDetails { get; set; } = new EmployeeDetail();
        /// <summary>
        /// The full name is required here, because inside OHMS.Provider.Models a bare Provider
        /// resolves to the OHMS.Provider namespace before the using directive is consulted.
        /// </summary>
        public CYRODOR.OHMS.Domain.Entities.Provider ProvDetails { get; set; } = new CYRODOR.OHMS.Domain.Entities.Provider();
        public string? PatientName { get; set; }
        public string? ProviderName { get; set; }
        public string? EmployerName { get; set; }
        public DateTime? SubmitDate { get; set; }
        public DateTime? CertReturnDate {get;set;}
        /// <summary>
        /// Held as text rather than DateTime, so whatever is entered is kept as is and no date
        /// parsing or checking happens in this class.
        /// </summary>
        public string? ConditionCommencedDate { get; set; }
        public bool IsSubmit { get; set; }
        //Funtional Ability Medical Facts - MFA1
        public bool AbsetWorkDay { get; set; }        
        public bool AbsetWorkWeek { get; set; }        
        public bool AbsetWorkMonth { get; set; }        
        public bool AbsetWorkHours { get; set; }
        public bool AbsetWorkDays { get; set; }

        //Medical Facts B
        public bool IsInpatientCare { get; set; }
        public bool IsInpatientCareHasBeen { get; set; }
        public bool IsInpatientCareIsExpected { get; set; }
        public bool IsIncapacityPlusTreatment { get; set; }
        public bool IsIncapacityPlusTreatmentHasBeen { get; set; }
        public bool IsIncapacityPlusTreatmentIsExpected { get; set; }
        public bool IsIncapacityPlusTreatmentPatientWas { get; set; }
        public bool IsIncapacityPlusTreatmentPatientWillBe { get; set; }
        public bool IsIncapacityPlusTreatmentConditionHas { get; set; }
        public bool IsIncapacityPlusTreatmentConditionHasNot { get; set; }
        public bool IsPregnancy { get; set; }
        public bool IsChronicCondition { get; set; }
        public bool IsPermanentCondition { get; set; }
        public bool IsMultipleTreatmentRequired { get; set; }
        /// <summary>
        /// Setting this flag does not clear the other flags here, so any exclusivity between them
        /// is up to the caller.
        /// </summary>
        public bool IsNoneOfTheAbove { get; set; }
        //Inpatient Medical Fact
        public DateTime? ConditionStartedDate { get; set; }
        /// <summary>
        /// Free text rather than a DateTime, so any number of dates in any format fits in one
        /// value.
        /// </summary>
        public string? InpatientCareDates { get; set; }
        //Incapacity + Medical Fact
        public DateTime? IncapacityPlusTreatmentFromDate { get; set; }
        public DateTime? IncapacityPlusTreatmentToDate { get; set; }
        public string? IncapacityPlusTreatmentPatientDates { get; set; }
        //Pregnancy Medical Fact
        public DateTime? PregnancyDeliveryDate { get; set; }
        //Chronic Condition or Permanent Condition Medical Fact
        public DateTime? ReducedWorkEstimateFromDate { get; set; }
        public DateTime? ReducedWorkEstimateToDate { get; set; }
        //Multiple Treatment Medical Facts
        public bool IsPlannedTreatmentHad { get; set; }
        public bool IsPlannedTreatmentWillHave { get; set; }
        public bool IsOtherProviderWas { get; set; }
        public bool IsOtherProviderWillBe { get; set; }
        public bool IsIncapacitatedWas { get; set; }
        public bool IsIncapacitatedWillBe { get; set; }
        public bool IsAbsentWorkWas { get; set; }
        public bool IsAbsentWorkIs { get; set; }        
        public bool IsAbsentWorkWillBe { get; set; }
        public bool IsEssentialJobWasNot { get; set; }
        public bool IsEssentialJobIsNot { get; set; }   
        public bool IsEssentialJobWillNot { get; set; }
        public DateTime? OtherProviderTreatmentStartDate { get; set; }
        public DateTime? OtherProviderTreatmentEndDate { get; set; }
        public DateTime? IncapacitatedStartDate { get; set; }
        public DateTime? IncapacitatedEndDate { get; set; }        
        //Other Fact
        [StringLength(5000)]
        public string? OtherMedicalFacts { get; set; }

        /// <summary>
        /// StringLength limits are enforced only by DataAnnotations validation, such as MVC model
        /// binding; assigning a longer value in code is not rejected by the property itself.
        /// </summary>
        [StringLength(500)]
        public string? PlannedTreatmentDates { get; set; }
        [StringLength(500)]
        public string? OtherProviderTreatmentNature { get; set; }
        [StringLength(500)]
        public string? OtherProviderTreatmentDurationEstimate { get; set; }
        [StringLength(200)]
        public string? ReducedWorkEstimateNotes { get; set; }

        /// <summary>
        /// Unlike its neighbours it carries no StringLength, so validation places no length limit
        /// on it.
        /// </summary>
        public string? ConditionEstimateNotes { get; set; }
        [StringLength(100)]
        public string? AbsentWorkTimes { get; set; }
        [StringLength(100)]
        public string? AbsentWorkLastApprox { get; set; }
        [StringLength(5000)]
        public string? IsEssentialJobUnableToPerformNotes { get; set; }
    }
}
