using System.Linq;
using System.Management;

namespace Nortaro.Client.DeviceInfos
{
    /// <summary>
    /// Identifies the machine through WMI. Where WMI can't answer, a ManagementException is
    /// thrown; on systems without WMI, System.Management throws PlatformNotSupportedException.
    /// </summary>
    public static class WindowsDeviceInfos
    {
        /// <summary>
        /// The UUID of the computer system product (SMBIOS), the same for every user of the machine.
        /// </summary>
        public static string ComputerSystemProductId
        {
            get
            {
                using (var searcher = new ManagementObjectSearcher("SELECT UUID FROM Win32_ComputerSystemProduct"))
                using (var products = searcher.Get())
                {
                    var uuid = products.Cast<ManagementBaseObject>().Select(p => p["UUID"] as string).FirstOrDefault(u => !string.IsNullOrEmpty(u));
                    return uuid ?? throw new ManagementException("The computer system product has no UUID.");
                }
            }
        }
    }
}
