/*
 * Sends mail with an HTML, UTF-8 body through an SMTP host taken from configuration, in two forms.
 * SendEmailAsync reads the "SMTPServer" key and lets any failure reach the awaiting caller as an
 * exception. SendEmail reads "EmailServer", checks both keys first, and turns every failure into a
 * logged false return. Both send from "FromEmailAddress" without credentials.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using OHMS.Provider.Interface;
using System;
using System.Net.Mail;
using System.Text;
using System.Threading.Tasks;

namespace OHMS.Provider.Models
{
    public class SendMail : IEmailService
    {
        public SendMail(IConfiguration configuration, ILogger<SendMail> log)
        {
            Config = configuration;
            Log = log;
        }
        public IConfiguration Config { get; }
        public ILogger<SendMail> Log { get; }

        /// <summary>
        /// There are no config checks here, so a missing "FromEmailAddress" makes the MailMessage
        /// constructor throw before anything is sent.
        /// </summary>
        public async Task SendEmailAsync(string email, string subject, string message)
        {
            using SmtpClient smtp = new SmtpClient
            {
                Host = Config["SMTPServer"],
                DeliveryMethod = SmtpDeliveryMethod.Network,
                UseDefaultCredentials = false,
            };
            var fromAddress = Config["FromEmailAddress"];

            MailMessage mailMessage = new MailMessage(fromAddress, email)
            {
                Subject = subject,
                Body = message,
                BodyEncoding = Encoding.UTF8,
                IsBodyHtml = true,
            };
            await smtp.SendMailAsync(mailMessage);
        }

        public bool SendEmail(string email, string subject, string message)
        {
            var SMTPServer = Config["EmailServer"];
            // This is checked early because a client with no host cannot send; the method reports
            // false instead of throwing.
            if (SMTPServer == null)
            {
                Log.LogError("Email Server not configured in config file");
                return false;
            }
            var fromAddress = Config["FromEmailAddress"];
            if (fromAddress == null)

            {
                Log.LogError("From Address not configured in config file");
                return false;
            }
            MailMessage mailMessage = new MailMessage(fromAddress, email)
            {
                Subject = subject,
                Body = message,
                BodyEncoding = Encoding.UTF8,
                IsBodyHtml = true,
            };


            //Open Communication with SMTP server
            using (SmtpClient client = new SmtpClient())
            {
                client.Host = SMTPServer;
                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                // With default credentials off and none set, the client connects anonymously.
                client.UseDefaultCredentials = false;

                try
                {
                    client.Send(mailMessage);
                    return true;
                }
                catch (SmtpFailedRecipientException ex)
                {
                    // C# requires the recipient-specific catch to come before the general one.
                    // Both log the inner exception text and return false.
                    Log.LogError(ex, ex?.InnerException?.ToString());
                    return false;
                }
                catch (Exception ex)
                {
                    Log.LogError(ex, ex?.InnerException?.ToString());
                    return false;
                }
            }
        }
    }
}
