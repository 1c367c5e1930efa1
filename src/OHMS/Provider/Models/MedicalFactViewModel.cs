/*
 * Pairs the employee and family medical-fact entities for one leave with signature fields; both
 * nested objects are created up front, and Signature starts empty rather than null.
 */
using System;
using CYRODOR.OHMS.Domain.Entities;

namespace OHMS.Provider.Models
{
    public class MedicalFactViewModel
    {
        public int LeaveId { get; set; }
        public MedicalFactEmployee mfe { get; set; }  = new MedicalFactEmployee();        
        public MedicalFactFamily mff { get; set; } = new MedicalFactFamily();
        public string Signature { get; set; } = "";
        public bool Authorization { get; set; }
        public DateTime? DateSigned { get; set; }
    }
}
