/*
 * Runs a startup dialog whose checkbox mirrors the registry integer "OnStartup". On load, the
 * stored value sets the box while bSuppressGuiFunc is raised, so CheckedChanged does not write it
 * straight back. After that, each user toggle writes 1 or 0. OK only sets DialogResult.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

public sealed class WelcomeForm : System.Windows.Forms.Form
{
    /// <summary>
    /// Raised only during WelcomeForm_Load to block registry writes from the programmatic Checked
    /// change.
    /// </summary>
    private bool bSuppressGuiFunc;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.PictureBox picMain;
    private System.Windows.Forms.CheckBox chkShow;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;

    public WelcomeForm()
    {
        InitializeComponent();
    }

    private void WelcomeForm_Load( object sender, System.EventArgs e )
    {
        bSuppressGuiFunc = true;

        // A missing value defaults to 1. Any value above zero counts as "show".
        if( AppHelper.ReadRegistryInt( "OnStartup", 1 ) > 0 )
        {
            chkShow.Checked = true;
        }
        else
        {
            chkShow.Checked = false;
        }

        bSuppressGuiFunc = false;
    }

    private void OnActivate( object sender, System.EventArgs e )
    {
    }

    private void btnOK_Click( object sender, System.EventArgs e )
    {
        DialogResult = DialogResult.OK;
    }

    private void chkShow_CheckedChanged( object sender, System.EventArgs e )
    {
        if( bSuppressGuiFunc )
            return;

        if( chkShow.Checked )
        {
            AppHelper.WriteRegistryInt( "OnStartup", 1 );
        }
        else
        {
            AppHelper.WriteRegistryInt( "OnStartup", 0 );
        }
    }

    protected override void Dispose( bool disposing )
    {
        if( disposing )
        {
            if( components != null )
            {
                components.Dispose();
            }
        }
        base.Dispose( disposing );
    }

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( WelcomeForm ) );
        this.picMain = new System.Windows.Forms.PictureBox();
        this.chkShow = new System.Windows.Forms.CheckBox();
        this.btnOK = new System.Windows.Forms.Button();
        this.label1 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        ( ( System.ComponentModel.ISupportInitialize )( this.picMain ) ).BeginInit();
        this.SuspendLayout();
        // 
        // picMain
        // 
        this.picMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.picMain.Image = ImageResources.GetBitmapTwo();
        this.picMain.Location = new System.Drawing.Point( 12, 40 );
        this.picMain.Name = "picMain";
        this.picMain.Size = new System.Drawing.Size( 401, 240 );
        this.picMain.TabIndex = 0;
        this.picMain.TabStop = false;
        // 
        // chkShow
        // 
        this.chkShow.AutoSize = true;
        this.chkShow.Checked = true;
        this.chkShow.CheckState = System.Windows.Forms.CheckState.Checked;
        this.chkShow.Location = new System.Drawing.Point( 12, 462 );
        this.chkShow.Name = "chkShow";
        this.chkShow.Size = new System.Drawing.Size( 141, 17 );
        this.chkShow.TabIndex = 1;
        this.chkShow.Text = "Show this at start up again";
        this.chkShow.UseVisualStyleBackColor = true;
        this.chkShow.CheckedChanged += new System.EventHandler( this.chkShow_CheckedChanged );
        // 
        // btnOK
        // 
        this.btnOK.Location = new System.Drawing.Point( 338, 456 );
        this.btnOK.Name = "btnOK";
        this.btnOK.Size = new System.Drawing.Size( 75, 23 );
        this.btnOK.TabIndex = 2;
        this.btnOK.Text = "&OK";
        this.btnOK.UseVisualStyleBackColor = true;
        this.btnOK.Click += new System.EventHandler( this.btnOK_Click );
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
        this.label1.Location = new System.Drawing.Point( 9, 9 );
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size( 263, 20 );
        this.label1.TabIndex = 3;
        this.label1.Text = "Running FenbeLio driven by Megalogviewer";
        // 
        // label2
        // 
        this.label2.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte )( 0 ) ) );
        this.label2.Location = new System.Drawing.Point( 12, 289 );
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size( 401, 164 );
        this.label2.TabIndex = 4;
        this.label2.Text = resources.GetString( "label2.Text" );
        // 
        // WelcomeForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size( 427, 491 );
        this.Controls.Add( this.label2 );
        this.Controls.Add( this.label1 );
        this.Controls.Add( this.btnOK );
        this.Controls.Add( this.chkShow );
        this.Controls.Add( this.picMain );
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "WelcomeForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "About Race Render 2";
        this.Activated += new System.EventHandler( this.OnActivate );
        this.Load += new System.EventHandler( this.WelcomeForm_Load );
        ( ( System.ComponentModel.ISupportInitialize )( this.picMain ) ).EndInit();
        this.ResumeLayout( false );
        this.PerformLayout();

    }
}
