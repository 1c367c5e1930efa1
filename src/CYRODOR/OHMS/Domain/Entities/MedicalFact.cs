/*
 * Medical certification data for one leave request, in two shapes. The employee's own condition is
 * the base shape. A family member's form reuses every employee fact and adds the care the patient
 * needs. MedicalFactController maps its posted form models onto these shapes before sending them
 * to the back-end, and maps them back when it loads a form. Each bool answers one checkbox and
 * each nullable date one optional date field. Dates that may cover several spans, or that may be
 * approximate, are kept as free-text strings.
 */
using System;

namespace CYRODOR.OHMS.Domain.Entities
{
    /// <summary>
    /// The employee's own medical certification as the back-end keeps it, one per leave request;
    /// its facts carry the names of the form's, so that MedicalFactProfile maps them.
    /// </summary>
    public class MedicalFactEmployee
    {
        /// <summary>
        /// MedicalFactController sets this from the route id before posting, so it always names the
        /// request the form was opened for.
        /// </summary>
        public int LeaveId { get; set; }
        public string PatientName { get; set; }
        public string ProviderName { get; set; }
        public string EmployerName { get; set; }
        /// <summary>
        /// Nullable, so a form posted without a return date carries null rather than a default
        /// date.
        /// </summary>
        public DateTime? CertReturnDate { get; set; }
        public string ConditionCommencedDate { get; set; }
        /// <summary>
        /// Set when the provider submits rather than only saves; MedicalFactController's
        /// confirmation message depends on it.
        /// </summary>
        public bool IsSubmit { get; set; }
        public bool AbsetWorkDay { get; set; }
        public bool AbsetWorkWeek { get; set; }
        public bool AbsetWorkMonth { get; set; }
        public bool AbsetWorkHours { get; set; }
        public bool AbsetWorkDays { get; set; }
        public bool IsInpatientCare { get; set; }
        /// <summary>
        /// The HasBeen/IsExpected pair below records whether inpatient care has already happened or
        /// is still to come.
        /// </summary>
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
        public bool IsNoneOfTheAbove { get; set; }
        public DateTime? ConditionStartedDate { get; set; }
        /// <summary>
        /// Free text, because a stay may cover several separate periods that one date pair cannot
        /// hold.
        /// </summary>
        public string InpatientCareDates { get; set; }
        public DateTime? IncapacityPlusTreatmentFromDate { get; set; }
        public DateTime? IncapacityPlusTreatmentToDate { get; set; }
        public string IncapacityPlusTreatmentPatientDates { get; set; }
        public DateTime? PregnancyDeliveryDate { get; set; }
        public DateTime? ReducedWorkEstimateFromDate { get; set; }
        public DateTime? ReducedWorkEstimateToDate { get; set; }
        public bool IsPlannedTreatmentHad { get; set; }
        public bool IsPlannedTreatmentWillHave { get; set; }
        public bool IsOtherProviderWas { get; set; }
        public bool IsOtherProviderWillBe { get; set; }
        public bool IsIncapacitatedWas { get; set; }
        public bool IsIncapacitatedWillBe { get; set; }
        /// <summary>
        /// The Was/Is/WillBe flags let past, present and future absence be ticked separately.
        /// </summary>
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
        public string OtherMedicalFacts { get; set; }
        public string PlannedTreatmentDates { get; set; }
        public string OtherProviderTreatmentNature { get; set; }
        public string OtherProviderTreatmentDurationEstimate { get; set; }
        public string ReducedWorkEstimateNotes { get; set; }
        public string ConditionEstimateNotes { get; set; }
        public string AbsentWorkTimes { get; set; }
        public string AbsentWorkLastApprox { get; set; }
        public string IsEssentialJobUnableToPerformNotes { get; set; }
    }

    /// <summary>
    /// A family member's certification: the employee facts plus the care that the patient needs.
    /// </summary>
    public class MedicalFactFamily : MedicalFactEmployee
    {
        public string TypeOfPatientCare { get; set; }
        /// <summary>
        /// Nullable, so each relation can be true, false or left unset, unlike the plain bools it
        /// inherits.
        /// </summary>
        public bool? spouse { get; set; }
        public bool? parent { get; set; }
        public bool? child { get; set; }
        public bool? physicaldisability { get; set; }
    }
}
