/*
 * Entry point of the crash mailer: it parses the arguments, gathers candidate attachments and, for
 * crash runs, shows the report dialog. When the user starts sending, the handler first uploads a
 * copy of the settings through BlobSender with a 5 GB limit. Only if that upload fails does it
 * prepare the original settings for the 25 MB mail limit and send them by e-mail.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Mailer;

namespace Mailer
{
    class Program
    {
        /// <summary>
        /// The list is built in this order: repository hash file, dump, log, time-save file,
        /// cross-referenced files, second time-save file. The dump and the last three kinds need
        /// zipping, and only the last three kinds need the user's permission.
        /// </summary>
        public static List<AttachedFile> GetAttachments(ProgramArgument MailerArguments)
        {
            var attachedFiles = new List<AttachedFile>();
            string sRepoFilePath;
            try
            {

                
                sRepoFilePath = System.IO.Directory.GetParent(Application.ExecutablePath).ToString();
                // Looks one folder above the executable's folder; for example, an exe in "X\bin"
                // checks "X\repo_hash_id.txt". Any error simply skips this file.
                sRepoFilePath = System.IO.Path.Combine(System.IO.Directory.GetParent(sRepoFilePath).ToString(), "repo_hash_id.txt");
                if (File.Exists(sRepoFilePath))
                {
                    attachedFiles.Add(new AttachedFile(sRepoFilePath, false, false));
                }
            }
            catch
            {
            }
            
            string sPathDump = MailerArguments.GetDumpFile();
            // An empty dump path means no dump was passed.
            if (!sPathDump.Equals(""))
            { 
                attachedFiles.Add(new AttachedFile(sPathDump, false, true));
            }

            string sPathLogFile;
            string sPathTimeSave;
            string sPathTimeSaveFEM;
            sPathLogFile = MailerArguments.GetPathLogFile();
            if (MailerArguments.IfExistLogFile())
            {
                attachedFiles.Add(new AttachedFile(sPathLogFile, false, false));
            }
            (sPathTimeSave, sPathTimeSaveFEM) = MailerArguments.GetPathTimeSave();

            // Paths made only of whitespace are treated as absent.
            if (sPathTimeSave.Trim() != "")
            {
                attachedFiles.Add(new AttachedFile(sPathTimeSave, true, true));
            }

            MailerArguments.GetXrefs().ForEach(fpath =>
            {
                attachedFiles.Add(new AttachedFile(fpath, true, true));
            });

            if (sPathTimeSaveFEM.Trim() != "")
            {
                attachedFiles.Add(new AttachedFile(sPathTimeSaveFEM, true, true));
            }

            return attachedFiles;
        }

        [STAThread]
        static void Main(string[] args)
        {
            ProgramArgument MailerArguments = new ProgramArgument(args);
            if (!MailerArguments.IsValid)
                return;

            DirectXInfo dxInfo = new DirectXInfo(MailerArguments.GetPathFDCrashMailerFolder());
            dxInfo.GenerateDirectXInfo();

            var attachments = GetAttachments(MailerArguments);

            var handler = new SendStartHandler(async (programSettings, updateProgress, close) => 
            {
                var tmpProgramSettings = programSettings.Clone();
                // 5 × 1024³ = 5,368,709,120 bytes. The limit is applied to a clone, so the
                // original settings stay untouched for the e-mail fallback.
                tmpProgramSettings.PrepareAttachments(MailerArguments, 5L * 1024 * 1024 * 1024); //5GB
                var blobSender = new BlobSender(MailerArguments, dxInfo, updateProgress);
                var success = await blobSender.Send(tmpProgramSettings);
                if (success)
                {
                    close();
                    return;
                }

                // The mail's 25 MB limit for the e-mail fallback, applied to the original settings
                // rather than the copy used for the upload.
                programSettings.PrepareAttachments(MailerArguments, Mail.lAttachedFileSizeLimit); //25MB
                var crashMail = new CrashMail(MailerArguments, dxInfo);
                await crashMail.Send(programSettings);
                close();
            });

            // The handler only runs when the dialog raises OnSendStart, so nothing is sent for
            // non-crash runs.
            if (MailerArguments.isCrashMail())
            {
                var errodlg = new FormErrorReportDlg(MailerArguments, dxInfo, attachments);
                errodlg.OnSendStart += handler;
                errodlg.ShowDialog();
            }
        }
    }
}
