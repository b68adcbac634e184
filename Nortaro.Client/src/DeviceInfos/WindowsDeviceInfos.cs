using System;
using System.Linq;
using System.Management;
using System.Runtime.CompilerServices;

namespace Nortaro.Client.DeviceInfos
{
    /// <summary>
    /// Identifies the machine through WMI. Where WMI can't answer, a ManagementException is
    /// thrown, on systems without WMI too.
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
                // Off Windows, System.Management refuses every call, its exception's constructors
                // included, so the exception is made without one.
                if (!OperatingSystem.IsWindows())
                    throw (ManagementException)RuntimeHelpers.GetUninitializedObject(typeof(ManagementException));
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
