using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Models;

namespace Mailer
{
    /// <summary>
    /// Uploads a crash report to Azure blob storage: the container named by the ini's [Blob]
    /// section (ConnectionString, Container) gets one folder per report, holding the files that
    /// may go and CrashReport.txt, the report's text with the list of files and blobs.
    /// </summary>
    public class BlobSender
    {
        public const string sectionBlob = "Blob";

        ProgramArgument MailerArguments;
        DirectXInfo dxInfo;
        IProgress<int> progress;

        /// <summary>
        /// Made on the dialog's thread, so each progress report is posted back to it.
        /// </summary>
        public BlobSender(ProgramArgument MailerArguments, DirectXInfo dxInfo, Action<int> updateProgress)
        {
            this.MailerArguments = MailerArguments;
            this.dxInfo = dxInfo;
            progress = new Progress<int>(updateProgress);
        }

        /// <summary>
        /// Uploads the files that PrepareAttachments left without a NotAttachedReason, then the
        /// report's text. Any failure gives false.
        /// </summary>
        public async Task<bool> Send(ProgramSettings programSettings)
        {
            try
            {
                IniHandler ini = new IniHandler(MailerArguments.GetIniPath());
                BlobContainerClient container = new BlobContainerClient(ini.IniReadValue(sectionBlob, "ConnectionString"), ini.IniReadValue(sectionBlob, "Container"));
                await container.CreateIfNotExistsAsync();

                string folder = DateTime.UtcNow.ToString("yyyyMMdd_HHmmss") + "_" + Guid.NewGuid().ToString("N") + "/";
                List<BlobAttachment> blobAttachments = programSettings.Attachments
                    .Select((attachment, i) => new BlobAttachment(attachment, folder + i + "_" + Path.GetFileName(attachment.Path))).ToList();
                List<BlobAttachment> toUpload = blobAttachments.Where(attachment => attachment.NotAttachedReason == null).ToList();

                long total = Math.Max(1, toUpload.Sum(attachment => new FileInfo(attachment.OriginalPath).Length));
                long done = 0;
                progress.Report(0);
                foreach (BlobAttachment attachment in toUpload)
                {
                    long before = done;
                    await container.GetBlobClient(attachment.BlobFileName).UploadAsync(attachment.OriginalPath, new BlobUploadOptions
                    {
                        ProgressHandler = new Progress<long>(bytes => progress.Report((int)(100 * (before + bytes) / total)))
                    });
                    done += new FileInfo(attachment.OriginalPath).Length;
                }

                StringBuilder text = new StringBuilder(programSettings.ToCrashMailText(dxInfo, false));
                text.AppendLine();
                text.AppendLine("Blobs:");
                foreach (BlobAttachment attachment in blobAttachments)
                {
                    if (attachment.NotAttachedReason == null)
                        text.AppendLine(attachment.BlobFileName + " <- " + attachment.OriginalPath);
                    else
                        text.AppendLine(attachment.OriginalPath + " (not uploaded: " + attachment.NotAttachedReason + ")");
                }
                await container.GetBlobClient(folder + "CrashReport.txt").UploadAsync(new BinaryData(text.ToString()), true);
                progress.Report(100);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
