/*
 * Collects a user's contact details, a problem description and a list of files to attach, and
 * exposes them through properties for the caller to read after the dialog closes. The thread
 * culture is set before the controls are built so that localized resources load. Edits to the
 * contact fields and the preference radio buttons re-run a check that enables the send button.
 * Pressing send shows a consent dialog. Accepting it sets the result to OK, which closes the form,
 * and the closing override then gzips every listed file into the temp folder and warns if their
 * total size exceeds the limit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace Mailer.resource
{
  public class FeedbackMailDlg : Form
  {
    /// <summary>
    /// Enables the attach-model checkbox only when the given path exists at the time of the call;
    /// its checked state is left unchanged.
    /// </summary>
    public void setAttacCurrentModelCheckbox(string sFile)
    {
      Mailer_checkBox_CHECKALLOWSENDCURRENTMODEL.Enabled = File.Exists(sFile);
    }

    bool IsValidEmail(string email)
    {
      Regex regex = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$");
      return regex.Match(email).Success;
    }

    /// <summary>
    /// Email mode needs a nonempty address that passes IsValidEmail, while phone mode needs only a
    /// nonempty number. With neither radio button checked, the button stays disabled.
    /// </summary>
    public void setSendToSupportButtonEnabled()
    {
      Mailer_Button_SENDMAIL.Enabled = ((prefereEmail.Checked && !string.IsNullOrEmpty(Mailer_textBox_EMAILADDRESS.Text) && IsValidEmail(Mailer_textBox_EMAILADDRESS.Text))
                                        || (preferePhone.Checked && !string.IsNullOrEmpty(Mailer_textBox_TELEPHONE.Text)));
    }

    /// <summary>
    /// Appends an asterisk to the label of the chosen contact method and strips every asterisk from
    /// the other. Because it appends, it relies on being called once per change of choice.
    /// </summary>
    public void setEmailTelephoneText()
    {
      this.Mailer_Text5.Text = prefereEmail.Checked ? this.Mailer_Text5.Text + "*" : this.Mailer_Text5.Text.Replace("*", "");
      this.Mailer_Text6.Text = preferePhone.Checked ? this.Mailer_Text6.Text + "*" : this.Mailer_Text6.Text.Replace("*", "");
    }
    // for dialog stting
    public string Country { set { Mailer_DLG_country.Text = value; } }
    public string Description { get { return Mailer_textBox_DESCRIPTION.Text; } }

    /// <summary>
    /// Holds one GZIPFile per attachment from the last size check, cleared and rebuilt on each
    /// close that runs the check.
    /// </summary>
    List<GZIPFile> zippedFileObj = new List<GZIPFile>();
    List<string> filesToAttach = new List<string>();
    /// <summary>
    /// Rebuilds the shared list from the list box on every read, so a list obtained earlier is
    /// overwritten by the next read rather than kept as a snapshot.
    /// </summary>
    public List<string> FilesToAttach
    {
      get
      {
        filesToAttach.Clear();

        foreach (object item in attachedFiles.Items)
        {
          filesToAttach.Add(item.ToString());
        }

        return filesToAttach;
      }
    }

    public bool AttachCurrentModel { get { return Mailer_checkBox_CHECKALLOWSENDCURRENTMODEL.Checked; } }
    /// <summary>
    /// 25 * 1024 * 1024 = 26,214,400 bytes.
    /// </summary>
    public const Int64 lAttachedFileSizeLimit = 25 * 1024 * 1024;

    public bool isEmailPreferred
    {
      get
      {
        if (prefereEmail.Checked)
        {
          return true;
        }
        return false;
      }
    }
    public string Mailer_DLG_USERNAME { get { return Mailer_textBox_USERNAME.Text.ToString(); } set { Mailer_textBox_USERNAME.Text = value; } }
    public string Mailer_DLG_EMAILADDRESS { get { return Mailer_textBox_EMAILADDRESS.Text.ToString(); } set { Mailer_textBox_EMAILADDRESS.Text = value; } }
    public string Mailer_DLG_TELEPHONE { get { return Mailer_textBox_TELEPHONE.Text.ToString(); } set { Mailer_textBox_TELEPHONE.Text = value; } }
    public string Mailer_DLG_COMPANYNAME { get { return Mailer_textBox_COMPANYNAME.Text.ToString(); } set { Mailer_textBox_COMPANYNAME.Text = value; } }
    public string Mailer_DLG_DESCRIPTION { get { return Mailer_textBox_DESCRIPTION.Text.ToString(); } set { Mailer_textBox_DESCRIPTION.Text = value; } }



    private string sVersion;
    #region Konstruktor

    /// <summary>
    /// The culture must be set on the thread before InitializeComponent, because ApplyResources
    /// there loads text and layout for the current UI culture. A culture name that CultureInfo
    /// rejects makes the constructor throw.
    /// </summary>
    public FeedbackMailDlg(string FDversion, string culture)
    {
      CultureInfo newCulture = new CultureInfo(culture);
      Thread.CurrentThread.CurrentCulture = newCulture;
      Thread.CurrentThread.CurrentUICulture = newCulture;

      InitializeComponent();

      this.sVersion = FDversion;

    }
    #endregion Konstruktor

    #region Documents
    private void Mailer_Button_DOCUMENTS_Click(object sender, EventArgs e)
    {
      // Takes the second space-separated word of the version string, so "X 21" yields "21". A
      // version string without a space throws IndexOutOfRangeException.
      Process.Start("http://download.software-vendor.example/FEM-Design/inst" + this.sVersion.Split(' ')[1] + "0x/documents/feedbackmail_documents.pdf");
    }
    #endregion Documents

    #region Send

    /// <summary>
    /// Only a Yes from the consent dialog sets DialogResult. When this form is shown modally, that
    /// closes it and runs OnFormClosing; a No leaves this form open.
    /// </summary>
    private void Mailer_Button_Send_OnClick(object sender, EventArgs e)
    {
      GDPRDlg dialog = new GDPRDlg(Thread.CurrentThread.CurrentCulture.Name);
      dialog.StartPosition = FormStartPosition.CenterParent;
      DialogResult result = dialog.ShowDialog(this);
      dialog.Dispose();

      if (result == DialogResult.Yes)
      {
        DialogResult = DialogResult.OK;
      }
    }
    #endregion Send

    #region Dialog-Methods
    private void additionalButton_Click(object sender, EventArgs e)
    {

      OpenFileDialog dialog = new OpenFileDialog();
      dialog.Filter = "All files (*.*)|*.*";
      dialog.FilterIndex = 2;
      dialog.RestoreDirectory = true;
      dialog.Multiselect = true;


      if (dialog.ShowDialog() == DialogResult.OK)
      {
        foreach (string sfilename in dialog.FileNames)
        {
          // Paths already in the list are skipped, so picking the same file twice keeps one entry.
          // The comparison is on the exact path string.
          if (!attachedFiles.Items.Contains(sfilename))
          {
            attachedFiles.Items.Add(sfilename);
          }
        }
      }
    }

    private void deleteButton_Click(object sender, EventArgs e)
    {
      ListBox.SelectedObjectCollection deleteItems = attachedFiles.SelectedItems;

      // Walks backwards because SelectedItems reflects the list box live and shrinks with each
      // removal; going forwards would skip items.
      for (int i = deleteItems.Count - 1; i >= 0; i--)
      {
        attachedFiles.Items.Remove(deleteItems[i]);
      }

    }
    private void Mailer_Button_SUPPORT_Click(object sender, EventArgs e)
    {
      Process.Start("https://software-vendor.example/products/fem-design#support-learning");
    }

    private void Mailer_DLG_email_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // The mailto address is taken from the clicked label's own text, as set by the resources.
      Process.Start("mailto:" + ((Label)sender).Text);
    }

    private void pictureBox1_Click(object sender, EventArgs e)
    {
      Process.Start("http://www.software-vendor.example/products/fem-design");
    }


    private void videoButton_Click(object sender, EventArgs e)
    {
      Process.Start("https://www.youtube.com/playlist?list=PLX-NOd6ztACwK0VW6sLPKEVy7M-L7JJ9-");
    }
    #endregion

    /// <summary>
    /// This handler is wired to the email radio button only. Both radio buttons share a panel, so
    /// checking either one flips this button and fires the handler.
    /// </summary>
    private void prefereEmail_CheckedChanged(object sender, EventArgs e)
    {
      setEmailTelephoneText();
      setSendToSupportButtonEnabled();
    }

    private void Mailer_textBox_EMAILADDRESS_TextChanged(object sender, EventArgs e)
    {
      setSendToSupportButtonEnabled();
    }

    private void Mailer_textBox_TELEPHONE_TextChanged(object sender, EventArgs e)
    {
      setSendToSupportButtonEnabled();
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      e.Cancel = false;

      // Closing through the window's close box skips compression and the size check entirely.
      if (e.CloseReason == CloseReason.UserClosing) return;

      Cursor.Current = Cursors.WaitCursor;

      Int64 lSizeSumm = 0L;

      zippedFileObj.Clear();
      // Count is read before Add, so each file gets its list index as the third argument: "0",
      // "1", "2" in list order.
      FilesToAttach.ForEach(sFile => zippedFileObj.Add(new GZIPFile(sFile, Path.GetTempPath(), zippedFileObj.Count.ToString())));
      // Only files whose Compress returns true add to the sum; a failed file counts as zero bytes.
      zippedFileObj.ForEach(fobj =>
      {
        string sOutputZipedFile = "";
        if (fobj.Compress(ref sOutputZipedFile))
        {
          FileInfo fi = new FileInfo(sOutputZipedFile);
          lSizeSumm += fi.Length;
        }
      });

      Cursor.Current = Cursors.Default;

      // For example, zipped sizes of 10, 10 and 6 MiB total 27,262,976 bytes, which is above
      // 26,214,400, so the warning shows. A total of exactly 25 MiB passes.
      if (lSizeSumm > lAttachedFileSizeLimit)
      {
        const string msg = "The overall size of all zipped attachments exceeds 25MB!\n\n" +
          "Click Yes, if you want to send the e-mail without any attachments.\n\n" +
          "Or, click No and decrease the size of the e-mail, by:\n" +
          "- unselect the option to send result file, and/ or\n" +
          "- unselect the option to send the model, and/ or\n" +
          "- removing some attachments and try to send the e-mail once again.\n\n" +
          "You may use alternative ways to send the missing attachments.\n" +
          "Please check Help document for suggestions.";
        const string caption = "FEM-Design warning!";
        // Yes lets the form close without the attachments and the model. No cancels the close so
        // the user can remove attachments and send again.
        var result = MessageBox.Show(msg, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        if (result == DialogResult.Yes)
        {
          e.Cancel = false;
          // Clearing the list box empties FilesToAttach for the caller, and unchecking the box
          // makes AttachCurrentModel false.
          attachedFiles.Items.Clear();
          Mailer_checkBox_CHECKALLOWSENDCURRENTMODEL.Checked = false;
        }
        else
        {
          e.Cancel = true;
        }
      }

      base.OnFormClosing(e);
    }

    private void privacyPolicy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      Process.Start("http://www.software-vendor.example/privacy");
    }

    private void readPrivacyPolicy_CheckedChanged(object sender, EventArgs e)
    {
      setSendToSupportButtonEnabled();
    }


    #region InitializeComponent

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FeedbackMailDlg));
      this.Mailer_checkBox_CHECKALLOWSENDCURRENTMODEL = new System.Windows.Forms.CheckBox();
      this.Mailer_textBox_TELEPHONE = new System.Windows.Forms.TextBox();
      this.Mailer_textBox_EMAILADDRESS = new System.Windows.Forms.TextBox();
      this.Mailer_textBox_USERNAME = new System.Windows.Forms.TextBox();
      this.Mailer_Text6 = new System.Windows.Forms.Label();
      this.Mailer_Text5 = new System.Windows.Forms.Label();
      this.Mailer_Text4 = new System.Windows.Forms.Label();
      this.additionalButton = new System.Windows.Forms.Button();
      this.attachedFiles = new System.Windows.Forms.ListBox();
      this.Mailer_Button_DOCUMENTS = new System.Windows.Forms.Button();
      this.deleteButton = new System.Windows.Forms.Button();
      this.Mailer_Button_SUPPORT = new System.Windows.Forms.Button();
      this.inform = new System.Windows.Forms.Label();
      this.comanyName = new System.Windows.Forms.Label();
      this.Mailer_textBox_COMPANYNAME = new System.Windows.Forms.TextBox();
      this.Mailer_textBox_DESCRIPTION = new System.Windows.Forms.TextBox();
      this.Mailer_Text7 = new System.Windows.Forms.Label();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.Mailer_Button_SENDMAIL = new System.Windows.Forms.Button();
      this.Mailer_DLG_country = new System.Windows.Forms.Label();
      this.Mailer_DLG_telephone = new System.Windows.Forms.Label();
      this.Mailer_DLG_email = new System.Windows.Forms.LinkLabel();
      this.panel1 = new System.Windows.Forms.Panel();
      this.pictureBox2 = new System.Windows.Forms.PictureBox();
      this.emailIcon = new System.Windows.Forms.PictureBox();
      this.preferePhone = new System.Windows.Forms.RadioButton();
      this.prefereEmail = new System.Windows.Forms.RadioButton();
      this.privacyPolicy = new System.Windows.Forms.LinkLabel();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emailIcon)).BeginInit();
      this.SuspendLayout();
      // 
      // Mailer_checkBox_CHECKALLOWSENDCURRENTMODEL
      // 
      resources.ApplyResources(this.Mailer_checkBox_CHECKALLOWSENDCURRENTMODEL, "Mailer_checkBox_CHECKALLOWSENDCURRENTMODEL");
      this.Mailer_checkBox_CHECKALLOWSENDCURRENTMODEL.Name = "Mailer_checkBox_CHECKALLOWSENDCURRENTMODEL";
      this.Mailer_checkBox_CHECKALLOWSENDCURRENTMODEL.UseVisualStyleBackColor = true;
      // 
      // Mailer_textBox_TELEPHONE
      // 
      resources.ApplyResources(this.Mailer_textBox_TELEPHONE, "Mailer_textBox_TELEPHONE");
      this.Mailer_textBox_TELEPHONE.Name = "Mailer_textBox_TELEPHONE";
      this.Mailer_textBox_TELEPHONE.TextChanged += new System.EventHandler(this.Mailer_textBox_TELEPHONE_TextChanged);
      // 
      // Mailer_textBox_EMAILADDRESS
      // 
      resources.ApplyResources(this.Mailer_textBox_EMAILADDRESS, "Mailer_textBox_EMAILADDRESS");
      this.Mailer_textBox_EMAILADDRESS.Name = "Mailer_textBox_EMAILADDRESS";
      this.Mailer_textBox_EMAILADDRESS.TextChanged += new System.EventHandler(this.Mailer_textBox_EMAILADDRESS_TextChanged);
      // 
      // Mailer_textBox_USERNAME
      // 
      resources.ApplyResources(this.Mailer_textBox_USERNAME, "Mailer_textBox_USERNAME");
      this.Mailer_textBox_USERNAME.Name = "Mailer_textBox_USERNAME";
      // 
      // Mailer_Text6
      // 
      resources.ApplyResources(this.Mailer_Text6, "Mailer_Text6");
      this.Mailer_Text6.Name = "Mailer_Text6";
      // 
      // Mailer_Text5
      // 
      resources.ApplyResources(this.Mailer_Text5, "Mailer_Text5");
      this.Mailer_Text5.Name = "Mailer_Text5";
      // 
      // Mailer_Text4
      // 
      resources.ApplyResources(this.Mailer_Text4, "Mailer_Text4");
      this.Mailer_Text4.Name = "Mailer_Text4";
      // 
      // additionalButton
      // 
      resources.ApplyResources(this.additionalButton, "additionalButton");
      this.additionalButton.BackColor = System.Drawing.SystemColors.ControlLight;
      this.additionalButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
      this.additionalButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(229)))), ((int)(((byte)(246)))));
      this.additionalButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(242)))), ((int)(((byte)(251)))));
      this.additionalButton.Name = "additionalButton";
      this.additionalButton.UseVisualStyleBackColor = false;
      this.additionalButton.Click += new System.EventHandler(this.additionalButton_Click);
      // 
      // attachedFiles
      // 
      resources.ApplyResources(this.attachedFiles, "attachedFiles");
      this.attachedFiles.FormattingEnabled = true;
      this.attachedFiles.Name = "attachedFiles";
      this.attachedFiles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      // 
      // Mailer_Button_DOCUMENTS
      // 
      resources.ApplyResources(this.Mailer_Button_DOCUMENTS, "Mailer_Button_DOCUMENTS");
      this.Mailer_Button_DOCUMENTS.BackColor = System.Drawing.SystemColors.ControlLight;
      this.Mailer_Button_DOCUMENTS.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
      this.Mailer_Button_DOCUMENTS.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(229)))), ((int)(((byte)(246)))));
      this.Mailer_Button_DOCUMENTS.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(242)))), ((int)(((byte)(251)))));
      this.Mailer_Button_DOCUMENTS.Name = "Mailer_Button_DOCUMENTS";
      this.Mailer_Button_DOCUMENTS.UseVisualStyleBackColor = false;
      this.Mailer_Button_DOCUMENTS.Click += new System.EventHandler(this.Mailer_Button_DOCUMENTS_Click);
      // 
      // deleteButton
      // 
      resources.ApplyResources(this.deleteButton, "deleteButton");
      this.deleteButton.BackColor = System.Drawing.SystemColors.ControlLight;
      this.deleteButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
      this.deleteButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(229)))), ((int)(((byte)(246)))));
      this.deleteButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(242)))), ((int)(((byte)(251)))));
      this.deleteButton.Name = "deleteButton";
      this.deleteButton.UseVisualStyleBackColor = false;
      this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
      // 
      // Mailer_Button_SUPPORT
      // 
      resources.ApplyResources(this.Mailer_Button_SUPPORT, "Mailer_Button_SUPPORT");
      this.Mailer_Button_SUPPORT.BackColor = System.Drawing.SystemColors.ControlLight;
      this.Mailer_Button_SUPPORT.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
      this.Mailer_Button_SUPPORT.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(229)))), ((int)(((byte)(246)))));
      this.Mailer_Button_SUPPORT.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(242)))), ((int)(((byte)(251)))));
      this.Mailer_Button_SUPPORT.Name = "Mailer_Button_SUPPORT";
      this.Mailer_Button_SUPPORT.UseVisualStyleBackColor = false;
      this.Mailer_Button_SUPPORT.Click += new System.EventHandler(this.Mailer_Button_SUPPORT_Click);
      // 
      // inform
      // 
      resources.ApplyResources(this.inform, "inform");
      this.inform.Name = "inform";
      // 
      // comanyName
      // 
      resources.ApplyResources(this.comanyName, "comanyName");
      this.comanyName.Name = "comanyName";
      // 
      // Mailer_textBox_COMPANYNAME
      // 
      resources.ApplyResources(this.Mailer_textBox_COMPANYNAME, "Mailer_textBox_COMPANYNAME");
      this.Mailer_textBox_COMPANYNAME.Name = "Mailer_textBox_COMPANYNAME";
      // 
      // Mailer_textBox_DESCRIPTION
      // 
      this.Mailer_textBox_DESCRIPTION.AcceptsReturn = true;
      resources.ApplyResources(this.Mailer_textBox_DESCRIPTION, "Mailer_textBox_DESCRIPTION");
      this.Mailer_textBox_DESCRIPTION.Name = "Mailer_textBox_DESCRIPTION";
      // 
      // Mailer_Text7
      // 
      resources.ApplyResources(this.Mailer_Text7, "Mailer_Text7");
      this.Mailer_Text7.Name = "Mailer_Text7";
      // 
      // pictureBox1
      // 
      resources.ApplyResources(this.pictureBox1, "pictureBox1");
      this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.TabStop = false;
      this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
      // 
      // Mailer_Button_SENDMAIL
      // 
      resources.ApplyResources(this.Mailer_Button_SENDMAIL, "Mailer_Button_SENDMAIL");
      this.Mailer_Button_SENDMAIL.BackColor = System.Drawing.SystemColors.ControlLight;
      this.Mailer_Button_SENDMAIL.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
      this.Mailer_Button_SENDMAIL.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(229)))), ((int)(((byte)(246)))));
      this.Mailer_Button_SENDMAIL.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(242)))), ((int)(((byte)(251)))));
      this.Mailer_Button_SENDMAIL.Name = "Mailer_Button_SENDMAIL";
      this.Mailer_Button_SENDMAIL.UseVisualStyleBackColor = false;
      this.Mailer_Button_SENDMAIL.Click += new System.EventHandler(this.Mailer_Button_Send_OnClick);
      // 
      // Mailer_DLG_country
      // 
      resources.ApplyResources(this.Mailer_DLG_country, "Mailer_DLG_country");
      this.Mailer_DLG_country.Name = "Mailer_DLG_country";
      // 
      // Mailer_DLG_telephone
      // 
      resources.ApplyResources(this.Mailer_DLG_telephone, "Mailer_DLG_telephone");
      this.Mailer_DLG_telephone.Name = "Mailer_DLG_telephone";
      // 
      // Mailer_DLG_email
      // 
      resources.ApplyResources(this.Mailer_DLG_email, "Mailer_DLG_email");
      this.Mailer_DLG_email.Name = "Mailer_DLG_email";
      this.Mailer_DLG_email.TabStop = true;
      this.Mailer_DLG_email.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Mailer_DLG_email_LinkClicked);
      // 
      // panel1
      // 
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.panel1.Controls.Add(this.pictureBox2);
      this.panel1.Controls.Add(this.emailIcon);
      this.panel1.Controls.Add(this.preferePhone);
      this.panel1.Controls.Add(this.prefereEmail);
      this.panel1.Name = "panel1";
      // 
      // pictureBox2
      // 
      resources.ApplyResources(this.pictureBox2, "pictureBox2");
      this.pictureBox2.Name = "pictureBox2";
      this.pictureBox2.TabStop = false;
      // 
      // emailIcon
      // 
      resources.ApplyResources(this.emailIcon, "emailIcon");
      this.emailIcon.Name = "emailIcon";
      this.emailIcon.TabStop = false;
      // 
      // preferePhone
      // 
      resources.ApplyResources(this.preferePhone, "preferePhone");
      this.preferePhone.Name = "preferePhone";
      this.preferePhone.UseVisualStyleBackColor = true;
      // 
      // prefereEmail
      // 
      resources.ApplyResources(this.prefereEmail, "prefereEmail");
      this.prefereEmail.Checked = true;
      this.prefereEmail.Name = "prefereEmail";
      this.prefereEmail.TabStop = true;
      this.prefereEmail.UseVisualStyleBackColor = true;
      this.prefereEmail.CheckedChanged += new System.EventHandler(this.prefereEmail_CheckedChanged);
      // 
      // privacyPolicy
      // 
      resources.ApplyResources(this.privacyPolicy, "privacyPolicy");
      this.privacyPolicy.Name = "privacyPolicy";
      this.privacyPolicy.TabStop = true;
      this.privacyPolicy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.privacyPolicy_LinkClicked);
      // 
      // FeedbackMailDlg
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.privacyPolicy);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.Mailer_DLG_email);
      this.Controls.Add(this.Mailer_DLG_telephone);
      this.Controls.Add(this.Mailer_DLG_country);
      this.Controls.Add(this.Mailer_Button_SENDMAIL);
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this.Mailer_textBox_DESCRIPTION);
      this.Controls.Add(this.Mailer_Text7);
      this.Controls.Add(this.inform);
      this.Controls.Add(this.Mailer_Button_SUPPORT);
      this.Controls.Add(this.deleteButton);
      this.Controls.Add(this.Mailer_Button_DOCUMENTS);
      this.Controls.Add(this.additionalButton);
      this.Controls.Add(this.Mailer_checkBox_CHECKALLOWSENDCURRENTMODEL);
      this.Controls.Add(this.Mailer_textBox_COMPANYNAME);
      this.Controls.Add(this.Mailer_textBox_TELEPHONE);
      this.Controls.Add(this.Mailer_textBox_EMAILADDRESS);
      this.Controls.Add(this.Mailer_textBox_USERNAME);
      this.Controls.Add(this.comanyName);
      this.Controls.Add(this.Mailer_Text6);
      this.Controls.Add(this.Mailer_Text5);
      this.Controls.Add(this.Mailer_Text4);
      this.Controls.Add(this.attachedFiles);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
      this.Name = "FeedbackMailDlg";
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emailIcon)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion InitializeComponent
    private System.Windows.Forms.CheckBox Mailer_checkBox_CHECKALLOWSENDCURRENTMODEL;
    private System.Windows.Forms.TextBox Mailer_textBox_TELEPHONE;
    private System.Windows.Forms.TextBox Mailer_textBox_EMAILADDRESS;
    private System.Windows.Forms.TextBox Mailer_textBox_USERNAME;
    private System.Windows.Forms.Label Mailer_Text6;
    private System.Windows.Forms.Label Mailer_Text5;
    private System.Windows.Forms.Label Mailer_Text4;
    private System.Windows.Forms.Button additionalButton;
    private System.Windows.Forms.ListBox attachedFiles;
    private System.Windows.Forms.Button Mailer_Button_DOCUMENTS;
    private System.Windows.Forms.Button deleteButton;
    private System.Windows.Forms.Button Mailer_Button_SUPPORT;
    private System.Windows.Forms.Label inform;
    private System.Windows.Forms.Label comanyName;
    private System.Windows.Forms.TextBox Mailer_textBox_COMPANYNAME;
    private System.Windows.Forms.TextBox Mailer_textBox_DESCRIPTION;
    private System.Windows.Forms.Label Mailer_Text7;
    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.Button Mailer_Button_SENDMAIL;
    private System.Windows.Forms.Label Mailer_DLG_country;
    private System.Windows.Forms.Label Mailer_DLG_telephone;
    private System.Windows.Forms.LinkLabel Mailer_DLG_email;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.RadioButton preferePhone;
    /// <summary>
    /// Starts checked, and its CheckedChanged handler is attached only after that, so the initial
    /// state does not run the handler or add an asterisk.
    /// </summary>
    private System.Windows.Forms.RadioButton prefereEmail;
    private System.Windows.Forms.PictureBox emailIcon;
    private System.Windows.Forms.PictureBox pictureBox2;
    private System.Windows.Forms.LinkLabel privacyPolicy;
  }
}
