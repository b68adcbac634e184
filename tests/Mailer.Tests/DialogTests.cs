/*
 * Drives the mailer's crash-report dialog on a UI thread, using a test run folder with arguments,
 * a log and an INI file. It checks that the entry point shows nothing without arguments, and that
 * a run that is not a crash writes the DirectX diagnostics but opens no form. The dialog must show
 * the error and the user's registry details, and show an update link only for a newer version.
 * Viewing details must write a preview with the report, attachments and log, and sending must
 * first ask for consent and stop when it is refused.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Mailer.Tests
{
    public class DialogTests
    {
        static void RunMain(params string[] args)
        {
            typeof(ProgramArgument).Assembly.EntryPoint.Invoke(null, new object[] { args });
        }

        /// <summary>
        /// Searches child controls at every depth and takes the first match; a name that is not
        /// found throws IndexOutOfRangeException on the empty array.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        static FormErrorReportDlg OpenDialog(TestRun run, List<AttachedFile> attachments)
        {
            // A crash run with a fixed culture and error text, which the tests read back from the
            // dialog.
            var args = run.Arguments("/crash:1", "/culture:en-US", "/error:NullReferenceException in Model.Save");
            var dxInfo = new DirectXInfo(run.Folder);
            // Generated up front so the dialog has the diagnostics text, which the preview test
            // looks for.
            dxInfo.GenerateDirectXInfo();
            var dialog = new FormErrorReportDlg(args, dxInfo, attachments);
            // Show is not modal, so the test keeps control and can inspect and click the dialog's
            // controls.
            dialog.Show();
            return dialog;
        }

        [Fact]
        public void Main_ShowsNothingWithoutItsArgumentsNorForARunThatIsNoCrash()
        {
            var run = new TestRun();
            // Without arguments nothing is written to the run folder.
            RunMain();
            Assert.False(File.Exists(Path.Combine(run.Folder, "DxDiag.txt")));

            // A run that is not a crash still produces the diagnostics file but leaves no form
            // open.
            RunMain(run.Args("/crash:0"));
            Assert.Contains("System Information", File.ReadAllText(Path.Combine(run.Folder, "DxDiag.txt")));
            Assert.Empty(Application.OpenForms);
        }

        [Fact]
        public void CrashDialog_ShowsTheErrorTheRegistryDefaultsAndTheUpdateLinkOnlyForANewerVersion()
        {
            var run = new TestRun("[Version]\nCurrent=97.0.1\nNew=97.2\nURLDownload=http://127.0.0.1/download\n");
            // The dialog is expected to take the user's defaults from this current-user key, which
            // the finally block deletes again.
            using (var key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\PRIBEDEX\\FEM-Design 97"))
            {
                key.SetValue("UserName", "Jane Doe");
                key.SetValue("UserTelephone", "+46 123");
                key.SetValue("UserEmail", "jane@example.com");
            }
            try
            {
                UiThread.Run(() =>
                {
                    using (var dialog = OpenDialog(run, new List<AttachedFile>()))
                    {
                        Assert.Equal("NullReferenceException in Model.Save", Find<TextBox>(dialog, "Mailer_textBox_ErrorInfo").Text);
                        Assert.Equal("Jane Doe", Find<TextBox>(dialog, "Mailer_textBox_USERNAME").Text);
                        Assert.Equal("+46 123", Find<TextBox>(dialog, "Mailer_textBox_TELEPHONE").Text);
                        Assert.Equal("jane@example.com", Find<TextBox>(dialog, "Mailer_textBox_EMAILADDRESS").Text);
                        var updateLink = Find<LinkLabel>(dialog, "updateLink");
                        Assert.True(updateLink.Visible);
                        // Current version 97.0.1 against new version 97.2: the newer version makes
                        // the link visible with its number in the text.
                        Assert.Contains("97.2", updateLink.Text);

                        // An INI with no version data hides the link again, so SetUpdateLink can
                        // also turn the link off.
                        var sameVersion = new webVersionIni(new TestRun().Ini);
                        dialog.SetUpdateLink(ref sameVersion);
                        Assert.False(updateLink.Visible);
                    }
                });
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKey("SOFTWARE\\PRIBEDEX\\FEM-Design 97");
            }
        }

        [Fact]
        public void ViewDetails_WritesThePreviewWithTheReportAndTheLog()
        {
            // The preview is expected under this folder in the temp path, so the test creates it
            // in case it is absent.
            Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "PRIBEDEX"));
            var run = new TestRun();
            // A 10-byte dump file as the only attachment, whose path the preview should list.
            var dump = run.MakeFile("crash.dmp", 10);
            UiThread.Run(() =>
            {
                using (var dialog = OpenDialog(run, new List<AttachedFile> { new AttachedFile(dump, false, true) }))
                {
                    Find<TextBox>(dialog, "Mailer_textBox_REPORTDETAIL").Text = "saving the model";
                    Find<Button>(dialog, "Mailer_Button_VIEWDETAILS").PerformClick();

                    // The preview path is a private field, so it is read by reflection.
                    var preview = (string)typeof(FormErrorReportDlg).GetField("previewLogPath", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                    var text = File.ReadAllText(preview);
                    Assert.Contains("Error: NullReferenceException in Model.Save", text);
                    Assert.Contains("saving the model", text);
                    Assert.Contains(dump, text);
                    Assert.Contains("System Information", text);
                    // The original log's content follows its label on the next line.
                    Assert.Contains("Original_LogFile::" + Environment.NewLine + "log of the crashed run", text);
                }
            });
        }

        [Fact]
        public void Send_AsksForConsentAndDoesNothingWhenItIsRefused()
        {
            var run = new TestRun();
            UiThread.Run(() =>
            {
                using (var dialog = OpenDialog(run, new List<AttachedFile>()))
                {
                    bool sendStarted = false;
                    // Records whether sending began, which must not happen once consent is
                    // refused.
                    dialog.OnSendStart += (settings, progress, close) => { sendStarted = true; return Task.FromResult(0); };
                    bool consentAsked = false;
                    // PerformClick below blocks while the consent dialog runs modally, so a
                    // WinForms timer on this thread finds that dialog among the open forms and
                    // clicks No.
                    var timer = new Timer { Interval = 100 };
                    timer.Tick += (sender, e) =>
                    {
                        foreach (Form form in Application.OpenForms)
                        {
                            if (form is Mailer.resource.GDPRDlg)
                            {
                                // Stopped first, so that later ticks cannot click again.
                                timer.Stop();
                                consentAsked = true;
                                Find<Button>(form, "Mailer_Button_NO").PerformClick();
                                return;
                            }
                        }
                    };
                    timer.Start();

                    Find<Button>(dialog, "Mailer_Button_SENDMAIL").PerformClick();

                    Assert.True(consentAsked);
                    Assert.False(sendStarted);
                    // After the refusal, the send button is still visible.
                    Assert.True(Find<Button>(dialog, "Mailer_Button_SENDMAIL").Visible);
                }
            });
        }
    }
}
