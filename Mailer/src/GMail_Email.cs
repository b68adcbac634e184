/*
 * Composes and sends report mail over SMTP. The constructor fixes the sender, recipients and
 * subject, and loads encrypted server settings from a local ini file. PrepareEmailSending then
 * creates the MailMessage that SetEmailBody, AttachFile and SendEmail all work on, so it has to
 * run first. Sending tries two stored servers and, if both fail, replaces them with settings
 * decrypted from the web version data and tries again. CloseSendingMail releases the message and
 * its attachment file streams.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Net.Mail;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Mailer
{
    public class GMail_Email
    {
        /// <summary>
        /// Expected to hold exactly two entries, and SendEmail(ref webVersionIni) only tries the
        /// stored pair when the count is two.
        /// </summary>
        List<SMTP_ServerSettings> ServerSettings;
        MailAddress Mail_From;
        List<MailAddress> Mail_To;
        string sMail_Subject;
        string sMail_Body;

        public MailMessage message;

        string PassKey;

        IniHandler VersionIniHandler;

        public GMail_Email(string sEmailSubject, string sProgramVersion, string localIniPath, string body, List<string> to, string subject)
        {
            Mail_From = new MailAddress("automatic-report@sender.example", "automatic-report@sender.example");
            Mail_To = new List<MailAddress>();
            to.ForEach(it => {
                Mail_To.Add(new MailAddress(it));
            });

            sMail_Body = body;
            // Example: version "V" and subject " crash mail - " with log name "a.log" give "V
            // crash mail -  >> a.log"; an empty log name leaves out the " >> " part.
            sMail_Subject = sProgramVersion + subject;

            if (sEmailSubject.Length > 0)
            {
                sMail_Subject = sMail_Subject + " >> " + sEmailSubject;
            }

            PassKey = "PASS_KEY_PLACEHOLDER";

           VersionIniHandler = new IniHandler(localIniPath);
            InitServerSettings();
        }

        public void InitServerSettings()
        {
            ServerSettings = new List<SMTP_ServerSettings>();
            // Reads the encrypted server list from the SMTP section, key params, of the local ini
            // file and decrypts it with PassKey.
            string serverCred = VersionIniHandler.IniReadValue("SMTP", "params");
            ServerSettingsCrypter cr = new ServerSettingsCrypter(PassKey);
            ServerSettings = new List<SMTP_ServerSettings>();
            ServerSettings.AddRange(cr.Decrypt(serverCred));
            
        }

        /// <summary>
        /// Accepts new settings only when the web data is valid and decrypts to exactly two
        /// servers. On success they replace the in-memory list and are written back encrypted to
        /// the ini file. Any exception returns false, and a failure during decryption leaves the
        /// previous list in place.
        /// </summary>
        public bool RefreshSMTP_ServerSettings(ref webVersionIni versionData)
        {
            try
            {
                if (!versionData.valid)
                    return false;

                ServerSettingsCrypter tempcrypter = new ServerSettingsCrypter(PassKey);
                List<SMTP_ServerSettings> tempserver = new List<SMTP_ServerSettings>();
                tempserver.AddRange(tempcrypter.Decrypt(versionData.CryptedParams));
                if (tempserver.Count != 2)
                {
                    return false;
                }
                ServerSettings = tempserver;
                VersionIniHandler.IniWriteValue("SMTP", "params", tempcrypter.Encrypt(tempserver));
            }
            catch (Exception e)
            {
                return false;
            }

            return true;
        }

        public void SetEmailBody(string sDlgContent)
        {
            // Replaces the default body set in PrepareEmailSending and appends a trailing line
            // break.
            message.Body = sDlgContent + "\r\n";
        }

        /// <summary>
        /// Chooses recipient idx when it exists, otherwise the first recipient, otherwise the
        /// built-in crash-log address; for example, idx 3 with two recipients sends to the first
        /// one.
        /// </summary>
        public void PrepareEmailSending(int idx)
        {
            MailAddress to = new MailAddress("crashlog@inbox.example");
            if(Mail_To.Count > idx)
            {
                to = Mail_To[idx];
            }
            else if(Mail_To.Count > 0)
            {
                to = Mail_To[0];
            }

            message = new MailMessage(Mail_From, to);
            message.Subject = sMail_Subject;
            message.SubjectEncoding = System.Text.Encoding.UTF8;
            message.Body = sMail_Body;
            message.BodyEncoding = System.Text.Encoding.UTF8;

        }

        public bool AttachFile(string sPathFile)
        {
            try
            {
                // Opens the file as a generic binary attachment, which the message holds until it
                // is disposed.
                Attachment data = new Attachment(sPathFile,
                                  System.Net.Mime.MediaTypeNames.Application.Octet);
                // Add time stamp information for the file.
                System.Net.Mime.ContentDisposition disposition = data.ContentDisposition;
                disposition.CreationDate = System.IO.File.GetCreationTime(sPathFile);
                disposition.ModificationDate = System.IO.File.GetLastWriteTime(sPathFile);
                disposition.ReadDate = System.IO.File.GetLastAccessTime(sPathFile);

                // Add the file attachment to this email message.
                message.Attachments.Add(data);
            }
            catch (Exception ex)
            {
                // A failed attachment is reported to the user in a dialog and skipped, leaving the
                // message unchanged.
                MessageBox.Show(ex.Message.ToString(), "FEM-Design Mailer ERROR - Attach file", MessageBoxButtons.OK, MessageBoxIcon.Exclamation,
                        MessageBoxDefaultButton.Button1);
                return false;
            }
            return true;
        }

        public static bool SendEmail(SMTP_ServerSettings serversettings, ref MailMessage message_)
        {
            try
            {
                // Port 587 switches on TLS. Any other port sends without it. A server on 465 waits
                // for implicit TLS, which SmtpClient can't speak, so it isn't tried.
                if (serversettings.Port == 465) return false;
                bool ssl = (serversettings.Port == 587);
                SmtpClient client = new SmtpClient(serversettings.Host, serversettings.Port) { EnableSsl = ssl };
                // The sender is overwritten with the server's user name, replacing the From set in
                // PrepareEmailSending.
                message_.From = new MailAddress(serversettings.UserName, serversettings.UserName, Encoding.UTF8);
                // 600 × 60000 ms = 36,000,000 ms, which is a ten-hour timeout.
                client.Timeout = 600 * 60000;

                client.Credentials = new NetworkCredential(serversettings.UserName, serversettings.Password);
                if (ssl)
                {
                    // This setting changes the protocol for the whole process, not just for this
                    // client.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                }
                client.Send(message_);
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        public bool SendEmail(SMTP_ServerSettings serversettings)
        {
            return SendEmail(serversettings, ref message);
        }

        /// <summary>
        /// Tries server 0 and then server 1, and || stops at the first success. If neither works,
        /// or the stored list does not have two entries, it refreshes from versionData and tries
        /// both again. After a successful refresh the list has exactly two entries, so the indexing
        /// below holds.
        /// </summary>
        public bool SendEmail(ref webVersionIni versionData)
        {            
            if(ServerSettings.Count==2)
            {
                if(SendEmail(ServerSettings[0]) || SendEmail(ServerSettings[1]))
                {
                    return true;
                }
            }
            if (!RefreshSMTP_ServerSettings(ref versionData))
                return false;
            return (SendEmail(ServerSettings[0]) || SendEmail(ServerSettings[1]));
        }

        public void CloseSendingMail()
        {
            // Returns at once when PrepareEmailSending never ran.
            if (message == null) return;

            // Attachments are disposed first so that their file streams are closed.
            for (int i = 0; i < message.Attachments.Count; i++)
            {
                message.Attachments[i].Dispose();
            }
            message.Attachments.Dispose();
            message.Dispose();
        }


    } //end of class


}
