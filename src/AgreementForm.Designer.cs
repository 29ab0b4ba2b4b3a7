using System;
using System.Windows.Forms;

public sealed partial class AgreementForm
{
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources =
            new System.ComponentModel.ComponentResourceManager(
                typeof(AgreementForm));

        this.messageBox = new System.Windows.Forms.TextBox();
        this.go = new System.Windows.Forms.Button();
        this.no = new System.Windows.Forms.Button();
        this.info_msg = new System.Windows.Forms.TextBox();

        this.SuspendLayout();

        this.messageBox.Location = new System.Drawing.Point(12, 12);
        this.messageBox.Multiline = true;
        this.messageBox.Name = ResourceStrings.LoadStringResource(1183583032);
        this.messageBox.ReadOnly = true;
        this.messageBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
        this.messageBox.Size = new System.Drawing.Size(510, 308);
        this.messageBox.TabIndex = 0;
        this.messageBox.TabStop = false;
        this.messageBox.Text = resources.GetString(ResourceStrings.LoadStringResource(1183583049));

        this.go.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, 
            System.Drawing.FontStyle.Bold,
            System.Drawing.GraphicsUnit.Point,
            ((byte)(0)));
        this.go.Location = new System.Drawing.Point(168, 326);
        this.go.Name = ResourceStrings.LoadStringResource(1183583075);
        this.go.Size = new System.Drawing.Size(85, 26);
        this.go.TabIndex = 1;
        this.go.Text = ResourceStrings.LoadStringResource(1183583091);
        this.go.UseVisualStyleBackColor = true;
        this.go.Click += new System.EventHandler(this.go_Click);

        this.no.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, 
            System.Drawing.FontStyle.Regular, 
            System.Drawing.GraphicsUnit.Point, 
            ((byte)(0)));
        this.no.Location = new System.Drawing.Point(281, 325);
        this.no.Name = ResourceStrings.LoadStringResource(1183582852);
        this.no.Size = new System.Drawing.Size(85, 26);
        this.no.TabIndex = 2;
        this.no.Text = ResourceStrings.LoadStringResource(1183582869);
        this.no.UseVisualStyleBackColor = true;
        this.no.Click += new System.EventHandler(this.no_Click);

        //
        // info_msg
        //
        this.info_msg.Location = new System.Drawing.Point(401, 288);
        this.info_msg.Multiline = true;

        this.info_msg.Name = ResourceStrings.LoadStringResource(1183582887);
        this.info_msg.ReadOnly = true;
        this.info_msg.ScrollBars = System.Windows.Forms.ScrollBars.Both;
        this.info_msg.Size = new System.Drawing.Size(131, 81);
        this.info_msg.TabIndex = 3;
        this.info_msg.TabStop = false;
        this.info_msg.Text = resources.GetString(ResourceStrings.LoadStringResource(1183582899));
        this.info_msg.Visible = false;

        // AgreementForm
        this.AcceptButton = this.go;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(534, 363);
        this.Controls.Add(this.info_msg);
        this.Controls.Add(this.no);
        this.Controls.Add(this.go);
        this.Controls.Add(this.messageBox);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(ResourceStrings.LoadStringResource(1183613590))));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = ResourceStrings.LoadStringResource(1183582920);
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = ResourceStrings.LoadStringResource(1183582937);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AgreementForm_FormClosing);
        this.Load += new System.EventHandler(this.next_Click);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TextBox messageBox;
    private System.Windows.Forms.Button go;
    private System.Windows.Forms.Button no;
    private System.Windows.Forms.TextBox info_msg;

}
