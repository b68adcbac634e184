/*
 * Builds the e-mail fallback for a crash report: a fixed body line, one fixed recipient and a
 * subject fragment go to the Mail base, and Send fills in the message and dispatches it.
 */
using System.Net.Mail;
using System.Threading.Tasks;

namespace Mailer
{
    class CrashMail : Mail
    {
        DirectXInfo dxInfo;

        public CrashMail(ProgramArgument MailerArguments, DirectXInfo dxInfo) 
            : base(MailerArguments, "FEM-Design has crashed, see the enclosed log file!\r\n", new System.Collections.Generic.List<string>() { "crashlog@inbox.example" }, " crash mail - ")
        {
            this.dxInfo = dxInfo;
            InitAttachments();
        }

        /// <summary>
        /// Attaches only entries whose NotAttachedReason is null and replaces the body with the
        /// settings' crash text. It then sends through the stored SMTP servers, or through
        /// refreshed ones if those fail, and finally disposes the message and its attachment
        /// streams.
        /// </summary>
        public async Task Send(ProgramSettings programSettings)
        {
            if (sfile != null)
            {
                if(!MailerArguments.IfExistLogFile())
                    MailerArguments.GetPathTimeSave();

                // Index 0 picks the first recipient, and the message must exist before files or
                // the body are added.
                MailerEmail.PrepareEmailSending(0);
                foreach(var attachment in programSettings.Attachments)
                {
                    if(attachment.NotAttachedReason == null)
                    {
                        MailerEmail.AttachFile(attachment.Path);
                    }
                }
                MailerEmail.SetEmailBody(programSettings.ToCrashMailText(dxInfo, true));
                MailerEmail.SendEmail(ref versionIniData);
                MailerEmail.CloseSendingMail();
            }
        }
    }
}
