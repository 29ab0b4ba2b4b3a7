/*
 * Edits the image-level parameters of one device in a borderless form. LoadParameters reads the
 * device's parameter block and its device info from Core.BreakpointApi into ImageParamData and
 * ObjectInfo, then fills the controls. Each control handler writes one field of ImageParamData and
 * calls CommitParameters, which saves undo state, marks the main form modified and sends the whole
 * struct back to the device. The Initializing flag stops handlers from committing while the code
 * itself is setting control values. The mode and output-type combos map display strings to byte
 * codes in both directions, so their item strings must stay identical in every switch.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed partial class ImageParamDialog : Form
{

    /// <summary>
    /// Mirrors the native parameter block byte for byte, so field order, Pack = 8 and the Unicode
    /// 64-char Field array must not change, or PtrToStructure and the write-back will read or write
    /// the wrong offsets.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 8, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public struct EImageParamStruct
    {
        /// <summary>
        /// Channel name as a fixed 64-char buffer; a zero first char is treated as "unassigned" by
        /// every reader and writer here.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] Field;
        public double MinInput;
        public double MaxInput;
        public double MinOutput;
        public double MaxOutput;
        public byte Mode;
        public byte OutputType;
        /// <summary>
        /// Flash interval in tenths of a second, for example 15 means 1.5 s, and 0 means no
        /// flashing.
        /// </summary>
        public byte FlashInterval;
        public byte Reserved1;
        public uint Reserved2;
    }

    private IContainer components;
    private ComboBox cmbField;
    private Label lblField;
    private ComboBox cmbMode;
    private Label lblMode;
    private ToolTip ctlToolTip;
    private NumericUpDown nudMinInput;
    private NumericUpDown nudMaxInput;
    private NumericUpDown nudMaxOutput;
    private NumericUpDown nudMinOutput;
    private Label lblInputLow;
    private Label lblInputHigh;
    private Label lblInput;
    private Label lblOutput;
    private Label lblRange;
    private ComboBox cmbOutputType;
    private Label lblOutputType;
    private Label lblFlash;
    private NumericUpDown nudFlashInterval;
    private Label lblFlashTip;
    /// <summary>
    /// Device id the dialog edits; it stays uint.MaxValue until LoadParameters sets it.
    /// </summary>
    private uint _Device = uint.MaxValue;
    /// <summary>
    /// While true, every change handler and CommitParameters return at once, so programmatic
    /// control updates are never sent to the device.
    /// </summary>
    private bool Initializing = false;
    private MainForm _Main;
    private DeviceHostForm _Host;
    private EImageParamStruct ImageParamData;
    private Core.BreakpointApi.DeviceInfo ObjectInfo;

    public ImageParamDialog(MainForm pMain, DeviceHostForm pHost)
    {
        _Main = pMain;
        _Host = pHost;

        InitializeComponent();
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Decimal bounds use the int[] layout {lo, mid, hi, flags}: a flags value of -2147483648 sets
    /// the sign bit, giving -999999 or -360, and 65536 sets scale 1, so the flash increment is 0.1.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.cmbField = new System.Windows.Forms.ComboBox();
        this.lblField = new System.Windows.Forms.Label();
        this.cmbMode = new System.Windows.Forms.ComboBox();
        this.lblMode = new System.Windows.Forms.Label();
        this.ctlToolTip = new System.Windows.Forms.ToolTip(this.components);
        this.nudMinInput = new System.Windows.Forms.NumericUpDown();
        this.nudMaxInput = new System.Windows.Forms.NumericUpDown();
        this.nudMaxOutput = new System.Windows.Forms.NumericUpDown();
        this.nudMinOutput = new System.Windows.Forms.NumericUpDown();
        this.cmbOutputType = new System.Windows.Forms.ComboBox();
        this.lblInputLow = new System.Windows.Forms.Label();
        this.lblInputHigh = new System.Windows.Forms.Label();
        this.lblInput = new System.Windows.Forms.Label();
        this.lblOutput = new System.Windows.Forms.Label();
        this.lblRange = new System.Windows.Forms.Label();
        this.lblOutputType = new System.Windows.Forms.Label();
        this.lblFlash = new System.Windows.Forms.Label();
        this.nudFlashInterval = new System.Windows.Forms.NumericUpDown();
        this.lblFlashTip = new System.Windows.Forms.Label();
        ((System.ComponentModel.ISupportInitialize)(this.nudMinInput)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.nudMaxInput)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.nudMaxOutput)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.nudMinOutput)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.nudFlashInterval)).BeginInit();
        this.SuspendLayout();
        this.cmbField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbField.FormattingEnabled = true;
        this.cmbField.Location = new System.Drawing.Point(48, 31);
        this.cmbField.Name = "cmbField";
        this.cmbField.Size = new System.Drawing.Size(198, 21);
        this.cmbField.TabIndex = 8;
        this.ctlToolTip.SetToolTip(this.cmbField, "Output Channel Name");
        this.cmbField.SelectedIndexChanged += new System.EventHandler(this.cmbField_SelectedIndexChanged);
        this.lblField.Location = new System.Drawing.Point(6, 34);
        this.lblField.Name = "lblField";
        this.lblField.Size = new System.Drawing.Size(36, 15);
        this.lblField.TabIndex = 7;
        this.lblField.Text = "Pin:";
        this.lblField.TextAlign = System.Drawing.ContentAlignment.TopRight;
        this.cmbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbMode.FormattingEnabled = true;
        this.cmbMode.Location = new System.Drawing.Point(84, 4);
        this.cmbMode.Name = "cmbMode";
        this.cmbMode.Size = new System.Drawing.Size(162, 21);
        this.cmbMode.TabIndex = 10;
        this.ctlToolTip.SetToolTip(this.cmbMode, "Output level to desired channel");
        this.cmbMode.SelectedIndexChanged += new System.EventHandler(this.cmbMode_SelectedIndexChanged);
        this.lblMode.Location = new System.Drawing.Point(7, 7);
        this.lblMode.Name = "lblMode";
        this.lblMode.Size = new System.Drawing.Size(71, 15);
        this.lblMode.TabIndex = 9;
        this.lblMode.Text = "Output Level:";
        this.lblMode.TextAlign = System.Drawing.ContentAlignment.TopRight;
        this.nudMinInput.DecimalPlaces = 2;
        this.nudMinInput.Location = new System.Drawing.Point(57, 106);
        this.nudMinInput.Maximum = new decimal(new int[] {
        999999,
        0,
        0,
        0});
        this.nudMinInput.Minimum = new decimal(new int[] {
        999999,
        0,
        0,
        -2147483648});
        this.nudMinInput.Name = "nudMinInput";
        this.nudMinInput.Size = new System.Drawing.Size(70, 20);
        this.nudMinInput.TabIndex = 15;
        this.ctlToolTip.SetToolTip(this.nudMinInput, "Input Scale Minimum");
        this.nudMinInput.ValueChanged += new System.EventHandler(this.nudMinInput_ValueChanged);
        this.nudMaxInput.DecimalPlaces = 2;
        this.nudMaxInput.Location = new System.Drawing.Point(156, 106);
        this.nudMaxInput.Maximum = new decimal(new int[] {
        999999,
        0,
        0,
        0});
        this.nudMaxInput.Minimum = new decimal(new int[] {
        999999,
        0,
        0,
        -2147483648});
        this.nudMaxInput.Name = "nudMaxInput";
        this.nudMaxInput.Size = new System.Drawing.Size(70, 20);
        this.nudMaxInput.TabIndex = 16;
        this.ctlToolTip.SetToolTip(this.nudMaxInput, "Input Scale Maximum");
        this.nudMaxInput.ValueChanged += new System.EventHandler(this.nudMaxInput_ValueChanged);
        this.nudMaxOutput.DecimalPlaces = 2;
        this.nudMaxOutput.Location = new System.Drawing.Point(156, 132);
        this.nudMaxOutput.Maximum = new decimal(new int[] {
        360,
        0,
        0,
        0});
        this.nudMaxOutput.Minimum = new decimal(new int[] {
        360,
        0,
        0,
        -2147483648});
        this.nudMaxOutput.Name = "nudMaxOutput";
        this.nudMaxOutput.Size = new System.Drawing.Size(70, 20);
        this.nudMaxOutput.TabIndex = 18;
        this.ctlToolTip.SetToolTip(this.nudMaxOutput, "Output % Raneg Maximum");
        this.nudMaxOutput.ValueChanged += new System.EventHandler(this.nudMaxOutput_ValueChanged);
        this.nudMinOutput.DecimalPlaces = 2;
        this.nudMinOutput.Location = new System.Drawing.Point(57, 132);
        this.nudMinOutput.Maximum = new decimal(new int[] {
        360,
        0,
        0,
        0});
        this.nudMinOutput.Minimum = new decimal(new int[] {
        360,
        0,
        0,
        -2147483648});
        this.nudMinOutput.Name = "nudMinOutput";
        this.nudMinOutput.Size = new System.Drawing.Size(70, 20);
        this.nudMinOutput.TabIndex = 17;
        this.ctlToolTip.SetToolTip(this.nudMinOutput, "Output % Range Minimum");
        this.nudMinOutput.ValueChanged += new System.EventHandler(this.nudMinOutput_ValueChanged);
        this.cmbOutputType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmbOutputType.FormattingEnabled = true;
        this.cmbOutputType.Location = new System.Drawing.Point(80, 164);
        this.cmbOutputType.Name = "cmbOutputType";
        this.cmbOutputType.Size = new System.Drawing.Size(166, 21);
        this.cmbOutputType.TabIndex = 25;
        this.ctlToolTip.SetToolTip(this.cmbOutputType, "Output Dutycycle to LED or solid output");
        this.cmbOutputType.SelectedIndexChanged += new System.EventHandler(this.cmbOutputType_SelectedIndexChanged);
        this.lblInputLow.Location = new System.Drawing.Point(54, 88);
        this.lblInputLow.Name = "lblInputLow";
        this.lblInputLow.Size = new System.Drawing.Size(39, 15);
        this.lblInputLow.TabIndex = 19;
        this.lblInputLow.Text = "Min";
        this.lblInputLow.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        this.lblInputHigh.Location = new System.Drawing.Point(153, 88);
        this.lblInputHigh.Name = "lblInputHigh";
        this.lblInputHigh.Size = new System.Drawing.Size(39, 15);
        this.lblInputHigh.TabIndex = 20;
        this.lblInputHigh.Text = "Max";
        this.lblInputHigh.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        this.lblInput.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblInput.Location = new System.Drawing.Point(12, 108);
        this.lblInput.Name = "lblInput";
        this.lblInput.Size = new System.Drawing.Size(39, 15);
        this.lblInput.TabIndex = 21;
        this.lblInput.Text = "Input:";
        this.lblInput.TextAlign = System.Drawing.ContentAlignment.TopRight;
        this.lblOutput.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblOutput.Location = new System.Drawing.Point(4, 134);
        this.lblOutput.Name = "lblOutput";
        this.lblOutput.Size = new System.Drawing.Size(47, 15);
        this.lblOutput.TabIndex = 22;
        this.lblOutput.Text = "Output:";
        this.lblOutput.TextAlign = System.Drawing.ContentAlignment.TopRight;
        this.lblRange.Location = new System.Drawing.Point(10, 68);
        this.lblRange.Name = "lblRange";
        this.lblRange.Size = new System.Drawing.Size(128, 15);
        this.lblRange.TabIndex = 23;
        this.lblRange.Text = "Range";
        this.lblOutputType.Location = new System.Drawing.Point(3, 167);
        this.lblOutputType.Name = "lblOutputType";
        this.lblOutputType.Size = new System.Drawing.Size(71, 15);
        this.lblOutputType.TabIndex = 24;
        this.lblOutputType.Text = "Output Type:";
        this.lblOutputType.TextAlign = System.Drawing.ContentAlignment.TopRight;
        this.lblFlash.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblFlash.Location = new System.Drawing.Point(12, 197);
        this.lblFlash.Name = "lblFlash";
        this.lblFlash.Size = new System.Drawing.Size(39, 15);
        this.lblFlash.TabIndex = 27;
        this.lblFlash.Text = "Flash:";
        this.lblFlash.TextAlign = System.Drawing.ContentAlignment.TopRight;
        this.nudFlashInterval.DecimalPlaces = 2;
        this.nudFlashInterval.Increment = new decimal(new int[] {
        1,
        0,
        0,
        65536});
        this.nudFlashInterval.Location = new System.Drawing.Point(57, 195);
        this.nudFlashInterval.Maximum = new decimal(new int[] {
        5,
        0,
        0,
        0});
        this.nudFlashInterval.Name = "nudFlashInterval";
        this.nudFlashInterval.Size = new System.Drawing.Size(49, 20);
        this.nudFlashInterval.TabIndex = 26;
        this.ctlToolTip.SetToolTip(this.nudFlashInterval, "Seconds between on and off");
        this.nudFlashInterval.ValueChanged += new System.EventHandler(this.nudFlashTime_ValueChanged);
        this.lblFlashTip.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblFlashTip.Location = new System.Drawing.Point(112, 197);
        this.lblFlashTip.Name = "lblFlashTip";
        this.lblFlashTip.Size = new System.Drawing.Size(80, 15);
        this.lblFlashTip.TabIndex = 28;
        this.lblFlashTip.Text = "Stay on";
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(258, 226);
        this.Controls.Add(this.lblFlashTip);
        this.Controls.Add(this.lblFlash);
        this.Controls.Add(this.nudFlashInterval);
        this.Controls.Add(this.cmbOutputType);
        this.Controls.Add(this.lblOutputType);
        this.Controls.Add(this.lblRange);
        this.Controls.Add(this.lblOutput);
        this.Controls.Add(this.lblInput);
        this.Controls.Add(this.lblInputHigh);
        this.Controls.Add(this.lblInputLow);
        this.Controls.Add(this.nudMaxOutput);
        this.Controls.Add(this.nudMinOutput);
        this.Controls.Add(this.nudMaxInput);
        this.Controls.Add(this.nudMinInput);
        this.Controls.Add(this.cmbMode);
        this.Controls.Add(this.lblMode);
        this.Controls.Add(this.cmbField);
        this.Controls.Add(this.lblField);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FormImageLevelEditor";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "FormImageLevelEditor";
        this.Load += new System.EventHandler(this.FormImageLevelEditor_Load);
        ((System.ComponentModel.ISupportInitialize)(this.nudMinInput)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.nudMaxInput)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.nudMaxOutput)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.nudMinOutput)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.nudFlashInterval)).EndInit();
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Must run before the user edits anything, because CommitParameters sends to _Device and
    /// relies on ImageParamData holding the device's real values. If either native read returns
    /// null, the error is reported and the controls are left as they were.
    /// </summary>
    public void LoadParameters(uint pDevice)
    {
        _Device = pDevice;
        IntPtr si = Core.BreakpointApi.GetElementParams(_Device);
        if (si == IntPtr.Zero)
        {
            Core.ErrorReporter.ReportLastError();
            return;
        }

        ImageParamData = (EImageParamStruct)System.Runtime.InteropServices.Marshal.PtrToStructure(si, typeof(EImageParamStruct));
        IntPtr p = Core.BreakpointApi.GetDeviceInfo(_Device);
        if (p == IntPtr.Zero)
        {
            Core.ErrorReporter.ReportLastError();
            return;
        }
        ObjectInfo = (Core.BreakpointApi.DeviceInfo)System.Runtime.InteropServices.Marshal.PtrToStructure(p, typeof(Core.BreakpointApi.DeviceInfo));

        // Set only after both reads succeed; everything from here to the reset below fills
        // controls without firing commits.
        Initializing = true;

        uint SourceIndex = ObjectInfo.ChannelIndex;
        cmbMode.Items.Clear();
        cmbMode.Items.Add("None");
        cmbMode.Items.Add("Image Level");
        cmbMode.Items.Add("Image % (%)");
        cmbMode.Items.Add("Image LED (%)");

        switch ((InputMode)ImageParamData.Mode)
        {
            case InputMode.None:
            default:
                cmbMode.SelectedItem = "None";
                break;
            case InputMode.ImageLevel:
                cmbMode.SelectedItem = "Image Level";
                break;
            case InputMode.ImagePercent:
                cmbMode.SelectedItem = "Image % (%)";
                break;
            case InputMode.ImageLed:
                cmbMode.SelectedItem = "Image LED (%)";
                break;
        }
        ComboBox[] Channels = new ComboBox[] { this.cmbField };

        foreach (ComboBox C in Channels)
        {
            C.Items.Clear();
            C.Items.Add("- No Assign -");
        }

        // The value 0xFF in ChannelIndex means there is no source to list fields from, so only "-
        // No Assign -" is offered.
        if (SourceIndex != 0xFF)
        {
            string FieldName;
            // Asks for up to 128 field names, stops at the first negative error code and skips
            // empty names, so list positions do not match field indices.
            for (uint i = 0; i < 128; i++)
            {
                FieldName = Core.FieldResolver.GetFieldName(SourceIndex, i, 1);
                if (Core.ErrorReporter.GetLastErrorCode() < 0)
                    break;
                if (FieldName == null || FieldName.Length < 1)
                    continue;
                foreach (ComboBox C in Channels)
                {
                    C.Items.Add(FieldName);
                }
            }
        }
        if (ImageParamData.Field[0] == 0)
        {
            this.cmbField.SelectedItem = "- No Assign -";
        }
        else
        {
            this.cmbField.SelectedItem = Core.CharsToString(ImageParamData.Field);
        }
        Core.SetNumericValue(this.nudMinInput, (decimal)ImageParamData.MinInput);
        Core.SetNumericValue(this.nudMaxInput, (decimal)ImageParamData.MaxInput);
        Core.SetNumericValue(this.nudMinOutput, (decimal)ImageParamData.MinOutput);
        Core.SetNumericValue(this.nudMaxOutput, (decimal)ImageParamData.MaxOutput);
        // Converts tenths back to seconds, e.g. a stored 15 shows as 1.50.
        Core.SetNumericValue(this.nudFlashInterval, (decimal)ImageParamData.FlashInterval / (new decimal(10)));
        Initializing = false;
        // Runs after Initializing is cleared, but it sets the flag again itself, so its combo
        // changes still do not commit.
        UpdateModeControls();
        ValidateField();
    }

    /// <summary>
    /// Enables or hides the controls that the current mode uses and rebuilds the output-type list.
    /// It saves and restores Initializing instead of clearing it, so it is harmless when called
    /// from a handler or during loading.
    /// </summary>
    private void UpdateModeControls()
    {
        bool OriginalInit = Initializing;
        Initializing = true;
        bool UsesMinInput = false, UsesMaxInput = false, UsesOutput = false;
        lblInputLow.Text = "Min";
        lblInputHigh.Text = "Max";
        lblField.Visible = true;
        cmbField.Visible = true;
        switch ((InputMode)ImageParamData.Mode)
        {
            // Covers None and any unknown mode byte: no inputs or outputs are used and the pin
            // selector is hidden.
            default:
                UsesMaxInput = false;
                UsesOutput = false;
                UsesMinInput = false;
                lblField.Visible = false;
                cmbField.Visible = false;
                break;
            case InputMode.ImageLevel:
                UsesMinInput = true;
                UsesOutput = true;
                UsesMaxInput = true;
                break;
            case InputMode.ImagePercent:
                UsesMinInput = false;
                UsesOutput = true;
                UsesMaxInput = true;
                lblInputHigh.Text = "Value:";
                break;
            case InputMode.ImageLed:
                UsesMinInput = true;
                UsesOutput = true;
                UsesMaxInput = false;
                lblInputLow.Text = "Index:";
                break;
        }
        nudMinInput.Enabled = UsesMinInput;
        lblInputLow.Visible = UsesMinInput;
        nudMaxInput.Enabled = UsesMaxInput;
        lblInputHigh.Visible = UsesMaxInput;
        lblInput.Enabled = (UsesMinInput || UsesMaxInput);
        lblRange.Enabled = (UsesOutput || UsesMinInput || UsesMaxInput);
        nudMinOutput.Enabled = UsesOutput;
        nudMaxOutput.Enabled = UsesOutput;
        lblOutput.Enabled = UsesOutput;
        cmbOutputType.Items.Clear();
        // With no output the list holds only "N/A", so a stored output type other than None has no
        // matching item to select.
        if (!UsesOutput)
        {
            cmbOutputType.Items.Add("N/A");
        }
        else
        {
            cmbOutputType.Items.Add("Level");
            cmbOutputType.Items.Add("Brightness(%)");
            cmbOutputType.Items.Add("Tri-Colors");
            cmbOutputType.Items.Add("Speed (%)");
        }
        switch ((OutputKind)ImageParamData.OutputType)
        {
            default:
                cmbOutputType.SelectedItem = "N/A";
                break;
            case OutputKind.OutputLevel:
                cmbOutputType.SelectedItem = "Level";
                break;
            case OutputKind.OutputPercent:
                cmbOutputType.SelectedItem = "Brightness(%)";
                break;
            case OutputKind.OutputColorBytes:
                cmbOutputType.SelectedItem = "Tri-Colors";
                break;
            case OutputKind.OutputEffectSpeed:
                cmbOutputType.SelectedItem = "Speed (%)";
                break;
        }
        // Labels the flash behaviour: 0 stays on, exactly 10 (1.0 s) is shown as a toggle, and any
        // other value is described as on/off after the interval.
        if (ImageParamData.FlashInterval == 0)
        {
            this.lblFlashTip.Text = "Stay on";
        }else if (ImageParamData.FlashInterval == 10)
        {
            this.lblFlashTip.Text = "Toggle On/Off";
        }else
        {
            this.lblFlashTip.Text = "On/Off after interval";
        }
        Initializing = OriginalInit;
        // Pending window messages run here after Initializing has been restored, so any event they
        // raise is handled as a user change.
        Application.DoEvents();
        return;
    }
    /// <summary>
    /// Turns the pin label red when no field is stored, when the device has no source (0xFF), or
    /// when the stored name is not found by FindFieldIndex for that channel; otherwise the label
    /// gets the normal text colour.
    /// </summary>
    private void ValidateField()
    {
        bool IsValid = false;
        if (ImageParamData.Field[0] == 0)
        {
            IsValid = false;
        }
        else if (ObjectInfo.ChannelIndex == 0xFF)
        {
            IsValid = false;
        }
        else
        {
            uint Index = Core.FieldResolver.FindFieldIndex(ObjectInfo.ChannelIndex, Core.CharsToString(ImageParamData.Field));
            IsValid = Index != uint.MaxValue;
        }

        if (IsValid)
        {
            lblField.ForeColor = SystemColors.ControlText;
            return;
        }
        lblField.ForeColor = Color.Red;
    }

    /// <summary>
    /// Any unrecognised text, including no selection, maps to None; the controls are refreshed
    /// before the commit so the visible layout matches the mode being sent.
    /// </summary>
    private void cmbMode_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (Initializing)
            return;

        string Mode = "";
        if (cmbMode.SelectedItem != null)
            Mode = cmbMode.SelectedItem.ToString();

        switch (Mode)
        {
            case "None":
            default:
                ImageParamData.Mode = (byte)InputMode.None;
                break;
            case "Image Level":
                ImageParamData.Mode = (byte)InputMode.ImageLevel;
                break;
            case "Image % (%)":
                ImageParamData.Mode = (byte)InputMode.ImagePercent;
                break;
            case "Image LED (%)":
                ImageParamData.Mode = (byte)InputMode.ImageLed;
                break;
        }
        UpdateModeControls();

        CommitParameters();
    }
    private void cmbField_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (Initializing)
            return;

        string NewValue = "";
        if (cmbField.SelectedItem != null)
            NewValue = cmbField.SelectedItem.ToString();

        // Only the first char is zeroed; the old name may remain after it, but readers treat
        // Field[0] == 0 as empty.
        if (NewValue == "N/A" || NewValue == "- No Assign -")
            ImageParamData.Field[0] = (char)0;
        else
            Core.StringToChars(NewValue, ref ImageParamData.Field);

        CommitParameters();
        return;
    }
    private void nudMinInput_ValueChanged(object sender, EventArgs e)
    {
        if (Initializing)
            return;

        ImageParamData.MinInput = (double)nudMinInput.Value;
        CommitParameters();
    }
    private void nudMaxInput_ValueChanged(object sender, EventArgs e)
    {
        if (Initializing)
            return;

        ImageParamData.MaxInput = (double)nudMaxInput.Value;
        CommitParameters();
    }
    private void nudMinOutput_ValueChanged(object sender, EventArgs e)
    {
        if (Initializing)
            return;

        ImageParamData.MinOutput = (double)nudMinOutput.Value;
        CommitParameters();
    }
    private void nudMaxOutput_ValueChanged(object sender, EventArgs e)
    {
        if (Initializing)
            return;

        ImageParamData.MaxOutput = (double)nudMaxOutput.Value;
        CommitParameters();
    }
    private void cmbOutputType_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (Initializing)
            return;

        string Type = "";

        if (cmbOutputType.SelectedItem != null)
            Type = cmbOutputType.SelectedItem.ToString();

        switch (Type)
        {
            default:
            case "N/A":
                ImageParamData.OutputType = (byte)OutputKind.None;
                break;
            case "Level":
                ImageParamData.OutputType = (byte)OutputKind.OutputLevel;
                break;
            case "Brightness(%)":
                ImageParamData.OutputType = (byte)OutputKind.OutputPercent;
                break;
            case "Tri-Colors":
                ImageParamData.OutputType = (byte)OutputKind.OutputColorBytes;
                break;
            case "Speed (%)":
                ImageParamData.OutputType = (byte)OutputKind.OutputEffectSpeed;
                break;
        }
        CommitParameters();
    }
    private void nudFlashTime_ValueChanged(object sender, EventArgs e)
    {
        if (Initializing)
            return;
        // Stores seconds as tenths with truncation: 2.55 becomes 25.5, cast to byte 25. The
        // control's 0 to 5 range keeps the result between 0 and 50, within a byte.
        // UpdateModeControls then refreshes the flash description.
        ImageParamData.FlashInterval = (byte)(this.nudFlashInterval.Value * (new decimal(10)));
        UpdateModeControls();
        CommitParameters();
    }

    /// <summary>
    /// Public, so callers outside the dialog can push ImageParamData too; it does nothing while
    /// Initializing is set.
    /// </summary>
    public void CommitParameters()
    {
        if (Initializing)
            return;

        // Undo state is saved before the new values are sent.
        Core.BusyState.SaveUndoState();
        _Main.SetModified(true);
        ValidateField();

        // The whole struct is marshalled to unmanaged memory, passed to SetElementParams and freed
        // right after the call, so the device always receives every field, not just the one that
        // changed.
        IntPtr si = Core.StructToHGlobal((ImageParamData));
        Core.BreakpointApi.SetElementParams(_Device, si);
        System.Runtime.InteropServices.Marshal.FreeHGlobal(si);
        _Main.RefreshView();
    }
    private void FormImageLevelEditor_Load(object sender, EventArgs e)
    {
        return;
    }
}
