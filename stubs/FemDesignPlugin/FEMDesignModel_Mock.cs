// Stand-in for the mock model of the FEM-Design API (FEMDesign_MockAPI), outside code that no
// registry serves: only the constructor that ConsoleApp1 calls.
namespace FEMDesign_MockAPI
{
	public class FEMDesignModel_Mock
	{
		public FEMDesignModel_Mock(string arg0, string arg1, string arg2, string arg3, string arg4, string arg5, string arg7, long arg8)
		{
		}
	}
}
