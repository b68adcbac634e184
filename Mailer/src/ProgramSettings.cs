using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Win32;

namespace Mailer
{
    /// <summary>
    /// Started by the dialog's Send once consent is given: sends the settings, reports progress
    /// 0-100 and closes the dialog when done.
    /// </summary>
    public delegate Task SendStartHandler(ProgramSettings programSettings, Action<int> updateProgress, Action close);

    /// <summary>
    /// What the user entered in the crash dialog and the files that may go with the report.
    /// </summary>
    public class ProgramSettings
    {
        public string ErrorInfo { get; set; } = "";
        public string UserName { get; set; } = "";
        public string UserEmail { get; set; } = "";
        public string UserTelephone { get; set; } = "";
        public string Description { get; set; } = "";
        public bool CanSendAttachments { get; set; }
        public List<AttachedFile> Attachments { get; set; } = new List<AttachedFile>();

        public ProgramSettings Clone()
        {
            var clone = (ProgramSettings)MemberwiseClone();
            clone.Attachments = Attachments.Select(attachment => attachment.Clone()).ToList();
            return clone;
        }

        /// <summary>
        /// Reads the user's name, telephone and e-mail from the product's key under the current user,
        /// named after the installed major version (from the ini), as the key that holds
        /// update_disabled. False when the version or the key is missing.
        /// </summary>
        public bool ReadDefaultSettingsFromRegistry(ProgramArgument args)
        {
            webVersionIni versionData = new webVersionIni(args.GetIniPath());
            if (!versionData.valid)
                return false;
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\PRIBEDEX\\FEM-Design " + versionData.currentVersion.Major.ToString()))
            {
                if (key == null)
                    return false;
                UserName = (key.GetValue("UserName") ?? "").ToString();
                UserTelephone = (key.GetValue("UserTelephone") ?? "").ToString();
                UserEmail = (key.GetValue("UserEmail") ?? "").ToString();
            }
            return true;
        }

        /// <summary>
        /// Decides for each attachment whether it can go, leaving the reason in NotAttachedReason:
        /// files that need permission go only when it was given, missing files don't go, files that
        /// need zipping are zipped by 7zr into the mailer's folder and go as their archive, and
        /// nothing larger than maxBytes goes.
        /// </summary>
        public void PrepareAttachments(ProgramArgument args, long maxBytes)
        {
            for (int i = 0; i < Attachments.Count; i++)
            {
                AttachedFile attachment = Attachments[i];
                attachment.NotAttachedReason = null;
                if (attachment.NeedPermission && !CanSendAttachments)
                {
                    attachment.NotAttachedReason = "no permission to send it";
                    continue;
                }
                if (!File.Exists(attachment.Path))
                {
                    attachment.NotAttachedReason = "file not found";
                    continue;
                }
                if (attachment.NeedZipping)
                {
                    GZIPFile zipFile = new GZIPFile(attachment.Path, args.GetPathFDCrashMailerFolder(), i.ToString());
                    string zippedPath = "";
                    if (!zipFile.Compress(ref zippedPath) || !File.Exists(zippedPath))
                    {
                        attachment.NotAttachedReason = "zipping failed";
                        continue;
                    }
                    attachment.ZipFile = zipFile;
                    attachment.Path = zippedPath;
                    attachment.NeedZipping = false;
                }
                long size = new FileInfo(attachment.Path).Length;
                if (size > maxBytes)
                {
                    attachment.NotAttachedReason = "too large (" + size + " bytes, limit " + maxBytes + ")";
                }
            }
        }

        /// <summary>
        /// The report's text: the error, the user's details and description, the attachments and
        /// the DirectX report. forMail adds why a file was left out of the mail.
        /// </summary>
        public string ToCrashMailText(DirectXInfo dxInfo, bool forMail)
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine("Error: " + ErrorInfo);
            text.AppendLine("Name: " + UserName);
            text.AppendLine("E-mail: " + UserEmail);
            text.AppendLine("Telephone: " + UserTelephone);
            text.AppendLine("Description:");
            text.AppendLine(Description);
            text.AppendLine();
            text.AppendLine("Attachments:");
            foreach (AttachedFile attachment in Attachments)
            {
                if (forMail && attachment.NotAttachedReason != null)
                    text.AppendLine(attachment.Path + " (not attached: " + attachment.NotAttachedReason + ")");
                else
                    text.AppendLine(attachment.Path);
            }
            text.AppendLine();
            text.AppendLine("DirectX information:");
            text.Append(dxInfo.Info);
            return text.ToString();
        }
    }
}
