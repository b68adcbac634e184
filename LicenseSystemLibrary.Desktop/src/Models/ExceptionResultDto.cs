/*
 * Status code, message and optional offline license info that HandleException builds from an
 * exception.
 */
using Nortaro.Client;

namespace LicenseSystemLibrary.Desktop.Models
{
    public class ExceptionResultDto
    {
        public int StatusCode { get; set; }
        public LicenseInfoDto? LicenseInfo { get; set; }
        public string Message { get; set; } = "";
    }
}
