/*
 * Checks that the window named by App.xaml's StartupUri was compiled into the startup assembly's
 * WPF resources as BAML at the root of those resources.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Xunit;

namespace startup.Tests
{
	public class AppTests
	{
		/// <summary>
		/// CallerFilePath fills in this source file's path at compile time, so the App.xaml path is
		/// found relative to the source tree.
		/// </summary>
		static string SourceFolder([CallerFilePath] string path = "") => Path.GetDirectoryName(path);

		[Fact]
		public void StartupUri_LeadsToTheWindowsBamlAtTheRootOfTheResources()
		{
			var app = XDocument.Load(Path.Combine(SourceFolder(), "../../startup/src/App.xaml"));
			var startupUri = (string)app.Root.Attribute("StartupUri");

			using (var stream = typeof(Kernel).Assembly.GetManifestResourceStream("startup.g.resources"))
			using (var reader = new ResourceReader(stream))
			{
				var names = reader.Cast<DictionaryEntry>().Select(entry => (string)entry.Key).ToList();
				// WPF stores compiled XAML under lower-case names ending in .baml, so
				// "MainWindow.xaml" must appear as "mainwindow.baml".
				Assert.Contains(Path.ChangeExtension(startupUri, ".baml").ToLowerInvariant(), names);
			}
		}
	}
}
