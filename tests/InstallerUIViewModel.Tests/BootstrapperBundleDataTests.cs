/*
 * Checks that the bundle data reads the bootstrapper application data file beside its own
 * assembly, listing the package ids in file order with their display names. It also checks that,
 * without the file, every read of Data throws FileNotFoundException while construction still
 * succeeds.
 */
using System.IO;
using System.Linq;
using InstallerUI.Bootstrapper;
using Xunit;

namespace InstallerUIViewModel.Tests
{
	public class BootstrapperBundleDataTests
	{
		// Burn writes the file beside the bootstrapper application's assembly, here the test's output folder.
		static readonly string DataFile = Path.Combine(Path.GetDirectoryName(typeof(BootstrapperBundleData).Assembly.Location), BootstrapperBundleData.FileName);

		[Fact]
		public void Data_ListsThePackagesOfTheFileBesideTheAssembly()
		{
			// The file holds one bundle properties entry and two package entries, and only the two
			// WixPackageProperties entries are expected to become packages, in document order.
			File.WriteAllText(DataFile,
				"<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
				"<BootstrapperApplicationData xmlns=\"http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData\">" +
				"<WixBundleProperties DisplayName=\"Suite\" LogPathVariable=\"WixBundleLog\" Compressed=\"yes\" />" +
				"<WixPackageProperties Package=\"VCRedist\" Vital=\"yes\" DisplayName=\"Visual C++ runtime\" PackageType=\"Exe\" />" +
				"<WixPackageProperties Package=\"MainMsi\" Vital=\"yes\" DisplayName=\"Main program\" PackageType=\"Msi\" />" +
				"</BootstrapperApplicationData>");
			try
			{
				var packages = new BootstrapperBundleData().Data.Packages;

				Assert.Equal(new[] { "VCRedist", "MainMsi" }, packages.Select(p => p.Id));
				Assert.Equal("Main program", packages.Single(p => p.Id == "MainMsi").DisplayName);
			}
			finally
			{
				// Deleting in finally keeps the file from reaching the other test, which needs it
				// absent.
				File.Delete(DataFile);
			}
		}

		[Fact]
		public void Data_ThrowsOnEveryUseWithoutTheFile_ButTheConstructorDoesNot()
		{
			File.Delete(DataFile);

			// The view model creates it in its constructor and catches the failure where it reads Data.
			var bundleData = new BootstrapperBundleData();

			Assert.Throws<FileNotFoundException>(() => bundleData.Data);
			// The second read must throw again, so a failed load leaves no empty or null result
			// behind for later reads.
			Assert.Throws<FileNotFoundException>(() => bundleData.Data);
		}
	}
}
