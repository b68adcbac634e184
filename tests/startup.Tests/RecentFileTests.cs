/*
 * Tests RecentFile.ReadAll against a recentfiles.txt next to the test binaries, whose lines hold
 * module, folder and file name separated by tabs.
 */
using System;
using System.IO;
using Xunit;

namespace startup.Tests
{
	public class RecentFileTests
	{
		static readonly string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "recentfiles.txt");

		[Fact]
		public void ReadAll_ReadsEachLineWithAKnownModule()
		{
			// "Bridge" is not a module name and the empty line has no fields; the test expects
			// both to be skipped.
			File.WriteAllLines(path, new[] { "Plate\tC:\\My Projects\tdeck 1.str", "Bridge\tC:\\x\ty.str", "", "SJoint\tD:\\joints\tj.str" });
			try
			{
				var recentFiles = RecentFile.ReadAll();

				Assert.Equal(2, recentFiles.Count);
				Assert.Equal(Kernel.FDModule.Plate, recentFiles[0].idModule);
				Assert.Equal(@"C:\My Projects", recentFiles[0].FolderName);
				Assert.Equal("deck 1.str", recentFiles[0].FileName);
				Assert.Equal(Kernel.FDModule.SJoint, recentFiles[1].idModule);
			}
			finally
			{
				// Deleted even on failure so the no-file test and later runs start without it.
				File.Delete(path);
			}
		}

		[Fact]
		public void ReadAll_WithoutTheFile_GivesNoEntries()
		{
			File.Delete(path);
			Assert.Empty(RecentFile.ReadAll());
		}
	}
}
