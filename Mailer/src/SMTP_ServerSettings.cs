/*
 * Plain holder for one SMTP server's host, port, user name and password, as decrypted from
 * settings and used by the mail sender.
 */
using System.Security.Cryptography;
namespace Mailer
{
    public class SMTP_ServerSettings
    {
        private string host;
        private int port;
        private string userName;
        private string password;
        public SMTP_ServerSettings() { }

        public string Host
        {
            set
            {
                host = value;
            }
            get
            {
                return host;
            }
        }
        /// <summary>
        /// In the sender, only 587 enables TLS and 465 is refused, while other values send
        /// unencrypted.
        /// </summary>
        public int Port
        {
            set
            {
                port = value;
            }
            get
            {
                return port;
            }
        }
        public string UserName
        {
            set
            {
                userName = value;
            }
            get
            {
                return userName;
            }
        }
        public string Password
        {
            set
            {
                password = value;
            }
            get
            {
                return password;
            }
        }
        /// <summary>
        /// Compares all four fields with ordinal string equality, and a null argument throws
        /// NullReferenceException.
        /// </summary>
        public static bool IsEqual(SMTP_ServerSettings s1, SMTP_ServerSettings s2)
        {
            return s1.Host == s2.Host && s1.Port == s2.Port && s1.UserName == s2.UserName && s1.Password == s2.Password;
        }
    }
}
