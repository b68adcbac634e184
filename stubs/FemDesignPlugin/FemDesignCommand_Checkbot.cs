// Stand-in for the partner plug-in's command (IdeaFemDesignPlugin), a host-side program that is
// not rebuilt here: it takes the model and does nothing with it, so that ConsoleApp1 runs.
using System.Threading.Tasks;
using FEMDesign_MockAPI;

namespace IdeaFemDesignPlugin
{
	public class FemDesignCommand_Checkbot
	{
		public Task Execute(FEMDesignModel_Mock model)
		{
			return Task.CompletedTask;
		}
	}
}
