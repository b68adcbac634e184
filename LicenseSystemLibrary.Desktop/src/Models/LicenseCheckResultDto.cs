/*
 * Result of NortaroService.CheckLicense: per-feature and per-limitation outcomes plus an
 * HTTP-style status code such as 200, 403, 404, 409 or 500, and a message.
 */
using System.Collections.Generic;

namespace LicenseSystemLibrary.Desktop.Models
{
    public class LicenseCheckResultDto
    {
        public ICollection<FeatureResult> Features { get; set; }
        public ICollection<LimitationResult> Limitations { get; set; }    
        public int StatusCode { get; set; }
        public string Message { get; set; }   
    }
}
