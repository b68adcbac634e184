/*
 * Result of a feature check: whether the features exist, plus a status code and message.
 */
namespace LicenseSystemLibrary.Desktop.Models
{
    public class FeatureCheckResultDto
    {
        public bool FeaturesExist { get; set; }
        public int StatusCode { get; set; }
        public string Message { get; set; }
    }
}
