namespace LicenseSystemLibrary.Desktop.Models
{
    /// <summary>
    /// Represents a user entitlements containing features and limitations.
    /// </summary>
    public class Entitlements
    {
        /// <summary>
        /// Collection of user features.
        /// </summary>
        public ICollection<string> Features { get; set; }
        /// <summary>
        /// Collection of user limitations.
        /// </summary>
        public ICollection<string> Limitations { get; set; }
    }
}
