/*
 * Starts program modules through Kernel.Launch, either by module id with a raw argument or by
 * reopening a recent file in its recorded module.
 */
using System.Windows;

namespace startup
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        public void LaunchModule(Kernel.FDModule eModule, string arg = "", bool bForceDemo = false)
        {
            Kernel.Launch(Kernel.GetModuleName(eModule), arg, bForceDemo);
        }

        public string AddingQuotations(string str)
        {
            return "\"" + str + "\"";
        }

        public void OpenRecentFile(RecentFile recentFile, bool fForceDemo = false)
        {
            // Joins folder and file name with a backslash and wraps the result in double quotes,
            // so a path containing spaces can be passed as one argument.
            Kernel.Launch(Kernel.GetModuleName(recentFile.idModule), AddingQuotations(recentFile.FolderName + @"\" + recentFile.FileName), fForceDemo);
        }

    }
}
