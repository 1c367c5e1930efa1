/*
 * Carries a request ID; ShowRequestId is true only for a non-null, non-empty RequestId.
 */
namespace OHMS.Provider.Models
{
    public class ErrorViewModel
    {
        public string? RequestId { get; set; }

        public bool ShowRequestId => !string.IsNullOrEmpty(RequestId);
    }
}
