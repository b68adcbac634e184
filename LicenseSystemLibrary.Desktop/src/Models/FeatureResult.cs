/*
 * Outcome for one feature, identified by id and name, with a success flag.
 */
using System;

namespace LicenseSystemLibrary.Desktop.Models
{
    public class FeatureResult
    {
        public Guid FeatureId { get; set; }
        public string FeatureName { get; set; }
        public bool Success { get; set; }
    }

}
