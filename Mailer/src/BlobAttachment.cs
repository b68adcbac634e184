/*
 * Records where an attached file came from, the name it was given in blob storage, and any reason
 * it was not attached.
 */
using Azure.Storage.Blobs;
using System.Runtime.Remoting.Activation;

namespace Mailer
{
    public class BlobAttachment
    {
        public string OriginalPath { get; set; }
        public string BlobFileName { get; set; }
        public string NotAttachedReason { get; set; }

        public BlobAttachment(AttachedFile attachedFile, string blobFileName)
        {
            OriginalPath = attachedFile.Path;
            BlobFileName = blobFileName;
            NotAttachedReason = attachedFile.NotAttachedReason;
        }
    }
}
