/*
 * Runs the console program's entry point in-process and checks two things: nine arguments lead to
 * the plug-in call, seen in the console output, with no result file left behind; and a ninth
 * argument that is not a number fails with FormatException.
 */
using System;
using System.IO;
using Xunit;

namespace ConsoleApp1.Tests
{
	public class ProgramTests
	{
		static void RunMain(params string[] args)
		{
			try
			{
				typeof(IdeaFemDesignPlugin.FemDesignCommand_Checkbot).Assembly.EntryPoint.Invoke(null, new object[] { args });
			}
			catch (System.Reflection.TargetInvocationException e)
			{
				// Invoke wraps whatever Main throws in TargetInvocationException, so rethrowing
				// the inner exception lets Assert.Throws see its real type.
				throw e.InnerException;
			}
		}

		[Fact]
		public void Main_RunsThePluginAndRemovesTheResultFile()
		{
			var result = Path.Combine(Path.GetTempPath(), "ConsoleApp1.Tests.result.txt");
			var output = new StringWriter();
			var previous = Console.Out;
			Console.SetOut(output);
			try
			{
				RunMain("a", "b", "c", "d", "e", "f", result, "g", "42");
			}
			finally
			{
				Console.SetOut(previous);
			}

			Assert.Contains("After plugin Execute", output.ToString());
			Assert.False(File.Exists(result));
		}

		[Fact]
		public void Main_ThrowsWhenTheNinthArgumentIsNotANumber()
		{
			var result = Path.Combine(Path.GetTempPath(), "ConsoleApp1.Tests.bad.txt");
			Assert.Throws<FormatException>(() => RunMain("a", "b", "c", "d", "e", "f", result, "g", "x"));
		}
	}
}
