/*
 * Data for one usage heartbeat: token key, client and user ids, and the feature names used; the
 * strings and the list default to empty, not null.
 */
using System;
using System.Collections.Generic;
using Nortaro.Client;

namespace LicenseSystemLibrary.Desktop.Models
{
    public class UsageHeartbeatEntry
    {
        public Guid TokenKey { get; set; }
        public string ClientId { get; set; } = string.Empty;
        public string UserId { get; set; } = string.Empty;
        public ICollection<UsageFeatureNameDto> UsageFeatures { get; set; } = new List<UsageFeatureNameDto>();
    }
}
