/*
 * Asks the user for consent before feedback is sent, with a link to the privacy policy. The Yes
 * and No buttons carry DialogResult values, so clicking either one closes the dialog when it is
 * shown modally and hands that result to the caller.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace Mailer.resource
{
  public class GDPRDlg : Form
  {
    /// <summary>
    /// The culture is set before the controls are built so that localized resources apply. This
    /// also changes the culture of the calling thread for the rest of its work.
    /// </summary>
    public GDPRDlg(string culture)
    {
      CultureInfo newCulture = new CultureInfo(culture);
      Thread.CurrentThread.CurrentCulture = newCulture;
      Thread.CurrentThread.CurrentUICulture = newCulture;

      InitializeComponent();
    }

    /// <summary>
    /// Never cancels a close, and resets the cursor to the default before the base handler runs.
    /// </summary>
    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      e.Cancel = false;

      Cursor.Current = Cursors.Default;
      base.OnFormClosing(e);
    }

    private void privacyPolicy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      Process.Start("http://www.software-vendor.example/privacy");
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GDPRDlg));
      this.inform = new System.Windows.Forms.Label();
      this.Mailer_Button_YES = new System.Windows.Forms.Button();
      this.privacyPolicy = new System.Windows.Forms.LinkLabel();
      this.Mailer_Button_NO = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // inform
      // 
      resources.ApplyResources(this.inform, "inform");
      this.inform.Name = "inform";
      // 
      // Mailer_Button_YES
      // 
      resources.ApplyResources(this.Mailer_Button_YES, "Mailer_Button_YES");
      this.Mailer_Button_YES.BackColor = System.Drawing.SystemColors.ControlLight;
      this.Mailer_Button_YES.DialogResult = System.Windows.Forms.DialogResult.Yes;
      this.Mailer_Button_YES.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
      this.Mailer_Button_YES.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(229)))), ((int)(((byte)(246)))));
      this.Mailer_Button_YES.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(242)))), ((int)(((byte)(251)))));
      this.Mailer_Button_YES.Name = "Mailer_Button_YES";
      this.Mailer_Button_YES.UseVisualStyleBackColor = false;
      // 
      // privacyPolicy
      // 
      resources.ApplyResources(this.privacyPolicy, "privacyPolicy");
      this.privacyPolicy.Name = "privacyPolicy";
      this.privacyPolicy.TabStop = true;
      this.privacyPolicy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.privacyPolicy_LinkClicked);
      // 
      // Mailer_Button_NO
      // 
      resources.ApplyResources(this.Mailer_Button_NO, "Mailer_Button_NO");
      this.Mailer_Button_NO.BackColor = System.Drawing.SystemColors.ControlLight;
      this.Mailer_Button_NO.DialogResult = System.Windows.Forms.DialogResult.No;
      this.Mailer_Button_NO.FlatAppearance.BorderColor = System.Drawing.SystemColors.ActiveBorder;
      this.Mailer_Button_NO.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(203)))), ((int)(((byte)(229)))), ((int)(((byte)(246)))));
      this.Mailer_Button_NO.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(229)))), ((int)(((byte)(242)))), ((int)(((byte)(251)))));
      this.Mailer_Button_NO.Name = "Mailer_Button_NO";
      this.Mailer_Button_NO.UseVisualStyleBackColor = false;
      // 
      // GDPRDlg
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.Mailer_Button_NO);
      this.Controls.Add(this.privacyPolicy);
      this.Controls.Add(this.Mailer_Button_YES);
      this.Controls.Add(this.inform);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
      this.Name = "GDPRDlg";
      this.ResumeLayout(false);
      this.PerformLayout();

    }


    #endregion InitializeComponent
    private System.Windows.Forms.Label inform;
    private System.Windows.Forms.Button Mailer_Button_YES;
    private System.Windows.Forms.LinkLabel privacyPolicy;
    private System.Windows.Forms.Button Mailer_Button_NO;
  }
}
