/*
 * Base class for report mails. The constructor gathers paths from the program arguments, loads the
 * web version data, builds the GMail_Email with the log file name as the subject suffix, and
 * records the current region. Subclasses fill in InitAttachments and add their own sending.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;

namespace Mailer
{
    class Mail
    {
        /// <summary>
        /// 1048576 × 25 = 26,214,400 bytes.
        /// </summary>
        public const long lAttachedFileSizeLimit = 1048576 * 25; //25MB

        public const string nameNorwegianRegion = "Norwegian";

        public ProgramArgument MailerArguments;

        public webVersionIni versionIniData;

        public GMail_Email MailerEmail;

        public string countryCode;

        public string sfile = "";
        public string sEmailSubjectDLGContent = "";
        public string sPathTimeSave = "";
        public string sPathTimeSaveZipped = "";
        public string sPathTimeSaveFEM = "";
        public string sPathTimeSaveFEMZipped = "";
        public string sPathFDCrashMailerRootFolder = ""; //mailer process root folder
        public bool bIfAllowEnclosedFiles = true;

        public ProgramSettings FDCrashDefaultSettings = new ProgramSettings();

        public string sBody = "";
        public string to = "";
        public string country = "";
        public string telephone = "";

        public Mail(ProgramArgument MailerArguments, string body, List<string> to, string subject)
        {
            this.MailerArguments = MailerArguments;

            string sPathLogFile = MailerArguments.GetPathLogFile();
            sPathFDCrashMailerRootFolder = MailerArguments.GetPathFDCrashMailerFolder();

            // Holds the data that is later passed by reference to SendEmail when the stored SMTP
            // servers fail.
            versionIniData = new webVersionIni(MailerArguments.GetIniPath());

            sBody = body;
            MailerEmail = new GMail_Email(Path.GetFileName(sPathLogFile), MailerArguments.GetProgramVersion, MailerArguments.GetIniPath(), sBody, to, subject);


            (sPathTimeSave, sPathTimeSaveFEM) = MailerArguments.GetPathTimeSave();

            // DisplayName is the localized country name, and Name is the region code.
            country = RegionInfo.CurrentRegion.DisplayName;
            countryCode = RegionInfo.CurrentRegion.Name;
        }

        /// <summary>
        /// Empty here, and called from the CrashMail constructor.
        /// </summary>
        public virtual void InitAttachments()
        {

        }

        public virtual void Send()
        {

        }
    }

    
}
