using System.Diagnostics;
using System.IO;

namespace Mailer
{
    /// <summary>
    /// The DirectX diagnostic report of this machine, written by dxdiag as text into the mailer's
    /// folder.
    /// </summary>
    public class DirectXInfo
    {
        public string ReportPath { get; }

        /// <summary>
        /// The report's text, "" until GenerateDirectXInfo has run or when dxdiag failed.
        /// </summary>
        public string Info { get; private set; } = "";

        public DirectXInfo(string folder)
        {
            ReportPath = Path.Combine(folder, "DxDiag.txt");
        }

        /// <summary>
        /// Runs "dxdiag /t" and waits for it. A report that can't be made leaves Info empty, so the
        /// crash report goes without it.
        /// </summary>
        public void GenerateDirectXInfo()
        {
            try
            {
                File.Delete(ReportPath);
                Process dxdiag = Process.Start(new ProcessStartInfo("dxdiag.exe", "/t \"" + ReportPath + "\"")
                {
                    CreateNoWindow = true,
                    UseShellExecute = false
                });
                dxdiag.WaitForExit();
                dxdiag.Close();
                Info = File.ReadAllText(ReportPath);
            }
            catch
            {
                Info = "";
            }
        }
    }
}
