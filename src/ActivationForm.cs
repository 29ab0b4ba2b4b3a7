using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Dialog that checks the entered key and registration ID. On success it refreshes the owner
/// window's title and closes; on failure it stays open.
/// </summary>
public sealed class ActivationForm : Form
{
  private System.ComponentModel.IContainer components;
  private Button button1;
  private GroupBox groupBox1;
  private Label label3;
  private TextBox txtKey;
  private Label label2;
  private Label label1;
  private TextBox txtRegKey;
  private Button btnVerify;
  private MainForm appWin;

  public ActivationForm(MainForm xApp)
  {
    appWin = xApp;
    InitializeComponent();
    // The button caption depends on the product ID, and only the matching product takes its
    // caption from the string resources.
    if (Core.AccessChecker.getProductID() == Core.AccessChecker.LicenseStatus.PRODUCT_DRAGRACEPRO)
    {
      button1.Text = ResourceStrings.LoadStringResource(1183609026);
    }
    else
    {
      button1.Text = "Drag Race Pro Registration";
    }
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && (components != null))
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  #region Windows Form Designer generated code

  /// <summary>
  /// Required method for Designer support - do not modify
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent()
  {
    this.button1 = new System.Windows.Forms.Button();
    this.groupBox1 = new System.Windows.Forms.GroupBox();
    this.btnVerify = new System.Windows.Forms.Button();
    this.label3 = new System.Windows.Forms.Label();
    this.label2 = new System.Windows.Forms.Label();
    this.label1 = new System.Windows.Forms.Label();
    this.txtRegKey = new System.Windows.Forms.TextBox();
    this.txtKey = new System.Windows.Forms.TextBox();
    this.groupBox1.SuspendLayout();
    this.SuspendLayout();
    // 
    // button1
    // 
    this.button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.button1.Location = new System.Drawing.Point(61, 12);
    this.button1.Name = "btnActivate";
    this.button1.Size = new System.Drawing.Size(242, 48);
    this.button1.TabIndex = 0;
    this.button1.Text = "Drag Race Pro Registration";
    this.button1.UseVisualStyleBackColor = true;
    this.button1.Click += new System.EventHandler(this.btnActivate_Click);
    // 
    // groupBox1
    // 
    this.groupBox1.Controls.Add(this.btnVerify);
    this.groupBox1.Controls.Add(this.label3);
    this.groupBox1.Controls.Add(this.label2);
    this.groupBox1.Controls.Add(this.txtRegKey);
    this.groupBox1.Controls.Add(this.txtKey);
    this.groupBox1.Controls.Add(this.label1);
    this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.groupBox1.Location = new System.Drawing.Point(13, 80);
    this.groupBox1.Name = "groupBox1";
    this.groupBox1.Size = new System.Drawing.Size(337, 164);
    this.groupBox1.TabIndex = 1;
    this.groupBox1.TabStop = false;
    this.groupBox1.Text = "Verify your information";
    // 
    // btnVerify
    // 
    this.btnVerify.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.btnVerify.Location = new System.Drawing.Point(105, 134);
    this.btnVerify.Name = "btnVerify";
    this.btnVerify.Size = new System.Drawing.Size(127, 24);
    this.btnVerify.TabIndex = 5;
    this.btnVerify.Text = "Verify Registration";
    this.btnVerify.UseVisualStyleBackColor = true;
    this.btnVerify.Click += new System.EventHandler(this.btnVerify_Click);
    // 
    // label3
    // 
    this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.label3.Location = new System.Drawing.Point(12, 104);
    this.label3.Name = "label3";
    this.label3.Size = new System.Drawing.Size(88, 17);
    this.label3.TabIndex = 4;
    this.label3.Text = "Registration ID";
    // 
    // label2
    // 
    this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.label2.Location = new System.Drawing.Point(12, 78);
    this.label2.Name = "label2";
    this.label2.Size = new System.Drawing.Size(31, 17);
    this.label2.TabIndex = 3;
    this.label2.Text = "Key";
    // 
    // label1
    // 
    this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.label1.Location = new System.Drawing.Point(15, 25);
    this.label1.Name = "label1";
    this.label1.Size = new System.Drawing.Size(306, 47);
    this.label1.TabIndex = 0;
    this.label1.Text = "To verify your information, please enter the TelbeVel Key and the Registration I" +
  "D from the previous dialog.";
    // 
    // txtRegKey
    // 
    this.txtRegKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.txtRegKey.Location = new System.Drawing.Point(106, 101);
    this.txtRegKey.MaxLength = 63;
    this.txtRegKey.Name = "txtRegKey";
    this.txtRegKey.Size = new System.Drawing.Size(215, 20);
    this.txtRegKey.TabIndex = 2;
    this.txtRegKey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtRegKey_KeyDown);
    // 
    // txtKey
    // 
    this.txtKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
    this.txtKey.Location = new System.Drawing.Point(49, 75);
    this.txtKey.MaxLength = 63;
    this.txtKey.Name = "txtKey";
    this.txtKey.Size = new System.Drawing.Size(272, 20);
    this.txtKey.TabIndex = 1;
    this.txtKey.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtKey_KeyDown);
    // 
    // ActivationForm
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.ClientSize = new System.Drawing.Size(365, 252);
    this.Controls.Add(this.groupBox1);
    this.Controls.Add(this.button1);
    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
    this.HelpButton = true;
    this.MaximizeBox = false;
    this.MinimizeBox = false;
    this.Name = "dlgActivateDragRace2";
    this.ShowIcon = false;
    this.ShowInTaskbar = false;
    this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
    this.Text = "Drag Race Pro";
    this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.dlgActivateDragRace2_HelpButtonClicked);
    this.Load += new System.EventHandler(this.Form1_Load);
    this.groupBox1.ResumeLayout(false);
    this.groupBox1.PerformLayout();
    this.ResumeLayout(false);

  }

  #endregion


  private void dlgActivateDragRace2_HelpButtonClicked(object sender, CancelEventArgs e)
  {
    AppHelper.OpenLink("https://telbevelsoftware.example/media/help/verify.html");
    // Cancelling stops the form from switching to the context-help cursor after the help page
    // opens.
    e.Cancel = true;
  }

  private void btnActivate_Click(object sender, EventArgs e)
  {
    if (Core.AccessChecker.getProductID() == Core.AccessChecker.LicenseStatus.PRODUCT_DRAGRACEPRO)
    {
      AppHelper.OpenLink("https://telbevelsoftware.example/key/update_drp.php");
    }
    else
    {
      AppHelper.OpenLink("https://telbevelsoftware.example/key/update_drl.php");
    }
  }

  private void btnVerify_Click(object sender, EventArgs e)
  {
    {
      // The checksum depends on every character of txtKey.Text, so any change to the seed or a
      // step changes the value sent for the same key. The first pass multiplies by a = 0, so the
      // seed only survives when the key is empty.
      uint nKCS = 80501u;
      char[] chKey = txtKey.Text.ToCharArray();

      for (UInt32 a = 0; a < chKey.Length; ++a)
      {
        nKCS += (chKey[a] * a);
        nKCS ^= 65535u;
        nKCS *= a;
        nKCS ^= 1049088u;
        // The divisor runs from 1 to 19 as a cycles through 0..6, so it is never zero.
        nKCS |= chKey[a] / (((a % 7) * 3) + 1);
        nKCS ^= 572662306u;
        nKCS ^= chKey[a];
      }
      int res = Core.AccessChecker.testRegID(txtKey.Text, txtRegKey.Text, nKCS);
      Core.ErrorReporter.updateRegKey(res);

      // updateRegKey receives every result. Only a non-negative result closes the dialog.
      if(res >= 0)
      {
        appWin.RefreshTitle();
        Close();
      }
    }
  }

  private void txtKey_KeyDown(object sender, KeyEventArgs e)
  {
    if ((e.KeyCode == Keys.Enter) || (e.KeyCode == Keys.Return))
    {
      // Suppressing the key press stops the Enter from reaching the text box.
      e.SuppressKeyPress = true;
      txtRegKey.Focus();
    }

  }

  private void txtRegKey_KeyDown(object sender, KeyEventArgs e)
  {
    if ((e.KeyCode == Keys.Enter) || (e.KeyCode == Keys.Return))
    {
      e.SuppressKeyPress = true;
      // Passing null is possible because btnVerify_Click never reads its arguments.
      btnVerify_Click(sender, null);
    }

  }

  private void Form1_Load(object sender, EventArgs e)
  {

  }
}
