/*
 * Describes one file offered for a crash report: its path, whether the user must allow it, whether
 * it should be compressed, why it was left out, and the archive made from it.
 */
namespace Mailer
{
    public class AttachedFile
    {
        public string Path { get; set; }
        public bool NeedPermission { get; set; }
        public bool NeedZipping { get; set; }
        public string NotAttachedReason { get; set; }
        public GZIPFile ZipFile { get; set; }



        public AttachedFile(string path, bool needPermission, bool needZipping)
        {
            Path = path;
            NeedPermission = needPermission;
            NeedZipping = needZipping;
        }

        /// <summary>
        /// Copies the flags and the reason, but the ZipFile reference is shared rather than copied,
        /// so the clone and the source point at the same archive object.
        /// </summary>
        public AttachedFile Clone()
        {
            return new AttachedFile(Path, NeedPermission, NeedZipping) { NotAttachedReason = NotAttachedReason, ZipFile = ZipFile };
        }
    }
}
