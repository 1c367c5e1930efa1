/*
 * Sends e-mail in two ways: asynchronously, or synchronously with a bool result.
 */
using System.Threading.Tasks;

namespace OHMS.Provider.Interface
{
    public interface IEmailService
    {
        Task SendEmailAsync(string email, string subject, string message);

        bool SendEmail(string email, string subject, string message);
    }
}
