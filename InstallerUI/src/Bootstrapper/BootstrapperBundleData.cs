using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace InstallerUI.Bootstrapper
{
    /// <summary>
    /// The bundle's description that Burn writes as BootstrapperApplicationData.xml beside the
    /// bootstrapper application's assembly. The file is read on the first use of Data, so a missing
    /// or broken file throws there, every time, and not in the constructor.
    /// </summary>
    public class BootstrapperBundleData
    {
        public const string FileName = "BootstrapperApplicationData.xml";

        static readonly XNamespace ns = "http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData";

        readonly Lazy<BundleData> data = new Lazy<BundleData>(() =>
        {
            string path = Path.Combine(Path.GetDirectoryName(typeof(BootstrapperBundleData).Assembly.Location), FileName);
            return new BundleData
            {
                Packages = XDocument.Load(path).Root.Elements(ns + "WixPackageProperties")
                    .Select(p => new PackageData { Id = (string)p.Attribute("Package"), DisplayName = (string)p.Attribute("DisplayName") })
                    .ToList()
            };
        });

        public BundleData Data
        {
            get { return data.Value; }
        }
    }

    public class BundleData
    {
        /// <summary>
        /// The bundle's packages in the order the file lists them.
        /// </summary>
        public IList<PackageData> Packages { get; set; }
    }

    public class PackageData
    {
        public string Id { get; set; }

        public string DisplayName { get; set; }
    }
}
