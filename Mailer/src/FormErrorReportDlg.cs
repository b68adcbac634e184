/*
 * Shows a localized crash-report form that collects the user's contact details and description,
 * and hands them to a sender supplied by the caller. The constructor sets the thread culture
 * before building the controls, so that resource lookups come out localized. It then fills the
 * form from the update ini, the error description and saved registry defaults. Sending first
 * requires consent in a separate dialog. It then swaps the buttons for a progress bar and passes a
 * settings snapshot, a progress callback and Close to OnSendStart. The preview button writes the
 * same report text to a temp file, opens it in Notepad, and deletes it when the form is disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Globalization;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Threading;

namespace Mailer
{
	public class FormErrorReportDlg : System.Windows.Forms.Form
	{

        /// <summary>
        /// Invoked once per accepted send with the form's settings snapshot, UpdateProgress and
        /// Close. If nothing is attached, the send click only changes the UI.
        /// </summary>
        public SendStartHandler OnSendStart;
		private DirectXInfo dxInfo;
        /// <summary>
        /// Set only by SetUpdateLink. When true, clicking the update link does nothing.
        /// </summary>
        private bool updateDisabled;
        /// <summary>
        /// Default target, replaced by the ini download URL when a newer version is announced.
        /// </summary>
        private string updateWebPage = "www.vendor.example";
        private ProgramArgument programArguments;
        private List<AttachedFile> attachments = new List<AttachedFile>();
        /// <summary>
        /// Null until the first preview. After that the same path is reused, so repeated previews
        /// overwrite a single file.
        /// </summary>
        private string previewLogPath;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button Mailer_Button_VIEWDETAILS;
        private System.Windows.Forms.Button Mailer_Button_SENDMAIL;
        private System.Windows.Forms.Label Mailer_Text1;
        private System.Windows.Forms.Label Mailer_Text2;
        private System.Windows.Forms.Label Mailer_Text3;
        private System.Windows.Forms.Label Mailer_Text4;
        private System.Windows.Forms.Label Mailer_Text5;
        private System.Windows.Forms.Label Mailer_Text6;
        private System.Windows.Forms.TextBox Mailer_textBox_USERNAME;
        private System.Windows.Forms.TextBox Mailer_textBox_EMAILADDRESS;
        private System.Windows.Forms.TextBox Mailer_textBox_TELEPHONE;
        private System.Windows.Forms.CheckBox Mailer_checkBox_CHECKALLOWSENDTIMESAVEFILE;
        private System.Windows.Forms.Label Mailer_Text7;
        private System.Windows.Forms.Label Mailer_Text8;
        private System.Windows.Forms.TextBox Mailer_textBox_REPORTDETAIL;
        private System.Windows.Forms.Label Mailer_Text9;
        private System.Windows.Forms.TextBox Mailer_textBox_ErrorInfo;
        private System.Windows.Forms.LinkLabel updateLink;
        private System.Windows.Forms.LinkLabel linkToPrivacyPolicy;
        private System.Windows.Forms.ProgressBar progressBar;

        public FormErrorReportDlg(ProgramArgument programArguments, DirectXInfo dxInfo, List<AttachedFile> attachments)
        {
            this.dxInfo = dxInfo;
            this.programArguments = programArguments;
            this.attachments = attachments;

            // Culture has to be set before InitializeComponent, because ApplyResources reads
            // CurrentUICulture to pick the localized texts and layout.
            CultureInfo culture = new CultureInfo(programArguments.GetCulture);
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();

            // Read ini
            webVersionIni versionData = new webVersionIni(programArguments.GetIniPath());
            // Must follow InitializeComponent, since it hides or rewrites updateLink, which is
            // created there.
            SetUpdateLink(ref versionData);

            this.Mailer_textBox_ErrorInfo.Text = programArguments.GetErrorDescription;

            ProgramSettings programSetting = new ProgramSettings();
            // Saved values overwrite the fields only when the registry read reports success;
            // otherwise the designer defaults remain.
            if (programSetting.ReadDefaultSettingsFromRegistry(programArguments))
            {
                Mailer_textBox_USERNAME.Text = programSetting.UserName;
                Mailer_textBox_TELEPHONE.Text = programSetting.UserTelephone;
                Mailer_textBox_EMAILADDRESS.Text = programSetting.UserEmail;
            }
            Mailer_checkBox_CHECKALLOWSENDTIMESAVEFILE.Checked = true;
        }

		void Mailer_Button_Send_OnClick(object sender, EventArgs e)
		{
            //Show the GPDR dialogue
            Mailer.resource.GDPRDlg gdprDlg = new Mailer.resource.GDPRDlg(Thread.CurrentThread.CurrentCulture.Name);
            gdprDlg.StartPosition = FormStartPosition.CenterParent;
            // The dialog is disposed right after ShowDialog returns; only its result is kept.
            DialogResult consent = gdprDlg.ShowDialog(this);
            gdprDlg.Dispose();
            // Closing or declining consent leaves the form editable, with nothing sent.
            if(consent != DialogResult.Yes)
            {
                //If the user don't click "Accept" - continue editing.
                return;
            }


            // Hiding both buttons prevents a second send or a preview while the first send is
            // running.
            Mailer_Button_VIEWDETAILS.Visible = false;
            Mailer_Button_SENDMAIL.Visible = false;
            progressBar.Visible = true;
            Application.EnableVisualStyles();
            progressBar.Style = ProgressBarStyle.Marquee;

            ProgramSettings programSetting = GetProgramSettings();
            if (OnSendStart != null)
            {
                // Close is passed so the sender can end the dialog once it finishes.
                OnSendStart(programSetting, this.UpdateProgress, this.Close);
            }
		}

		void Mailer_Button_VIEWDETAILS_OnClick(object sender, EventArgs e)
		{
			ProgramSettings programSetting = GetProgramSettings();
            if (previewLogPath == null)
            {
                // The GUID keeps previews from different dialogs from colliding within the shared
                // temp subfolder.
                previewLogPath = Path.GetTempPath() + @"PRIBEDEX\" + Guid.NewGuid().ToString() + "_PreviewLog.txt";
            }

			try
			{
				if (File.Exists(previewLogPath))
				{
					File.Delete(previewLogPath);
				}

                StreamWriter sw = File.CreateText(previewLogPath);

				// False is passed here; its meaning lies in ProgramSettings.
				sw.Write(programSetting.ToCrashMailText(this.dxInfo, false));

                string logFileContent = "";
                try
                {
                    // An unreadable or missing log is ignored and leaves the content empty, so no
                    // log section is written.
                    logFileContent = File.ReadAllText(this.programArguments.GetPathLogFile());
                }
                catch { }

                if (logFileContent != "")
                {
                    sw.WriteLine("\r\n\r\nOriginal_LogFile::");
                    sw.Write(logFileContent);
                }

				sw.Close();
			}
			catch (IOException)
			{
				// Any IOException, including a missing temp subfolder, ends the preview without
				// opening the viewer.
				return;
			}

			ProcessStartInfo psi = new ProcessStartInfo("notepad.exe", previewLogPath);
			psi.CreateNoWindow = true;
			psi.UseShellExecute = false;
			// Close releases the process handle only; Notepad keeps running.
			Process.Start(psi).Close();
		}

        /// <summary>
        /// Returns true only when the per-major-version key holds update_disabled equal to "1". A
        /// missing key or value throws inside the try, which yields false.
        /// </summary>
        private bool FDupdateDisabled(int FDMajorverNo)
        {
            try
            {
                using (RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\PRIBEDEX\\FEM-Design " + FDMajorverNo.ToString()))
                {
                    string result = regKey.GetValue("update_disabled").ToString();

                    if (result == "1")//if update is disabled
                        return true;
                    else
                        return false;
                }
            }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Leaves the link visible only for a valid ini announcing a newer version. For example,
        /// current 21.0 and new 22.1 show a four-line notice and check registry major 21.
        /// </summary>
        public void SetUpdateLink(ref webVersionIni versionData)
        {
            if(!versionData.valid)
            {
                updateLink.Hide();
                return;
            }

            if (versionData.currentVersion >= versionData.newVersion)
            {
                updateLink.Hide();
                return;
            }

            updateDisabled = FDupdateDisabled(versionData.currentVersion.Major);

            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormErrorReportDlg));
            string updateNotification1 = resources.GetString("updateNotification1");
            string updateNotificationCurrentVer = resources.GetString("updateNotificationCurrentVer");
            string updateNotificationNewVer = resources.GetString("updateNotificationNewVer");
            string updateNotificationClickHere = "";
            // The last line either invites a click or states that updating is disabled; the click
            // handler follows the same flag.
            if (updateDisabled)
            {
                updateNotificationClickHere = resources.GetString("updateNotificationDisabled");
            }
            else
            {
                updateNotificationClickHere = resources.GetString("updateNotificationClickHere");
            }

            this.updateLink.Text = updateNotification1 + "\r\n" +
                updateNotificationCurrentVer + " " + versionData.currentVersion.ToString() + "\r\n" +
                updateNotificationNewVer + " " + versionData.newVersion.ToString() + "\r\n" +
                updateNotificationClickHere;
            this.updateWebPage = versionData.URLDownload;
        }

		void updateLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
            if(!updateDisabled)
                Process.Start(this.updateWebPage);
		}

		private ProgramSettings GetProgramSettings()
		{
			ProgramSettings programSetting = new ProgramSettings();

			// Builds a fresh snapshot of the form each time. The attachments list is passed by
			// reference, not copied.
			programSetting.ErrorInfo = Mailer_textBox_ErrorInfo.Text;
			programSetting.UserName = Mailer_textBox_USERNAME.Text;
			programSetting.UserEmail = Mailer_textBox_EMAILADDRESS.Text;
            programSetting.UserTelephone = Mailer_textBox_TELEPHONE.Text;
			programSetting.CanSendAttachments = Mailer_checkBox_CHECKALLOWSENDTIMESAVEFILE.Checked;
            programSetting.Description = Mailer_textBox_REPORTDETAIL.Text;
            programSetting.Attachments = attachments;

            return programSetting;
		}

		void pictureBox1_Click(object sender, EventArgs e)
		{
			Process.Start("http://www.vendor.example/products/fem-design");
		}

        void linkToPrivacyPolicy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://www.vendor.example/privacy");
        }
        public void UpdateProgress(int progress)
        {
            // Writes only on change, to avoid redundant repaints.
            if(progressBar.Value != progress)
                progressBar.Value = progress;
        }
        public void SendCompleted()
        {
            // DialogResult is set before Close so that ShowDialog callers see OK.
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void DeletePreviewLog()
        {
            // Errors are swallowed, so a locked or vanished preview file cannot break disposal.
            try
            {
                if (previewLogPath != null && File.Exists(previewLogPath))
                {
                    File.Delete(previewLogPath);
                }
            }
            catch
            {
            }
        }


        protected override void Dispose(bool disposing)
        {
            // Runs whether or not disposing is true, so the temp file is removed on either path.
            DeletePreviewLog();
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls take text, position and size from the culture-specific resources through
        /// ApplyResources. Event handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormErrorReportDlg));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.Mailer_Button_VIEWDETAILS = new System.Windows.Forms.Button();
            this.Mailer_Button_SENDMAIL = new System.Windows.Forms.Button();
            this.Mailer_Text1 = new System.Windows.Forms.Label();
            this.Mailer_Text2 = new System.Windows.Forms.Label();
            this.Mailer_Text3 = new System.Windows.Forms.Label();
            this.Mailer_Text4 = new System.Windows.Forms.Label();
            this.Mailer_Text5 = new System.Windows.Forms.Label();
            this.Mailer_Text6 = new System.Windows.Forms.Label();
            this.Mailer_textBox_USERNAME = new System.Windows.Forms.TextBox();
            this.Mailer_textBox_EMAILADDRESS = new System.Windows.Forms.TextBox();
            this.Mailer_textBox_TELEPHONE = new System.Windows.Forms.TextBox();
            this.Mailer_checkBox_CHECKALLOWSENDTIMESAVEFILE = new System.Windows.Forms.CheckBox();
            this.Mailer_Text7 = new System.Windows.Forms.Label();
            this.Mailer_Text8 = new System.Windows.Forms.Label();
            this.Mailer_textBox_REPORTDETAIL = new System.Windows.Forms.TextBox();
            this.Mailer_Text9 = new System.Windows.Forms.Label();
            this.Mailer_textBox_ErrorInfo = new System.Windows.Forms.TextBox();
            this.updateLink = new System.Windows.Forms.LinkLabel();
            this.linkToPrivacyPolicy = new System.Windows.Forms.LinkLabel();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // Mailer_Button_VIEWDETAILS
            // 
            resources.ApplyResources(this.Mailer_Button_VIEWDETAILS, "Mailer_Button_VIEWDETAILS");
            this.Mailer_Button_VIEWDETAILS.Name = "Mailer_Button_VIEWDETAILS";
            this.Mailer_Button_VIEWDETAILS.UseVisualStyleBackColor = true;
            this.Mailer_Button_VIEWDETAILS.Click += new System.EventHandler(this.Mailer_Button_VIEWDETAILS_OnClick);
            // 
            // Mailer_Button_SENDMAIL
            // 
            resources.ApplyResources(this.Mailer_Button_SENDMAIL, "Mailer_Button_SENDMAIL");
            this.Mailer_Button_SENDMAIL.Name = "Mailer_Button_SENDMAIL";
            this.Mailer_Button_SENDMAIL.UseVisualStyleBackColor = true;
            this.Mailer_Button_SENDMAIL.Click += new System.EventHandler(this.Mailer_Button_Send_OnClick);
            // 
            // Mailer_Text1
            // 
            resources.ApplyResources(this.Mailer_Text1, "Mailer_Text1");
            this.Mailer_Text1.Name = "Mailer_Text1";
            // 
            // Mailer_Text2
            // 
            resources.ApplyResources(this.Mailer_Text2, "Mailer_Text2");
            this.Mailer_Text2.Name = "Mailer_Text2";
            // 
            // Mailer_Text3
            // 
            resources.ApplyResources(this.Mailer_Text3, "Mailer_Text3");
            this.Mailer_Text3.Name = "Mailer_Text3";
            // 
            // Mailer_Text4
            // 
            resources.ApplyResources(this.Mailer_Text4, "Mailer_Text4");
            this.Mailer_Text4.Name = "Mailer_Text4";
            // 
            // Mailer_Text5
            // 
            resources.ApplyResources(this.Mailer_Text5, "Mailer_Text5");
            this.Mailer_Text5.Name = "Mailer_Text5";
            // 
            // Mailer_Text6
            // 
            resources.ApplyResources(this.Mailer_Text6, "Mailer_Text6");
            this.Mailer_Text6.Name = "Mailer_Text6";
            // 
            // Mailer_textBox_USERNAME
            // 
            resources.ApplyResources(this.Mailer_textBox_USERNAME, "Mailer_textBox_USERNAME");
            this.Mailer_textBox_USERNAME.Name = "Mailer_textBox_USERNAME";
            // 
            // Mailer_textBox_EMAILADDRESS
            // 
            resources.ApplyResources(this.Mailer_textBox_EMAILADDRESS, "Mailer_textBox_EMAILADDRESS");
            this.Mailer_textBox_EMAILADDRESS.Name = "Mailer_textBox_EMAILADDRESS";
            // 
            // Mailer_textBox_TELEPHONE
            // 
            resources.ApplyResources(this.Mailer_textBox_TELEPHONE, "Mailer_textBox_TELEPHONE");
            this.Mailer_textBox_TELEPHONE.Name = "Mailer_textBox_TELEPHONE";
            // 
            // Mailer_checkBox_CHECKALLOWSENDTIMESAVEFILE
            // 
            resources.ApplyResources(this.Mailer_checkBox_CHECKALLOWSENDTIMESAVEFILE, "Mailer_checkBox_CHECKALLOWSENDTIMESAVEFILE");
            this.Mailer_checkBox_CHECKALLOWSENDTIMESAVEFILE.Checked = true;
            this.Mailer_checkBox_CHECKALLOWSENDTIMESAVEFILE.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Mailer_checkBox_CHECKALLOWSENDTIMESAVEFILE.Name = "Mailer_checkBox_CHECKALLOWSENDTIMESAVEFILE";
            this.Mailer_checkBox_CHECKALLOWSENDTIMESAVEFILE.UseVisualStyleBackColor = true;
            // 
            // Mailer_Text7
            // 
            resources.ApplyResources(this.Mailer_Text7, "Mailer_Text7");
            this.Mailer_Text7.Name = "Mailer_Text7";
            // 
            // Mailer_Text8
            // 
            resources.ApplyResources(this.Mailer_Text8, "Mailer_Text8");
            this.Mailer_Text8.Name = "Mailer_Text8";
            // 
            // Mailer_textBox_REPORTDETAIL
            // 
            this.Mailer_textBox_REPORTDETAIL.AcceptsReturn = true;
            resources.ApplyResources(this.Mailer_textBox_REPORTDETAIL, "Mailer_textBox_REPORTDETAIL");
            this.Mailer_textBox_REPORTDETAIL.Name = "Mailer_textBox_REPORTDETAIL";
            // 
            // Mailer_Text9
            // 
            resources.ApplyResources(this.Mailer_Text9, "Mailer_Text9");
            this.Mailer_Text9.Name = "Mailer_Text9";
            // 
            // Mailer_textBox_ErrorInfo
            // 
            resources.ApplyResources(this.Mailer_textBox_ErrorInfo, "Mailer_textBox_ErrorInfo");
            this.Mailer_textBox_ErrorInfo.Name = "Mailer_textBox_ErrorInfo";
            // 
            // updateLink
            // 
            resources.ApplyResources(this.updateLink, "updateLink");
            this.updateLink.LinkColor = System.Drawing.Color.Red;
            this.updateLink.Name = "updateLink";
            this.updateLink.TabStop = true;
            this.updateLink.VisitedLinkColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.updateLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.updateLink_LinkClicked);
            // 
            // linkToPrivacyPolicy
            // 
            resources.ApplyResources(this.linkToPrivacyPolicy, "linkToPrivacyPolicy");
            this.linkToPrivacyPolicy.Name = "linkToPrivacyPolicy";
            this.linkToPrivacyPolicy.TabStop = true;
            this.linkToPrivacyPolicy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkToPrivacyPolicy_LinkClicked);
            // 
            // progressBar
            // 
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            // 
            // FormErrorReportDlg
            // 
            this.AcceptButton = this.Mailer_Button_SENDMAIL;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.linkToPrivacyPolicy);
            this.Controls.Add(this.updateLink);
            this.Controls.Add(this.Mailer_textBox_ErrorInfo);
            this.Controls.Add(this.Mailer_Text9);
            this.Controls.Add(this.Mailer_textBox_REPORTDETAIL);
            this.Controls.Add(this.Mailer_Text8);
            this.Controls.Add(this.Mailer_Text7);
            this.Controls.Add(this.Mailer_checkBox_CHECKALLOWSENDTIMESAVEFILE);
            this.Controls.Add(this.Mailer_textBox_TELEPHONE);
            this.Controls.Add(this.Mailer_textBox_EMAILADDRESS);
            this.Controls.Add(this.Mailer_textBox_USERNAME);
            this.Controls.Add(this.Mailer_Text6);
            this.Controls.Add(this.Mailer_Text5);
            this.Controls.Add(this.Mailer_Text4);
            this.Controls.Add(this.Mailer_Text3);
            this.Controls.Add(this.Mailer_Text2);
            this.Controls.Add(this.Mailer_Text1);
            this.Controls.Add(this.Mailer_Button_SENDMAIL);
            this.Controls.Add(this.Mailer_Button_VIEWDETAILS);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "FormErrorReportDlg";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
