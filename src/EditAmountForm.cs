/*
 * Shows a dialog for editing the time of one key within an entry, along with the display flags
 * stored for that key. The caller runs Open with an entry and a key index. Open reads the times of
 * the neighbouring keys as bounds, fills the time box, and sets the checkboxes from the stored
 * filter bits. While the user types, UpdateLabel shows the distance from the typed time to each
 * bound. On OK, a changed time is written with EntryLookup.SetPackTime and the checkboxes are
 * packed into flags for SetFilter. The caller can then read DialogResult, ValueChanged and
 * Overwritten.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using static Core;

public sealed class EditAmountForm : System.Windows.Forms.Form
{
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.TextBox txtTime;
	private System.Windows.Forms.Button btnOK;
	private System.Windows.Forms.Button btnCancel;
	private System.Windows.Forms.GroupBox groupBox1;
	private System.Windows.Forms.CheckBox chkDispRpm;
	private System.Windows.Forms.CheckBox chkDispGear;
	private System.Windows.Forms.CheckBox chkDispN2;
	private System.Windows.Forms.CheckBox chkDispTpsBar;
    private System.Windows.Forms.CheckBox chkDispTps;
	private System.Windows.Forms.CheckBox chkTime;
	private System.Windows.Forms.CheckBox chkDistance;
    private System.Windows.Forms.CheckBox chkDispG;
	private System.Windows.Forms.CheckBox chkAfr;
	private System.Windows.Forms.CheckBox chkSpeed;
	private System.Windows.Forms.CheckBox chkN1;
	private System.Windows.Forms.Label label3;
	private System.Windows.Forms.Label label5;
	private System.Windows.Forms.Label lblMaxSetTime;
	private System.Windows.Forms.Label lblMinSetTime;
	private System.Windows.Forms.Label lblCurSetTime;
    private System.Windows.Forms.Label lblCurDistance;
    private System.Windows.Forms.Label lblMinSetDistance;
	private System.Windows.Forms.Label lblMaxSetDistance;
	private System.Windows.Forms.Label lblDiffToMax;
	private System.Windows.Forms.Label label12;
	private System.Windows.Forms.CheckBox chkDispGpsAcq;
	private System.Windows.Forms.CheckBox chkDispExtra;
	/// <summary>
	/// Set only when the user answers Yes to the removal prompt for a time at or past a
	/// neighbouring key. Reset by Open and at the start of each OK.
	/// </summary>
	public bool Overwritten;
	/// <summary>
	/// Set before the range prompts run, so it stays true even when a prompt ends the click without
	/// saving.
	/// </summary>
	public bool ValueChanged;
    /// <summary>
    /// True while Open fills the controls, so TextChanged does not run UpdateLabel part-way
    /// through; Open calls UpdateLabel itself when it finishes.
    /// </summary>
    private bool bSuppressTextEvent;
    /// <summary>
    /// Exclusive lower bound for the typed time: the time of the previous key.
    /// </summary>
    private float fMinSetTime;
    /// <summary>
    /// Exclusive upper bound: the time of the next key, or BusyState.GetTiming(0) when there is no
    /// next key.
    /// </summary>
    private float fMaxSetTime;
    /// <summary>
    /// uint.MaxValue marks that there is no following key.
    /// </summary>
    private uint uiMaxIndex;
    /// <summary>
    /// uint.MaxValue in this field and the two below means "none" until Open sets them.
    /// </summary>
    private uint uiEntry = uint.MaxValue;
    private uint uiKeyIndex = uint.MaxValue;
    private uint uiMinIndex = uint.MaxValue;

	public EditAmountForm()
	{
        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();
	}

	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if( components != null )
				components.Dispose();
		}
		base.Dispose( disposing );
	}

	private void InitializeComponent()
	{
        this.label1 = new System.Windows.Forms.Label();
        this.txtTime = new System.Windows.Forms.TextBox();
        this.btnOK = new System.Windows.Forms.Button();
        this.btnCancel = new System.Windows.Forms.Button();
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        this.chkDispGpsAcq = new System.Windows.Forms.CheckBox();
        this.chkDispG = new System.Windows.Forms.CheckBox();
        this.chkSpeed = new System.Windows.Forms.CheckBox();
        this.chkAfr = new System.Windows.Forms.CheckBox();
        this.chkDispN2 = new System.Windows.Forms.CheckBox();
        this.chkDispRpm = new System.Windows.Forms.CheckBox();
        this.chkDispTpsBar = new System.Windows.Forms.CheckBox();
        this.chkDispTps = new System.Windows.Forms.CheckBox();
        this.chkDispGear = new System.Windows.Forms.CheckBox();
        this.chkN1 = new System.Windows.Forms.CheckBox();
        this.chkTime = new System.Windows.Forms.CheckBox();
        this.chkDistance = new System.Windows.Forms.CheckBox();
        this.label3 = new System.Windows.Forms.Label();
        this.lblMinSetTime = new System.Windows.Forms.Label();
        this.label5 = new System.Windows.Forms.Label();
        this.lblMaxSetTime = new System.Windows.Forms.Label();
        this.lblCurSetTime = new System.Windows.Forms.Label();
        this.lblMaxSetDistance = new System.Windows.Forms.Label();
        this.lblCurDistance = new System.Windows.Forms.Label();
        this.lblMinSetDistance = new System.Windows.Forms.Label();
        this.lblDiffToMax = new System.Windows.Forms.Label();
        this.label12 = new System.Windows.Forms.Label();
        this.chkDispExtra = new System.Windows.Forms.CheckBox();
        this.groupBox1.SuspendLayout();
        this.SuspendLayout();
        // 
        // label1
        // 
        this.label1.Location = new System.Drawing.Point(9, 70);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(172, 15);
        this.label1.TabIndex = 0;
        this.label1.Text = "CURRENT RACE TIME";
        this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // txtTime
        // 
        this.txtTime.Location = new System.Drawing.Point(283, 67);
        this.txtTime.MaxLength = 11;
        this.txtTime.Name = "txtTime";
        this.txtTime.Size = new System.Drawing.Size(72, 20);
        this.txtTime.TabIndex = 1;
        this.txtTime.Text = "0";
        this.txtTime.TextChanged += new System.EventHandler(this.txtTime_TextChanged);
        this.txtTime.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtTime_KeyDown);
        this.txtTime.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTime_KeyPress);
        // 
        // btnOK
        // 
        this.btnOK.Location = new System.Drawing.Point(385, 131);
        this.btnOK.Name = "btnOK";
        this.btnOK.Size = new System.Drawing.Size(75, 23);
        this.btnOK.TabIndex = 2;
        this.btnOK.Text = "&OK";
        this.btnOK.UseVisualStyleBackColor = true;
        this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
        // 
        // btnCancel
        // 
        this.btnCancel.Location = new System.Drawing.Point(385, 160);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(75, 23);
        this.btnCancel.TabIndex = 3;
        this.btnCancel.Text = "Cancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(this.chkDispExtra);
        this.groupBox1.Controls.Add(this.chkDispGpsAcq);
        this.groupBox1.Controls.Add(this.chkDispG);
        this.groupBox1.Controls.Add(this.chkSpeed);
        this.groupBox1.Controls.Add(this.chkAfr);
        this.groupBox1.Controls.Add(this.chkDispN2);
        this.groupBox1.Controls.Add(this.chkDispRpm);
        this.groupBox1.Controls.Add(this.chkDispTpsBar);
        this.groupBox1.Controls.Add(this.chkDispTps);
        this.groupBox1.Controls.Add(this.chkDispGear);
        this.groupBox1.Controls.Add(this.chkN1);
        this.groupBox1.Controls.Add(this.chkDistance);
        this.groupBox1.Controls.Add(this.chkTime);
        this.groupBox1.Location = new System.Drawing.Point(12, 131);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new System.Drawing.Size(345, 194);
        this.groupBox1.TabIndex = 4;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = "Track Overlay Display Settings";
        // 
        // chkDispGpsAcq
        // 
        this.chkDispGpsAcq.AutoSize = true;
        this.chkDispGpsAcq.Location = new System.Drawing.Point(178, 143);
        this.chkDispGpsAcq.Name = "chkDispGpsAcq";
        this.chkDispGpsAcq.Size = new System.Drawing.Size(113, 17);
        this.chkDispGpsAcq.TabIndex = 11;
        this.chkDispGpsAcq.Text = "Show GPS Signal";
        this.chkDispGpsAcq.UseVisualStyleBackColor = true;
        // 
        // chkDispG
        // 
        this.chkDispG.AutoSize = true;
        this.chkDispG.Location = new System.Drawing.Point(6, 143);
        this.chkDispG.Name = "chkDispG";
        this.chkDispG.Size = new System.Drawing.Size(95, 17);
        this.chkDispG.TabIndex = 10;
        this.chkDispG.Text = "Show G-Meter";
        this.chkDispG.UseVisualStyleBackColor = true;
        // 
        // chkSpeed
        // 
        this.chkSpeed.AutoSize = true;
        this.chkSpeed.Location = new System.Drawing.Point(6, 120);
        this.chkSpeed.Name = "chkSpeed";
        this.chkSpeed.Size = new System.Drawing.Size(91, 17);
        this.chkSpeed.TabIndex = 9;
        this.chkSpeed.Text = "Show Speed";
        this.chkSpeed.UseVisualStyleBackColor = true;
        // 
        // chkAfr
        // 
        this.chkAfr.AutoSize = true;
        this.chkAfr.Location = new System.Drawing.Point(178, 120);
        this.chkAfr.Name = "chkAfr";
        this.chkAfr.Size = new System.Drawing.Size(97, 17);
        this.chkAfr.TabIndex = 8;
        this.chkAfr.Text = "Show AFR/Lambda";
        this.chkAfr.UseVisualStyleBackColor = true;
        // 
        // chkDispN2
        // 
        this.chkDispN2.AutoSize = true;
        this.chkDispN2.Location = new System.Drawing.Point(178, 97);
        this.chkDispN2.Name = "chkDispN2";
        this.chkDispN2.Size = new System.Drawing.Size(113, 17);
        this.chkDispN2.TabIndex = 7;
        this.chkDispN2.Text = "Show Turbo Speed";
        this.chkDispN2.UseVisualStyleBackColor = true;
        // 
        // chkDispRpm
        // 
        this.chkDispRpm.AutoSize = true;
        this.chkDispRpm.Location = new System.Drawing.Point(178, 74);
        this.chkDispRpm.Name = "chkDispRpm";
        this.chkDispRpm.Size = new System.Drawing.Size(91, 17);
        this.chkDispRpm.TabIndex = 6;
        this.chkDispRpm.Text = "Show Engine";
        this.chkDispRpm.UseVisualStyleBackColor = true;
        // 
        // chkDispTpsBar
        // 
        this.chkDispTpsBar.AutoSize = true;
        this.chkDispTpsBar.Location = new System.Drawing.Point(6, 97);
        this.chkDispTpsBar.Name = "chkDispTpsBar";
        this.chkDispTpsBar.Size = new System.Drawing.Size(114, 17);
        this.chkDispTpsBar.TabIndex = 5;
        this.chkDispTpsBar.Text = "Show Throttle Bar";
        this.chkDispTpsBar.UseVisualStyleBackColor = true;
        // 
        // chkDispTps
        // 
        this.chkDispTps.AutoSize = true;
        this.chkDispTps.Location = new System.Drawing.Point(178, 28);
        this.chkDispTps.Name = "chkDispTps";
        this.chkDispTps.Size = new System.Drawing.Size(69, 17);
        this.chkDispTps.TabIndex = 4;
        this.chkDispTps.Text = "Show TPS";
        this.chkDispTps.UseVisualStyleBackColor = true;
        // 
        // chkDispGear
        // 
        this.chkDispGear.AutoSize = true;
        this.chkDispGear.Location = new System.Drawing.Point(6, 28);
        this.chkDispGear.Name = "chkDispGear";
        this.chkDispGear.Size = new System.Drawing.Size(98, 17);
        this.chkDispGear.TabIndex = 3;
        this.chkDispGear.Text = "Show Gear Bar";
        this.chkDispGear.UseVisualStyleBackColor = true;
        // 
        // chkN1
        // 
        this.chkN1.AutoSize = true;
        this.chkN1.Location = new System.Drawing.Point(6, 74);
        this.chkN1.Name = "chkN1";
        this.chkN1.Size = new System.Drawing.Size(97, 17);
        this.chkN1.TabIndex = 2;
        this.chkN1.Text = "Show Wheel Rpm";
        this.chkN1.UseVisualStyleBackColor = true;
        // 
        // chkTime
        // 
        this.chkTime.AutoSize = true;
        this.chkTime.Location = new System.Drawing.Point(178, 51);
        this.chkTime.Name = "chkTime";
        this.chkTime.Size = new System.Drawing.Size(80, 17);
        this.chkTime.TabIndex = 0;
        this.chkTime.Text = "Show Time";
        this.chkTime.UseVisualStyleBackColor = true;
        // 
        // chkDistance
        // 
        this.chkDistance.AutoSize = true;
        this.chkDistance.Location = new System.Drawing.Point(6, 51);
        this.chkDistance.Name = "chkDistance";
        this.chkDistance.Size = new System.Drawing.Size(92, 17);
        this.chkDistance.TabIndex = 1;
        this.chkDistance.Text = "Show Distance";
        this.chkDistance.UseVisualStyleBackColor = true;
        // 
        // label3
        // 
        this.label3.Location = new System.Drawing.Point(9, 90);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(172, 15);
        this.label3.TabIndex = 5;
        this.label3.Text = "LAP START TIME";
        this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // lblMinSetTime
        // 
        this.lblMinSetTime.AutoSize = true;
        this.lblMinSetTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblMinSetTime.Location = new System.Drawing.Point(201, 49);
        this.lblMinSetTime.Name = "lblMinSetTime";
        this.lblMinSetTime.Size = new System.Drawing.Size(48, 13);
        this.lblMinSetTime.TabIndex = 6;
        this.lblMinSetTime.Text = "BEGINING";
        this.lblMinSetTime.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // label5
        // 
        this.label5.Location = new System.Drawing.Point(9, 49);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(172, 15);
        this.label5.TabIndex = 7;
        this.label5.Text = "EDITABLE RANGE         :";
        this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // lblMaxSetTime
        // 
        this.lblMaxSetTime.AutoSize = true;
        this.lblMaxSetTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblMaxSetTime.Location = new System.Drawing.Point(298, 49);
        this.lblMaxSetTime.Name = "lblMaxSetTime";
        this.lblMaxSetTime.Size = new System.Drawing.Size(41, 13);
        this.lblMaxSetTime.TabIndex = 8;
        this.lblMaxSetTime.Text = "END";
        this.lblMaxSetTime.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // lblCurSetTime
        // 
        this.lblCurSetTime.AutoSize = true;
        this.lblCurSetTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblCurSetTime.Location = new System.Drawing.Point(400, 49);
        this.lblCurSetTime.Name = "lblCurSetTime";
        this.lblCurSetTime.Size = new System.Drawing.Size(29, 13);
        this.lblCurSetTime.TabIndex = 9;
        this.lblCurSetTime.Text = "NOW";
        this.lblCurSetTime.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // lblMaxSetDistance
        // 
        this.lblMaxSetDistance.Location = new System.Drawing.Point(195, 70);
        this.lblMaxSetDistance.Name = "lblMaxSetDistance";
        this.lblMaxSetDistance.Size = new System.Drawing.Size(64, 14);
        this.lblMaxSetDistance.TabIndex = 10;
        this.lblMaxSetDistance.Text = "0";
        this.lblMaxSetDistance.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // lblCurDistance
        // 
        this.lblCurDistance.Location = new System.Drawing.Point(382, 70);
        this.lblCurDistance.Name = "lblCurDistance";
        this.lblCurDistance.Size = new System.Drawing.Size(64, 14);
        this.lblCurDistance.TabIndex = 11;
        this.lblCurDistance.Text = "0";
        this.lblCurDistance.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // lblMinSetDistance
        // 
        this.lblMinSetDistance.Location = new System.Drawing.Point(195, 90);
        this.lblMinSetDistance.Name = "lblMinSetDistance";
        this.lblMinSetDistance.Size = new System.Drawing.Size(64, 14);
        this.lblMinSetDistance.TabIndex = 12;
        this.lblMinSetDistance.Text = "0";
        this.lblMinSetDistance.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // lblDiffToMax
        // 
        this.lblDiffToMax.Location = new System.Drawing.Point(283, 90);
        this.lblDiffToMax.Name = "lblDiffToMax";
        this.lblDiffToMax.Size = new System.Drawing.Size(64, 14);
        this.lblDiffToMax.TabIndex = 13;
        this.lblDiffToMax.Text = "0";
        this.lblDiffToMax.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // label12
        // 
        this.label12.AutoSize = true;
        this.label12.Location = new System.Drawing.Point(18, 13);
        this.label12.Name = "label12";
        this.label12.Size = new System.Drawing.Size(69, 26);
        this.label12.TabIndex = 14;
        this.label12.Text = "Race Render 2\r\n        for MoTeC";
        // 
        // chkDispExtra
        // 
        this.chkDispExtra.AutoSize = true;
        this.chkDispExtra.Location = new System.Drawing.Point(178, 166);
        this.chkDispExtra.Name = "chkDispExtra";
        this.chkDispExtra.Size = new System.Drawing.Size(109, 17);
        this.chkDispExtra.TabIndex = 12;
        this.chkDispExtra.Text = ResourceStrings.LoadStringResource(1183619504);
        this.chkDispExtra.UseVisualStyleBackColor = true;
        // 
        // EditAmountForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(474, 337);
        this.Controls.Add(this.label12);
        this.Controls.Add(this.lblDiffToMax);
        this.Controls.Add(this.lblMinSetDistance);
        this.Controls.Add(this.lblMaxSetDistance);
        this.Controls.Add(this.lblCurDistance);
        this.Controls.Add(this.lblCurSetTime);
        this.Controls.Add(this.lblMaxSetTime);
        this.Controls.Add(this.lblMinSetTime);
        this.Controls.Add(this.label5);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.groupBox1);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnOK);
        this.Controls.Add(this.txtTime);
        this.Controls.Add(this.label1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.HelpButton = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "EditAmountForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Data Display Options";
        this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.OnHelpBtn);
        this.Load += new System.EventHandler(this.OnLoad);
        this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
	}

    public void Open( uint entry, uint keyIndex )
    {
        Overwritten = false;
        ValueChanged = false;
        uiEntry = entry;
        uiKeyIndex = keyIndex;
        bSuppressTextEvent = true;
        uint kind = BreakpointApi.GetKind( uiEntry );
        label12.Text = "TIME : " + BreakpointApi.GetDataDesc( uiEntry ) + ".";
        label12.Text += ResourceStrings.LoadStringResource( 1183587683 ) + BreakpointApi.GetKindName( kind );

        fMinSetTime = 0;
        uiMinIndex = uint.MaxValue;
        // The previous key exists only when the index is above zero and valid. For example,
        // keyIndex 3 gives uiMinIndex 2, while keyIndex 0 leaves uint.MaxValue.
        if( uiKeyIndex > 0 && uiKeyIndex != uint.MaxValue )
            uiMinIndex = uiKeyIndex - 1;
        // Called even when uiMinIndex is uint.MaxValue; the bound then takes whatever GetKeyTime
        // returns for that index.
        fMinSetTime = EntryLookup.GetKeyTime( uiEntry, uiMinIndex );

        if( uiKeyIndex == uint.MaxValue )
            lblMaxSetDistance.Text = "BEGINING OF LOG OR A BAD PACK INDEX";
        else
            lblMaxSetDistance.Text = ValueFormatter.FormatTime( fMinSetTime );

        fMaxSetTime = 0;
        uiMaxIndex = 0;
        // For example, keyIndex 3 gives uiMaxIndex 4. An invalid key index leaves 0.
        if( uiKeyIndex != uint.MaxValue )
            uiMaxIndex = uiKeyIndex + 1;
        // An index past the last key means there is no following key. For example, keyIndex 4 with
        // 5 keys gives 5 >= 5. The bound then comes from BusyState, and uiMaxIndex set to
        // uint.MaxValue makes btnOK_Click refuse times at or after it.
        if( uiMaxIndex >= EntryLookup.GetKeyCount( uiEntry ) )
        {
            uiMaxIndex = uint.MaxValue;
            fMaxSetTime = BusyState.GetTiming( 0 );
            lblCurDistance.Text = "END OF LOG";
        }
        else
        {
            fMaxSetTime = EntryLookup.GetKeyTime( uiEntry, uiMaxIndex );
            lblCurDistance.Text = ValueFormatter.FormatTime( fMaxSetTime );
        }
        txtTime.Text = ValueFormatter.FormatTime( EntryLookup.GetKeyTime( uiEntry, keyIndex ) );

        CheckBox[] chkboxList = { chkTime, chkN1, chkDispTps, chkDistance, chkDispG, 
            chkDispGear, chkAfr, chkDispN2, chkDispRpm, chkDispTpsBar, chkSpeed, 
            chkDispGpsAcq, chkDispExtra  };
        // With an invalid key index, every box is checked and locked. Otherwise every box is
        // cleared and enabled, so only the stored bits below turn boxes on.
        foreach( CheckBox chk in chkboxList )
        {
            if( keyIndex == uint.MaxValue )
            {
                chk.Enabled = false;
                chk.Checked = true;
            }
            else
            {
                chk.Enabled = true;
                chk.Checked = false;
            }
        }

        {
            // Load current settings
            EntryLookup.TariffFlags filter = ( EntryLookup.TariffFlags ) EntryLookup.GetFilter( uiEntry, keyIndex );
            // Each flag is tested with a bitwise AND; a nonzero result means the bit is set.
            if( ( filter & EntryLookup.TariffFlags.TIME ) > 0 )
            {
                chkTime.Checked = true;
            }
            if( ( filter & EntryLookup.TariffFlags.N1 ) > 0 )
            {
                chkN1.Checked = true;
            }
            if( ( filter & EntryLookup.TariffFlags.TPS ) > 0 )
            {
                chkDispTps.Checked = true;
            }
            if( ( filter & EntryLookup.TariffFlags.DISTANCE ) > 0 )
            {
                chkDistance.Checked = true;
            }
            if( ( filter & EntryLookup.TariffFlags.GMETER ) > 0 )
            {
                chkDispG.Checked = true;
            }
            if( ( filter & EntryLookup.TariffFlags.GEAR ) > 0 )
            {
                chkDispGear.Checked = true;
            }
            if( ( filter & EntryLookup.TariffFlags.AFR ) > 0 )
            {
                chkAfr.Checked = true;
            }
            if( ( filter & EntryLookup.TariffFlags.N2 ) > 0 )
            {
                chkDispN2.Checked = true;
            }
            if( ( filter & EntryLookup.TariffFlags.RPM ) > 0 )
            {
                chkDispRpm.Checked = true;
            }
            if( ( filter & EntryLookup.TariffFlags.TPSBAR ) > 0 )
            {
                chkDispTpsBar.Checked = true;
            }
            if( ( filter & EntryLookup.TariffFlags.SPEED ) > 0 )
            {
                chkSpeed.Checked = true;
            }
            if( ( filter & EntryLookup.TariffFlags.GPSACQ ) > 0 )
            {
                chkDispGpsAcq.Checked = true;
            }
            if( ( filter & EntryLookup.TariffFlags.EXTRA ) > 0 )
            {
                chkDispExtra.Checked = true;
            }

            // Fills the difference labels once, because the time box was filled while text events
            // were suppressed.
            UpdateLabel();

            // Cleared last, so later typing refreshes the labels.
            bSuppressTextEvent = false;
        }
    }

    /// <summary>
    /// Both bounds are exclusive: a time equal to either bound counts as out of range and blanks
    /// both labels. For example, with min 10, max 20 and typed 12.5, the labels show 2.5 and 7.5,
    /// formatted by FormatTime. The lower difference is also blank when there is no valid key
    /// index.
    /// </summary>
    private void UpdateLabel()
    {
        float time = ValueFormatter.ParseTime(txtTime.Text);
        bool bOutOfRange = false;
        if( time <= fMinSetTime || time >= fMaxSetTime )
        {
            bOutOfRange = true;
        }
        
        if( bOutOfRange == false && uiKeyIndex != uint.MaxValue )
        {
            lblMinSetDistance.Text = ValueFormatter.FormatTime(time - fMinSetTime);
        }
        else
        {
            lblMinSetDistance.Text = string.Empty;
        }
        
        if( bOutOfRange == false )
        {
            lblDiffToMax.Text = ValueFormatter.FormatTime(fMaxSetTime - time);
        }
        else
        {
            lblDiffToMax.Text = string.Empty;
        }
    }

    private void OnHelpBtn( object sender, CancelEventArgs e )
    {
        AppHelper.OpenLink( ResourceStrings.LoadStringResource( 1183612224 ) );
        // Cancelling the event keeps the form out of its context-help mode after the link is
        // opened.
        e.Cancel = true;
    }

	private void btnCancel_Click( object sender, System.EventArgs e )
    {
        DialogResult = DialogResult.Cancel;
        // Hides rather than closes, so the caller reads DialogResult.Cancel from the same
        // instance.
        Hide();
	}

	private void btnOK_Click( object sender, System.EventArgs e )
	{
        float fTimeEntered = ValueFormatter.ParseTime(txtTime.Text);
		// Negative parsed times are clamped to 0 before any comparison.
		if( fTimeEntered < 0 )
			fTimeEntered = 0;

		ValueChanged = false;
		Overwritten = false;
		// Bounds are checked and the time is written only when it differs from the stored key
		// time; the flags below are written in every case that reaches them.
		if( fTimeEntered != EntryLookup.GetKeyTime( uiEntry, uiKeyIndex ) )
		{
			ValueChanged = true;

            // At or past the upper bound: if there is no following key, the user is warned and the
            // dialog stays open. Otherwise the user must confirm removal, and Yes sets Overwritten
            // and continues to the write.
            if( fTimeEntered >= fMaxSetTime )
			{
				if( uiMaxIndex == uint.MaxValue )
				{
                    MessageBox.Show( "Track Overlay should not go past the END of Log",
                        "Alert",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning ); 
					return;
				}

                DialogResult res = MessageBox.Show( "Do you want the Track Overlay to be removed?", "Warning: Removing Track Overlay",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question );
				if( res != DialogResult.Yes )
					return;
				else
					Overwritten = true;
			}
			else if( ( uiKeyIndex != uint.MaxValue ) && ( fTimeEntered <= fMinSetTime ) )
			{
				// Only reached for a valid key index. With no previous key, the user is warned and
				// the dialog stays open.
				if( uiMinIndex == uint.MaxValue )
				{
					MessageBox.Show( "Track Overlay should not go past the BEGINING of Log",
						"Alert",
						MessageBoxButtons.OK, MessageBoxIcon.Warning ); 
					return;
				}

                DialogResult res = MessageBox.Show( "Do you want the Track Overlay to be removed?", "Warning: Removing Track Overlay",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question );
				if( res != DialogResult.Yes )
					return;
				else
					Overwritten = true;
			}

            // A nonzero return means failure. It is reported, but the flag write and close still
            // happen.
            if( EntryLookup.SetPackTime( uiEntry, uiKeyIndex, fTimeEntered ) != 0 )
            {
                ErrorReporter.ReportLastError();
            }
		}

		// Packs the checkboxes into a flag mask, the reverse of the mapping in Open.
		EntryLookup.TariffFlags flt = 0;

		if( chkTime.Checked == true )
		{
			flt |= EntryLookup.TariffFlags.TIME;
		}
        if( chkDispTps.Checked == true )
		{
			flt |= EntryLookup.TariffFlags.TPS;
		}
		if( chkN1.Checked == true )
		{
			flt |= EntryLookup.TariffFlags.N1;
		}
		if( chkDistance.Checked == true )
		{
			flt |= EntryLookup.TariffFlags.DISTANCE;
		}
		if( chkDispGear.Checked == true )
		{
			flt |= EntryLookup.TariffFlags.GEAR;
		}
		if( chkSpeed.Checked == true )
		{
			flt |= EntryLookup.TariffFlags.SPEED;
		}
		if( chkDispG.Checked == true )
		{
			flt |= EntryLookup.TariffFlags.GMETER;
		}
		if( chkAfr.Checked == true )
		{
			flt |= EntryLookup.TariffFlags.AFR;
		}
		if( chkDispN2.Checked == true )
		{
			flt |= EntryLookup.TariffFlags.N2;
		}
		if( chkDispRpm.Checked == true )
		{
			flt |= EntryLookup.TariffFlags.RPM;
		}
		if( chkDispTpsBar.Checked == true )
		{
			flt |= EntryLookup.TariffFlags.TPSBAR;
		}
		if( chkDispGpsAcq.Checked == true )
		{
			flt |= EntryLookup.TariffFlags.GPSACQ;
		}
		if( chkDispExtra.Checked == true )
		{
			flt |= EntryLookup.TariffFlags.EXTRA;
		}

		// A nonzero result is reported, yet the dialog still closes with OK.
		if( EntryLookup.SetFilter( uiEntry, uiKeyIndex, (uint)flt, 1 ) != 0 )
		{
			ErrorReporter.ReportLastError();
		}

        DialogResult = DialogResult.OK;
        Hide();
	}

    private void txtTime_KeyPress( object sender, KeyPressEventArgs e )
    {
        char pressedKey = e.KeyChar;
        int nChars = txtTime.Text.Length;
        // Character 8 is backspace and always passes through.
        if( pressedKey == 8 )
            return;

        // Digits, '.' and ',' always pass. ':' passes only when the box already has text, judged
        // by total length rather than caret position. Any other key gets '\0', so its character is
        // not entered.
        if( ( !Char.IsDigit( pressedKey ) ) && pressedKey != '.' && pressedKey != ',' )
        {
            if( pressedKey != ':' || nChars <= 0 )
            {
                e.KeyChar = '\0';
            }
        }
    }

    private void txtTime_KeyDown( object sender, KeyEventArgs e )
    {
        // Enter and Escape call the button handlers directly with null event args; neither handler
        // reads them.
        if( e.KeyCode == Keys.Return || e.KeyCode == Keys.Return )
        {
            btnOK_Click( sender, null );
        }
        else if( e.KeyCode == Keys.Escape )
        {
            btnCancel_Click( sender, null );
        }
    }

    private void txtTime_TextChanged( object sender, EventArgs e )
    {
        if( bSuppressTextEvent )
            return;

        UpdateLabel();
    }

    private void OnLoad( object sender, EventArgs e )
    {
    }
}
