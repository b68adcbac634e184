using InstallerUI;
using InstallerUI.ViewModel;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Xunit;

namespace InstallerUIViewModel.Tests
{
	public class InstallerUIWindowViewModelTests
	{
		// Plays the bootstrapper application that Burn starts. The view model's constructor builds the commands and
		// calls neither the engine nor the interaction service, which no test here can give: it names WPF's Window.
		class Host : BootstrapperApplication
		{
			protected override void Run()
			{
			}
		}

		[Fact]
		public void Cancel_IsOfferedWhileTheEngineApplies_AndNotBefore()
		{
			var viewModel = new InstallerUIWindowViewModel(new Host(), null);

			viewModel.Status = InstallationStatus.DetectedAbsent;
			Assert.False(viewModel.CancelEnabled);
			viewModel.Status = InstallationStatus.Applying;
			Assert.True(viewModel.CancelEnabled);
		}
	}
}
