using System;

namespace CYRODOR.OHMS.Domain.Entities
{
    /// <summary>
    /// A health-care provider as the back-end registers it; HCPLoginName is the portal user name.
    /// </summary>
    public class Provider
    {
        public int ProviderId { get; set; }
        public string HCPLoginName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string PracticeName { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string ProviderLicense { get; set; }
        public string ProviderLicenseState { get; set; }
    }

    /// <summary>
    /// A licence file uploaded by a provider; the back-end sets its id and date.
    /// </summary>
    public class ProviderAttachment
    {
        public int AttachmentId { get; set; }
        public int ProviderId { get; set; }
        public string FileName { get; set; }
        public string ContentType { get; set; }
        public byte[] FileContent { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
