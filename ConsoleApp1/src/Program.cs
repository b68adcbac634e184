/*
 * Runs the Checkbot command on a mock model built from command-line arguments, with an empty
 * result file existing only during the run.
 */
using System;
using IdeaFemDesignPlugin;
using FEMDesign_MockAPI;
using System.IO;

namespace ConsoleApp1
{
	class Program
	{
		static void Main(string[] args)
		{
			FemDesignCommand_Checkbot fd = new FemDesignCommand_Checkbot();
			
			string resultFileName = args[6];
			StreamWriter fileStream = File.CreateText(resultFileName);
			fileStream.Close();
			
			// Blocks on the async call; args[6] names the result file, so it is skipped here, and
			// args[8] must parse as a long.
			fd.Execute(new FEMDesignModel_Mock(args[0],args[1],args[2],args[3],args[4],args[5],args[7],long.Parse(args[8]))).GetAwaiter().GetResult();
			
			Console.WriteLine("After plugin Execute");
			
			File.Delete(resultFileName);
		}
	}
}
