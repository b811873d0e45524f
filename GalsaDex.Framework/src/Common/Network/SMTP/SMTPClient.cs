using System;
using System.Net.Mail;

namespace GalsaDex.Framework.Common.Network.SMTP
{
    /// <summary>
    /// SMTP mail utilities.
    /// </summary>
    public abstract class SMTPClient
    {
        /// <summary>
        /// True when the text is one bare e-mail address, e.g. "ann@example.com", as System.Net.Mail
        /// reads it; "Ann &lt;ann@example.com&gt;" or "ann" are not.
        /// </summary>
        public static bool IsValidEmail(string email)
        {
            try
            {
                return new MailAddress(email).Address == email;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
    }
}
