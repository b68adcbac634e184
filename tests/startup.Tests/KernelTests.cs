/*
 * Tests Kernel.Launch by standing in a shell script for each module's program and reading back the
 * arguments it received, plus a check that the five modules map to distinct program names.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace startup.Tests
{
	public class KernelTests
	{
		/// <summary>
		/// Puts a script in the launcher's folder as the module's program, launches the module and
		/// gives the arguments the script received, one a line.
		/// </summary>
		static string[] LaunchAndReadArguments(Kernel.FDModule eModule, string arg, bool bForceDemo)
		{
			var program = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Kernel.GetModuleName(eModule) + ".exe");
			var received = program + ".args";
			// Removes a file left by an earlier run so the poll below only sees this launch's
			// result.
			File.Delete(received);
			// The script writes to a temporary file and renames it, so the .args file appears only
			// once it is complete.
			File.WriteAllText(program, "#!/bin/sh\nprintf '%s\\n' \"$@\" > \"$0.tmp\" && mv \"$0.tmp\" \"$0.args\"\n");
			Process.Start("chmod", "+x \"" + program + "\"").WaitForExit();

			Kernel.Launch(Kernel.GetModuleName(eModule), arg, bForceDemo);

			// Waits up to 100 × 100 ms = 10 seconds for the launched script.
			for (int i = 0; i < 100 && !File.Exists(received); i++)
				Thread.Sleep(100);
			return File.ReadAllLines(received);
		}

		[Fact]
		public void Launch_StartsTheModuleProgramWithAQuotedPathAsOneArgument()
		{
			// The quotes are taken off, and the spaces stay inside one argument.
			Assert.Equal(new[] { @"C:\My Projects\deck 1.str" }, LaunchAndReadArguments(Kernel.FDModule.Plate, "\"C:\\My Projects\\deck 1.str\"", false));
		}

		[Fact]
		public void Launch_PutsTheDemoSwitchBeforeTheArgument()
		{
			Assert.Equal(new[] { "/demo", "beam.str" }, LaunchAndReadArguments(Kernel.FDModule.SJoint, "beam.str", true));
		}

		[Fact]
		public void GetModuleName_GivesEachModuleItsOwnProgram()
		{
			var names = Enum.GetValues(typeof(Kernel.FDModule)).Cast<Kernel.FDModule>().Select(Kernel.GetModuleName).ToList();
			Assert.Equal(5, names.Distinct().Count());
		}
	}
}
