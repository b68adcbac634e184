/*
 * Runs the mailer end to end and checks its output. The end-to-end tests start the program's entry
 * point with command-line arguments on the shared UI thread, press its consent and send buttons
 * from a polling timer, then look for the result in the local blob container or in the SMTP
 * server's mail folder. Other tests call attachment preparation, the server-list refresh, a single
 * SMTP send and the settings crypter directly. Each run is marked with a fresh GUID token, so a
 * test finds its own report among those left by earlier runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Azure.Storage.Blobs;
using Xunit;

namespace Mailer.Tests
{
    /// <summary>
    /// Needs azurite on 127.0.0.1:10000 and python3-aiosmtpd on 127.0.0.1:2525, keeping its mail in
    /// %TEMP%/Mailer.Tests.maildir (README, .ci/run); nothing listens on 2526 and 2527, and 465 is
    /// free to bind (as root).
    /// </summary>
    public class SendTests
    {
        /// <summary>
        /// One crypter is shared by every test. The comparison of SMTP params against Servers(2526,
        /// 2527) as plain strings only holds if encrypting the same list twice gives the same text.
        /// </summary>
        static readonly ServerSettingsCrypter crypter = new ServerSettingsCrypter("PASS_KEY_PLACEHOLDER");

        /// <summary>
        /// Builds an encrypted server list in the given order. Only the port differs between
        /// entries. For example, Servers(2526, 2525) puts a port with no listener first, so a
        /// sender must move on to the second server to deliver.
        /// </summary>
        static string Servers(params int[] ports)
        {
            return crypter.Encrypt(ports.Select(port => new SMTP_ServerSettings { Host = "127.0.0.1", Port = port, UserName = "crash@mailer.test", Password = "pw" }).ToList());
        }

        static Button Find(Form form, string name)
        {
            // Searches child controls recursively and takes the first match; it throws if no
            // control has that name.
            return (Button)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Runs the program and answers its dialogs: Send, then Accept. Returns once it has ended.
        /// </summary>
        static void RunMainAndSend(string[] args)
        {
            // The whole run, forms included, happens on the one UI thread so the timer and the
            // dialogs share its message loop.
            UiThread.Run(() =>
            {
                bool sendClicked = false;
                // A WinForms timer ticks on the thread that pumps messages, so it fires while the
                // program's dialogs are showing and can reach their controls.
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (sender, e) =>
                {
                    // Takes a copy of the open forms because a click can close a form while the
                    // loop is still going through them.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (form is Mailer.resource.GDPRDlg)
                            Find(form, "Mailer_Button_YES").PerformClick();
                        else if (form is FormErrorReportDlg && !sendClicked)
                        {
                            // The send dialog can stay open over several ticks; the flag makes
                            // sure send is pressed only once.
                            sendClicked = true;
                            // Queues the click so it runs after this tick handler returns rather
                            // than inside it.
                            form.BeginInvoke((Action)(() => Find(form, "Mailer_Button_SENDMAIL").PerformClick()));
                        }
                    }
                };
                timer.Start();
                // Calls the entry point with args as its single string[] parameter; this returns
                // only when the program ends, after which the timer is freed.
                typeof(ProgramArgument).Assembly.EntryPoint.Invoke(null, new object[] { args });
                timer.Dispose();
            });
        }

        /// <summary>
        /// Messages delivered to the maildir land in its "new" folder.
        /// </summary>
        static string ReceivedMail(string token)
        {
            string mailDir = Path.Combine(Path.GetTempPath(), "Mailer.Tests.maildir", "new");
            // Single throws when no mail or more than one mail holds the token, so each token must
            // be unique.
            return Directory.GetFiles(mailDir).Select(File.ReadAllText).Single(mail => mail.Contains(token));
        }

        [Fact]
        public void Send_UploadsTheReportAndItsFilesToBlobStorageAndCloses()
        {
            string token = Guid.NewGuid().ToString("N");
            // The [Blob] section points the mailer at the local development storage, which takes
            // the upload path.
            var run = new TestRun("[Blob]\nConnectionString=UseDevelopmentStorage=true\nContainer=mailertests\n");
            string save = run.MakeFile("model.str", 3000);

            RunMainAndSend(run.Args("/crash:1", "/save:" + save, "/error:" + token));

            var container = new BlobContainerClient("UseDevelopmentStorage=true", "mailertests");
            // Finds this run's report by its content, because other runs' reports share the
            // container.
            var report = container.GetBlobs().Select(blob => blob.Name).Where(name => name.EndsWith("/CrashReport.txt"))
                .Single(name => container.GetBlobClient(name).DownloadContent().Value.Content.ToString().Contains("Error: " + token));
            // The run's folder is the name up to and including the first '/'.
            string folder = report.Substring(0, report.IndexOf('/') + 1);
            var names = container.GetBlobs().Select(blob => blob.Name).Where(name => name.StartsWith(folder)).ToList();
            // Blob listings come back in lexicographic order, so "0_fd.log" and "1_1_model.str.7z"
            // sort before "CrashReport.txt": digits come before capital letters.
            Assert.Equal(new[] { folder + "0_fd.log", folder + "1_1_model.str.7z", report }, names);
        }

        [Fact]
        public void Send_FallsBackToAMailWithTheAllowedFilesWhenTheUploadFails()
        {
            string token = Guid.NewGuid().ToString("N");
            // With no [Blob] section the upload cannot happen. Port 2526 refuses the connection,
            // so the mail has to go through 2525.
            var run = new TestRun("[SMTP]\nparams=" + Servers(2526, 2525) + "\n");
            string dump = run.MakeFile("crash.dmp", 3000);

            // This second /version comes after the one Args adds; the subject shows the token, so
            // the later value is the one used.
            RunMainAndSend(run.Args("/crash:1", "/version:FEM-Design 97 " + token, "/error:NullReferenceException", "/dump:" + dump));

            string mail = ReceivedMail(token);
            Assert.Contains("Subject: FEM-Design 97 " + token + " crash mail -  >> fd.log", mail);
            Assert.Contains("filename=fd.log", mail);
            Assert.Contains("filename=0_crash.dmp.7z", mail);
            // Captures the base64 text after the blank line that ends the text/plain part's
            // headers; its line breaks are removed before decoding.
            string body = Regex.Match(mail, @"text/plain.*?\n\r?\n(?<text>[A-Za-z0-9+/=\r\n]+)", RegexOptions.Singleline | RegexOptions.IgnoreCase).Groups["text"].Value;
            string text = Encoding.UTF8.GetString(Convert.FromBase64String(body.Replace("\r", "").Replace("\n", "")));
            Assert.Contains("Error: NullReferenceException", text);
            Assert.Contains(Path.Combine(run.Folder, "0_crash.dmp.7z"), text);
            Assert.DoesNotContain("not attached", text);
        }

        [Fact]
        public void PrepareAttachments_LeavesOutFilesWithoutPermissionMissingOrTooLargeAndZipsTheRest()
        {
            var run = new TestRun();
            string model = run.MakeFile("model.str", 3000);
            var settings = new ProgramSettings
            {
                CanSendAttachments = false,
                Attachments = new List<AttachedFile>
                {
                    new AttachedFile(model, true, true),
                    new AttachedFile(Path.Combine(run.Folder, "missing.dmp"), false, true),
                    new AttachedFile(run.MakeFile("big.log", 100), false, false),
                    new AttachedFile(run.MakeFile("small.log", 50), false, false),
                }
            };

            // Limit 50: "big.log" (100 bytes) is too large, while "small.log" (exactly 50) is
            // still attached, so a file at the limit passes.
            settings.PrepareAttachments(run.Arguments(), 50);
            Assert.Equal(new[] { "no permission to send it", "file not found", "too large (100 bytes, limit 50)", null },
                settings.Attachments.Select(attachment => attachment.NotAttachedReason));

            // Preparing the clone leaves the first settings' path and reason as they were, so the
            // clone does not share those attachment objects.
            var allowed = settings.Clone();
            allowed.CanSendAttachments = true;
            allowed.PrepareAttachments(run.Arguments(), 5000);
            Assert.Null(allowed.Attachments[0].NotAttachedReason);
            Assert.Equal(Path.Combine(run.Folder, "0_model.str.7z"), allowed.Attachments[0].Path);
            Assert.True(File.Exists(allowed.Attachments[0].Path));
            Assert.Equal(model, settings.Attachments[0].Path);
            Assert.Equal("no permission to send it", settings.Attachments[0].NotAttachedReason);
        }

        [Fact]
        public void SendEmail_RefreshesTheServersFromTheVersionDataOnlyWhenItHoldsTwo()
        {
            // The version data holds one server and the SMTP section holds two; neither 2526 nor
            // 2527 has a listener.
            var run = new TestRun("[Version]\nCurrent=97.0.1\nNew=97.0.1\nCryptedParams=" + Servers(2526) + "\n[SMTP]\nparams=" + Servers(2526, 2527) + "\n");
            var ini = new IniHandler(run.Ini);
            var email = new GMail_Email("fd.log", "FEM-Design 97", run.Ini, "body", new List<string> { "crashlog@inbox.example" }, " crash mail - ");
            // Must run before SendEmail.
            email.PrepareEmailSending(0);
            var versionData = new webVersionIni(run.Ini);
            Assert.False(email.SendEmail(ref versionData));
            // One server in the version data is not enough, so the stored list is kept.
            Assert.Equal(Servers(2526, 2527), ini.IniReadValue("SMTP", "params"));

            ini.IniWriteValue("Version", "CryptedParams", Servers(2527, 2525));
            // Re-created because webVersionIni reads the ini when it is built.
            versionData = new webVersionIni(run.Ini);
            Assert.True(email.SendEmail(ref versionData));
            email.CloseSendingMail();
            // Two servers in the version data replace the stored list, in their order.
            Assert.Equal(new[] { 2527, 2525 }, crypter.Decrypt(ini.IniReadValue("SMTP", "params")).Select(server => server.Port));
        }

        [Fact]
        public void SendEmail_GivesUpAtOnceOnAServerWaitingForImplicitTls()
        {
            // Accepts connections but never speaks, like a server waiting for a TLS handshake.
            var silent = new TcpListener(IPAddress.Loopback, 465);
            silent.Start();
            try
            {
                var message = new MailMessage("crash@mailer.test", "crashlog@inbox.example");
                var server = new SMTP_ServerSettings { Host = "127.0.0.1", Port = 465, UserName = "crash@mailer.test", Password = "pw" };
                // Runs on a pool thread so Wait can bound the send to 10 seconds.
                var sending = Task.Run(() => GMail_Email.SendEmail(server, ref message));
                Assert.True(sending.Wait(10000));
                Assert.False(sending.Result);
            }
            finally
            {
                // Frees the port even when an assertion fails.
                silent.Stop();
            }
        }

        [Fact]
        public void ServerSettingsCrypter_KeepsNonAsciiCredentialsAndDecryptsCorruptDataToNothing()
        {
            var server = new SMTP_ServerSettings { Host = "127.0.0.1", Port = 2525, UserName = "jörg@mailer.test", Password = "pässwörd" };
            var back = crypter.Decrypt(crypter.Encrypt(new List<SMTP_ServerSettings> { server })).Single();
            Assert.Equal(new[] { "jörg@mailer.test", "pässwörd" }, new[] { back.UserName, back.Password });
            // Input that is not base64 decrypts to an empty string instead of throwing.
            Assert.Equal("", ServerSettingsCrypter.AES_Decrypt("not-base64", "PASS_KEY_PLACEHOLDER"));
        }
    }
}
