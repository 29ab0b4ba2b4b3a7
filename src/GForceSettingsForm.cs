/*
 * Edits the settings of one plotted element: two data-field choices, two ranges, line, axis and
 * shadow colors, two sizes and a byte of option bits. LoadParams copies the element's native
 * parameter block and device info into managed structs and fills the controls while the shared
 * `updating` flag is set. Each control handler then changes the cached struct and calls
 * SaveParams, which takes an undo snapshot, marks the document modified and folds the axes and
 * shadow checkboxes into the top bytes of their colors. It then marshals the whole struct back to
 * the element and refreshes the main view. Until LoadParams runs, elementId stays at
 * uint.MaxValue, so any save goes to that id.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
public sealed class GForceSettingsForm : Form
{
    /// <summary>
    /// Re-entrancy guard shared by every handler. It is raised whenever code, not the user, changes
    /// a control, so the resulting events do not trigger a second SaveParams.
    /// </summary>
    private bool updating;

    private MainForm mainForm;

    /// <summary>
    /// Working copy of the element's parameters. Handlers edit single fields, and SaveParams always
    /// sends the whole struct.
    /// </summary>
    private GForceSettingsForm.GForceParamStruct parameters;

    /// <summary>
    /// Only ChannelIndex is read from this, to decide which field names to list.
    /// </summary>
    private Core.BreakpointApi.DeviceInfo deviceInfo;

    private IContainer components;

    private Label labelFieldX;
    private Label labelFieldY;
    private ComboBox comboFieldX;
    private ComboBox comboFieldY;
    private Label labelRangeX;
    private Label labelRangeY;
    private NumericUpDown numericRangeX;
    private NumericUpDown numericRangeY;
    private PictureBox pictureLineColor;
    private PictureBox pictureAxisColor;
    private Label labelLine;
    private CheckBox checkShadow;
    private PictureBox pictureShadowColor;
    private CheckBox checkOptionBit2;
    private CheckBox checkOptionBit4;
    private CheckBox checkOptionBit8;
    private CheckBox checkOptionBit32;
    private CheckBox checkOptionBit64;
    private ToolTip toolTip;
    private CheckBox checkAxes;
    private NumericUpDown numericLineSize;
    private NumericUpDown numericAxisSize;
    private CheckBox checkOptionBit16;
    private CheckBox checkOptionBit128;

    private uint elementId = uint.MaxValue;

    public GForceSettingsForm(MainForm mainForm)
    {
        this.mainForm = mainForm;
        this.InitializeComponent();
    }
    /// <summary>
    /// Must run before the form is used for an element. It resets both combo lists and sets every
    /// control from the native data.
    /// </summary>
    public void LoadParams(uint elementId)
    {
        this.elementId = elementId;
        IntPtr intPtr = Core.BreakpointApi.GetElementParams(this.elementId);
        // On failure it reports the error and returns before `updating` is raised, so the controls
        // and cached struct keep their previous contents.
        if (intPtr == IntPtr.Zero)
        {
            Core.ErrorReporter.ReportLastError();
            return;
        }
        this.parameters = (GForceSettingsForm.GForceParamStruct)Marshal.PtrToStructure(intPtr, typeof(GForceSettingsForm.GForceParamStruct));
        IntPtr intPtr2 = Core.BreakpointApi.GetDeviceInfo(this.elementId);
        if (intPtr2 == IntPtr.Zero)
        {
            Core.ErrorReporter.ReportLastError();
            return;
        }
        this.deviceInfo = (Core.BreakpointApi.DeviceInfo)Marshal.PtrToStructure(intPtr2, typeof(Core.BreakpointApi.DeviceInfo));
        // Raised before the combos are cleared and refilled and the checkboxes set, so none of the
        // SelectedIndexChanged, CheckedChanged or ValueChanged handlers write back to the element.
        // It is cleared only at the end.
        this.updating = true;
        uint dataSource = this.deviceInfo.ChannelIndex;
        ComboBox[] comboBoxes = new ComboBox[]
        {
            this.comboFieldX,
            this.comboFieldY
        };
        ComboBox[] array = comboBoxes;
        for (int i = 0; i < array.Length; i++)
        {
            ComboBox comboBox = array[i];
            comboBox.Items.Clear();
            // The first two entries of each combo are fixed resource strings. The combo handlers
            // treat either one as "no field".
            comboBox.Items.Add(ResourceStrings.LoadStringResource(1183627451));
            comboBox.Items.Add(ResourceStrings.LoadStringResource(1183627446));
        }
        // A channel index of 255 leaves each combo with just the two fixed entries.
        if (dataSource != 255u)
        {
            // Probes field indices 0 to 127 and stops at the first lookup that leaves a negative
            // error code. Empty or null names are skipped without ending the loop. Every name goes
            // into both combos, so the X and Y lists stay identical.
            for (uint num = 0u; num < 128u; num += 1u)
            {
                string text = Core.FieldResolver.GetFieldName(dataSource, num, 1u);
                if (Core.ErrorReporter.GetLastErrorCode() < 0)
                {
                    break;
                }
                if (text != null && text.Length != 0)
                {
                    ComboBox[] array2 = comboBoxes;
                    for (int j = 0; j < array2.Length; j++)
                    {
                        ComboBox comboBox2 = array2[j];
                        comboBox2.Items.Add(text);
                    }
                }
            }
        }
        // An empty buffer (first char '\0') selects the first fixed entry. Otherwise the stored
        // name is selected by text.
        if (this.parameters.FieldX[0] == '\0')
        {
            this.comboFieldX.SelectedItem = ResourceStrings.LoadStringResource(1183627451);
        }
        else
        {
            this.comboFieldX.SelectedItem = Core.CharsToString(this.parameters.FieldX);
        }
        if (this.parameters.FieldY[0] == '\0')
        {
            this.comboFieldY.SelectedItem = ResourceStrings.LoadStringResource(1183627451);
        }
        else
        {
            this.comboFieldY.SelectedItem = Core.CharsToString(this.parameters.FieldY);
        }
        if ((this.parameters.Options & 2) > 0)
        {
            this.checkOptionBit2.Checked = true;
        }
        else
        {
            this.checkOptionBit2.Checked = false;
        }
        Core.SetNumericValue(this.numericRangeX, (decimal)this.parameters.RangeX);
        Core.SetNumericValue(this.numericRangeY, (decimal)this.parameters.RangeY);
        if ((this.parameters.Options & 4) > 0)
        {
            this.checkOptionBit4.Checked = true;
        }
        else
        {
            this.checkOptionBit4.Checked = false;
        }
        if ((this.parameters.Options & 8) > 0)
        {
            this.checkOptionBit8.Checked = true;
        }
        else
        {
            this.checkOptionBit8.Checked = false;
        }
        // Stored colors hold RGB in the low 24 bits in Color.ToArgb order. OR-ing 0xFF000000 makes
        // the swatch opaque, e.g. 0x00123456 shows as 0xFF123456.
        this.pictureLineColor.BackColor = Color.FromArgb((int)this.parameters.LineColor | -16777216);
        Core.SetNumericValue(this.numericLineSize, (decimal)this.parameters.LineSize);
        // A top byte of exactly 0xFF marks the axes as hidden; any other top byte counts as shown.
        // ShadowColor below follows the same rule.
        if ((this.parameters.AxisColor & 4278190080u) == 4278190080u)
        {
            this.checkAxes.Checked = false;
        }
        else
        {
            this.checkAxes.Checked = true;
        }
        Core.SetNumericValue(this.numericAxisSize, (decimal)this.parameters.AxisSize);
        // Option bits 32 and 128 can only be edited while axes are shown. SaveParams repeats this
        // after every change.
        this.checkOptionBit32.Enabled = this.checkAxes.Checked;
        this.checkOptionBit128.Enabled = this.checkAxes.Checked;
        this.pictureAxisColor.BackColor = Color.FromArgb((int)this.parameters.AxisColor | -16777216);
        if ((this.parameters.ShadowColor & 4278190080u) == 4278190080u)
        {
            this.checkShadow.Checked = false;
        }
        else
        {
            this.checkShadow.Checked = true;
        }
        this.pictureShadowColor.BackColor = Color.FromArgb((int)this.parameters.ShadowColor | -16777216);
        if ((this.parameters.Options & 32) > 0)
        {
            this.checkOptionBit32.Checked = true;
        }
        else
        {
            this.checkOptionBit32.Checked = false;
        }
        if ((this.parameters.Options & 128) > 0)
        {
            this.checkOptionBit128.Checked = true;
        }
        else
        {
            this.checkOptionBit128.Checked = false;
        }
        if ((this.parameters.Options & 64) > 0)
        {
            this.checkOptionBit64.Checked = true;
        }
        else
        {
            this.checkOptionBit64.Checked = false;
        }
        if ((this.parameters.Options & 16) > 0)
        {
            this.checkOptionBit16.Checked = true;
        }
        else
        {
            this.checkOptionBit16.Checked = false;
        }
        this.updating = false;
    }
    /// <summary>
    /// Single write-back path for all edits. It returns at once while `updating` is set, which also
    /// covers calls made during LoadParams.
    /// </summary>
    public void SaveParams()
    {
        if (this.updating)
        {
            return;
        }
        this.updating = true;
        // The undo snapshot is taken before the new values are sent, so undo restores the state
        // before this edit.
        Core.BusyState.SaveUndoState();
        this.mainForm.SetModified(true);
        // Encodes the checkbox into the top byte of the color. Checked clears it, e.g. 0xFF102030
        // becomes 0x00102030; unchecked sets it to 0xFF. The RGB bits are kept either way.
        if (this.checkShadow.Checked)
        {
            this.parameters.ShadowColor = this.parameters.ShadowColor & 16777215u;
        }
        else
        {
            this.parameters.ShadowColor = this.parameters.ShadowColor | 4278190080u;
        }
        if (this.checkAxes.Checked)
        {
            this.parameters.AxisColor = this.parameters.AxisColor & 16777215u;
        }
        else
        {
            this.parameters.AxisColor = this.parameters.AxisColor | 4278190080u;
        }
        this.checkOptionBit32.Enabled = this.checkAxes.Checked;
        this.checkOptionBit128.Enabled = this.checkAxes.Checked;
        // The unmanaged copy is freed right after SetElementParams returns.
        IntPtr intPtr = Core.StructToHGlobal(this.parameters);
        Core.BreakpointApi.SetElementParams(this.elementId, intPtr);
        Marshal.FreeHGlobal(intPtr);
        this.updating = false;
        // Runs after `updating` is cleared, so the form accepts edits again while the view
        // redraws.
        this.mainForm.RefreshView();
    }
    private void FormLoad(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// Either fixed entry, or no selection (empty text), clears FieldX by putting '\0' in its first
    /// slot. Any other name is copied into the 64-char buffer.
    /// </summary>
    private void ComboFieldX_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (this.updating)
        {
            return;
        }
        string text = string.Empty;
        if (this.comboFieldX.SelectedItem != null)
        {
            text = this.comboFieldX.SelectedItem.ToString();
        }
        if (text == ResourceStrings.LoadStringResource(1183627451) || text == ResourceStrings.LoadStringResource(1183627446))
        {
            this.parameters.FieldX[0] = '\0';
        }
        else
        {
            Core.StringToChars(text, ref this.parameters.FieldX);
        }
        this.SaveParams();
    }
    /// <summary>
    /// Same rule as the X combo, applied to FieldY.
    /// </summary>
    private void ComboFieldY_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (this.updating)
        {
            return;
        }
        string text = string.Empty;
        if (this.comboFieldY.SelectedItem != null)
        {
            text = this.comboFieldY.SelectedItem.ToString();
        }
        if (text == ResourceStrings.LoadStringResource(1183627451) || text == ResourceStrings.LoadStringResource(1183627446))
        {
            this.parameters.FieldY[0] = '\0';
        }
        else
        {
            Core.StringToChars(text, ref this.parameters.FieldY);
        }
        this.SaveParams();
    }
    /// <summary>
    /// Sets or clears bit 2 of Options. 253 is the byte mask with only that bit off. The handlers
    /// for bits 4, 8, 16 and 64 below follow the same pattern with their own masks.
    /// </summary>
    private void CheckOptionBit2_CheckedChanged(object sender, EventArgs e)
    {
        if (this.updating)
        {
            return;
        }
        if (this.checkOptionBit2.Checked)
        {
            this.parameters.Options = (byte)(this.parameters.Options | 2);
        }
        else
        {
            this.parameters.Options = (byte)(this.parameters.Options & 253);
        }
        this.SaveParams();
    }
    private void NumericRangeX_ValueChanged(object sender, EventArgs e)
    {
        if (this.updating)
        {
            return;
        }
        // The decimal control value is narrowed to float for the native struct.
        this.parameters.RangeX = (float)this.numericRangeX.Value;
        this.SaveParams();
    }
    private void CheckOptionBit4_CheckedChanged(object sender, EventArgs e)
    {
        if (this.updating)
        {
            return;
        }
        if (this.checkOptionBit4.Checked)
        {
            this.parameters.Options = (byte)(this.parameters.Options | 4);
        }
        else
        {
            this.parameters.Options = (byte)(this.parameters.Options & 251);
        }
        this.SaveParams();
    }
    private void NumericRangeY_ValueChanged(object sender, EventArgs e)
    {
        if (this.updating)
        {
            return;
        }
        this.parameters.RangeY = (float)this.numericRangeY.Value;
        this.SaveParams();
    }
    private void CheckOptionBit8_CheckedChanged(object sender, EventArgs e)
    {
        if (this.updating)
        {
            return;
        }
        if (this.checkOptionBit8.Checked)
        {
            this.parameters.Options = (byte)(this.parameters.Options | 8);
        }
        else
        {
            this.parameters.Options = (byte)(this.parameters.Options & 247);
        }
        this.SaveParams();
    }
    /// <summary>
    /// Only the RGB part of the picked color is stored; the top byte is cleared. Cancelling the
    /// dialog changes nothing.
    /// </summary>
    private void PictureLineColor_Click(object sender, EventArgs e)
    {
        Core.ColorPicker.Color = this.pictureLineColor.BackColor;
        if (Core.ColorPicker.ShowDialog() == DialogResult.OK)
        {
            this.pictureLineColor.BackColor = Core.ColorPicker.Color;
            this.pictureLineColor.Refresh();
            this.parameters.LineColor = (uint)(Core.ColorPicker.Color.ToArgb() & 16777215);
            this.SaveParams();
        }
    }
    /// <summary>
    /// Picking an axis color also shows the axes. The checkbox is set under `updating` so
    /// CheckAxes_CheckedChanged does not save separately; the one SaveParams call below then clears
    /// the top byte from the checked box.
    /// </summary>
    private void PictureAxisColor_Click(object sender, EventArgs e)
    {
        Core.ColorPicker.Color = this.pictureAxisColor.BackColor;
        if (Core.ColorPicker.ShowDialog() == DialogResult.OK)
        {
            this.pictureAxisColor.BackColor = Core.ColorPicker.Color;
            this.pictureAxisColor.Refresh();
            this.parameters.AxisColor = (uint)(Core.ColorPicker.Color.ToArgb() & 16777215);
            this.updating = true;
            this.checkAxes.Checked = true;
            this.updating = false;
            this.SaveParams();
        }
    }
    /// <summary>
    /// Nothing is changed here directly. SaveParams reads checkShadow and rewrites ShadowColor's
    /// top byte.
    /// </summary>
    private void CheckShadow_CheckedChanged(object sender, EventArgs e)
    {
        if (this.updating)
        {
            return;
        }
        this.SaveParams();
    }
    /// <summary>
    /// Same flow as the axis color: picking a shadow color also checks the shadow box before the
    /// single save.
    /// </summary>
    private void PictureShadowColor_Click(object sender, EventArgs e)
    {
        Core.ColorPicker.Color = this.pictureShadowColor.BackColor;
        if (Core.ColorPicker.ShowDialog() == DialogResult.OK)
        {
            this.pictureShadowColor.BackColor = Core.ColorPicker.Color;
            this.pictureShadowColor.Refresh();
            this.parameters.ShadowColor = (uint)(Core.ColorPicker.Color.ToArgb() & 16777215);
            this.updating = true;
            this.checkShadow.Checked = true;
            this.updating = false;
            this.SaveParams();
        }
    }
    /// <summary>
    /// Bits 32 and 128 are mutually exclusive. Turning 32 on clears 128, e.g. Options 0x80 becomes
    /// 0xA0 and then 0x20. The other box is unchecked under `updating` so its handler does not undo
    /// this.
    /// </summary>
    private void CheckOptionBit32_CheckedChanged(object sender, EventArgs e)
    {
        if (this.updating)
        {
            return;
        }
        if (this.checkOptionBit32.Checked)
        {
            this.parameters.Options = (byte)(this.parameters.Options | 32);
            this.updating = true;
            this.parameters.Options = (byte)(this.parameters.Options & 127);
            this.checkOptionBit128.Checked = false;
            this.updating = false;
        }
        else
        {
            this.parameters.Options = (byte)(this.parameters.Options & 223);
        }
        this.SaveParams();
    }
    /// <summary>
    /// Mirror of the bit 32 handler: turning 128 on clears bit 32 with mask 223 and unchecks that
    /// box.
    /// </summary>
    private void CheckOptionBit128_CheckedChanged(object sender, EventArgs e)
    {
        if (this.updating)
        {
            return;
        }
        if (this.checkOptionBit128.Checked)
        {
            this.parameters.Options = (byte)(this.parameters.Options | 128);
            this.updating = true;
            this.parameters.Options = (byte)(this.parameters.Options & 223);
            this.checkOptionBit32.Checked = false;
            this.updating = false;
        }
        else
        {
            this.parameters.Options = (byte)(this.parameters.Options & 127);
        }
        this.SaveParams();
    }
    private void CheckOptionBit64_CheckedChanged(object sender, EventArgs e)
    {
        if (this.updating)
        {
            return;
        }
        if (this.checkOptionBit64.Checked)
        {
            this.parameters.Options = (byte)(this.parameters.Options | 64);
        }
        else
        {
            this.parameters.Options = (byte)(this.parameters.Options & 191);
        }
        this.SaveParams();
    }
    private void CheckOptionBit16_CheckedChanged(object sender, EventArgs e)
    {
        if (this.updating)
        {
            return;
        }
        if (this.checkOptionBit16.Checked)
        {
            this.parameters.Options = (byte)(this.parameters.Options | 16);
        }
        else
        {
            this.parameters.Options = (byte)(this.parameters.Options & 239);
        }
        this.SaveParams();
    }
    private void CheckAxes_CheckedChanged(object sender, EventArgs e)
    {
        if (this.updating)
        {
            return;
        }
        this.SaveParams();
    }
    /// <summary>
    /// The control range of 2 to 20 keeps the byte cast lossless.
    /// </summary>
    private void NumericLineSize_ValueChanged(object sender, EventArgs e)
    {
        if (this.updating)
        {
            return;
        }
        this.parameters.LineSize = (byte)this.numericLineSize.Value;
        this.SaveParams();
    }
    /// <summary>
    /// Changing the axis size also shows the axes. The checkbox is set silently and SaveParams
    /// applies it to AxisColor.
    /// </summary>
    private void NumericAxisSize_ValueChanged(object sender, EventArgs e)
    {
        if (this.updating)
        {
            return;
        }
        this.parameters.AxisSize = (byte)this.numericAxisSize.Value;
        this.updating = true;
        this.checkAxes.Checked = true;
        this.updating = false;
        this.SaveParams();
    }
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    /// <summary>
    /// Builds and places the controls and wires every handler. Values are assigned before their
    /// ValueChanged handlers are attached, so construction never calls SaveParams. The defaults set
    /// here are replaced by LoadParams.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        this.labelFieldX = new Label();
        this.labelFieldY = new Label();
        this.comboFieldX = new ComboBox();
        this.comboFieldY = new ComboBox();
        this.labelRangeX = new Label();
        this.labelRangeY = new Label();
        this.numericRangeX = new NumericUpDown();
        this.numericRangeY = new NumericUpDown();
        this.pictureLineColor = new PictureBox();
        this.pictureAxisColor = new PictureBox();
        this.labelLine = new Label();
        this.checkShadow = new CheckBox();
        this.pictureShadowColor = new PictureBox();
        this.checkOptionBit2 = new CheckBox();
        this.checkOptionBit4 = new CheckBox();
        this.checkOptionBit8 = new CheckBox();
        this.checkOptionBit32 = new CheckBox();
        this.checkOptionBit64 = new CheckBox();
        this.toolTip = new ToolTip(this.components);
        this.checkAxes = new CheckBox();
        this.numericLineSize = new NumericUpDown();
        this.numericAxisSize = new NumericUpDown();
        this.checkOptionBit16 = new CheckBox();
        this.checkOptionBit128 = new CheckBox();
        ((ISupportInitialize)this.numericRangeX).BeginInit();
        ((ISupportInitialize)this.numericRangeY).BeginInit();
        ((ISupportInitialize)this.pictureLineColor).BeginInit();
        ((ISupportInitialize)this.pictureAxisColor).BeginInit();
        ((ISupportInitialize)this.pictureShadowColor).BeginInit();
        ((ISupportInitialize)this.numericLineSize).BeginInit();
        ((ISupportInitialize)this.numericAxisSize).BeginInit();
        base.SuspendLayout();
        this.labelFieldX.Location = new Point(4, 9);
        this.labelFieldX.Name = ResourceStrings.LoadStringResource(1183617517);
        this.labelFieldX.Size = new Size(104, 15);
        this.labelFieldX.TabIndex = 0;
        this.labelFieldX.Text = ResourceStrings.LoadStringResource(1183637045);
        this.labelFieldX.TextAlign = ContentAlignment.TopRight;
        this.labelFieldY.Location = new Point(4, 36);
        this.labelFieldY.Name = ResourceStrings.LoadStringResource(1183617165);
        this.labelFieldY.Size = new Size(104, 15);
        this.labelFieldY.TabIndex = 1;
        this.labelFieldY.Text = ResourceStrings.LoadStringResource(1183637067);
        this.labelFieldY.TextAlign = ContentAlignment.TopRight;
        this.comboFieldX.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboFieldX.FormattingEnabled = true;
        this.comboFieldX.Location = new Point(114, 6);
        this.comboFieldX.Name = ResourceStrings.LoadStringResource(1183637102);
        this.comboFieldX.Size = new Size(132, 21);
        this.comboFieldX.TabIndex = 2;
        this.toolTip.SetToolTip(this.comboFieldX, ResourceStrings.LoadStringResource(1183637118));
        this.comboFieldX.SelectedIndexChanged += new EventHandler(this.ComboFieldX_SelectedIndexChanged);
        this.comboFieldY.DropDownStyle = ComboBoxStyle.DropDownList;
        this.comboFieldY.FormattingEnabled = true;
        this.comboFieldY.Location = new Point(114, 33);
        this.comboFieldY.Name = ResourceStrings.LoadStringResource(1183633825);
        this.comboFieldY.Size = new Size(132, 21);
        this.comboFieldY.TabIndex = 3;
        this.toolTip.SetToolTip(this.comboFieldY, ResourceStrings.LoadStringResource(1183633841));
        this.comboFieldY.SelectedIndexChanged += new EventHandler(this.ComboFieldY_SelectedIndexChanged);
        this.labelRangeX.Location = new Point(4, 101);
        this.labelRangeX.Name = ResourceStrings.LoadStringResource(1183617302);
        this.labelRangeX.Size = new Size(116, 15);
        this.labelRangeX.TabIndex = 4;
        this.labelRangeX.Text = ResourceStrings.LoadStringResource(1183633910);
        this.labelRangeX.TextAlign = ContentAlignment.TopRight;
        this.labelRangeY.Location = new Point(4, 127);
        this.labelRangeY.Name = ResourceStrings.LoadStringResource(1183617333);
        this.labelRangeY.Size = new Size(116, 15);
        this.labelRangeY.TabIndex = 5;
        this.labelRangeY.Text = ResourceStrings.LoadStringResource(1183633676);
        this.labelRangeY.TextAlign = ContentAlignment.TopRight;
        this.numericRangeX.DecimalPlaces = 1;
        this.numericRangeX.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        this.numericRangeX.Location = new Point(126, 99);
        this.numericRangeX.Name = ResourceStrings.LoadStringResource(1183633699);
        this.numericRangeX.Size = new Size(48, 20);
        this.numericRangeX.TabIndex = 6;
        this.toolTip.SetToolTip(this.numericRangeX, ResourceStrings.LoadStringResource(1183633715));
        this.numericRangeX.Value = new decimal(new int[] { 2, 0, 0, 0 });
        this.numericRangeX.ValueChanged += new EventHandler(this.NumericRangeX_ValueChanged);
        this.numericRangeY.DecimalPlaces = 1;
        this.numericRangeY.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
        this.numericRangeY.Location = new Point(126, 125);
        this.numericRangeY.Name = ResourceStrings.LoadStringResource(1183633744);
        this.numericRangeY.Size = new Size(48, 20);
        this.numericRangeY.TabIndex = 7;
        this.toolTip.SetToolTip(this.numericRangeY, ResourceStrings.LoadStringResource(1183633760));
        this.numericRangeY.Value = new decimal(new int[] { 2, 0, 0, 0 });
        this.numericRangeY.ValueChanged += new EventHandler(this.NumericRangeY_ValueChanged);
        this.pictureLineColor.BackColor = Color.White;
        this.pictureLineColor.BorderStyle = BorderStyle.FixedSingle;
        this.pictureLineColor.Cursor = Cursors.Hand;
        this.pictureLineColor.Location = new Point(126, 160);
        this.pictureLineColor.Name = ResourceStrings.LoadStringResource(1183633559);
        this.pictureLineColor.Size = new Size(32, 22);
        this.pictureLineColor.TabIndex = 53;
        this.pictureLineColor.TabStop = false;
        this.toolTip.SetToolTip(this.pictureLineColor, ResourceStrings.LoadStringResource(1183633570));
        this.pictureLineColor.Click += new EventHandler(this.PictureLineColor_Click);
        this.pictureAxisColor.BackColor = Color.White;
        this.pictureAxisColor.BorderStyle = BorderStyle.FixedSingle;
        this.pictureAxisColor.Cursor = Cursors.Hand;
        this.pictureAxisColor.Location = new Point(126, 188);
        this.pictureAxisColor.Name = ResourceStrings.LoadStringResource(1183633606);
        this.pictureAxisColor.Size = new Size(32, 22);
        this.pictureAxisColor.TabIndex = 54;
        this.pictureAxisColor.TabStop = false;
        this.toolTip.SetToolTip(this.pictureAxisColor, ResourceStrings.LoadStringResource(1183633621));
        this.pictureAxisColor.Click += new EventHandler(this.PictureAxisColor_Click);
        this.labelLine.AutoSize = true;
        this.labelLine.Location = new Point(46, 164);
        this.labelLine.Name = ResourceStrings.LoadStringResource(1183617268);
        this.labelLine.Size = new Size(57, 13);
        this.labelLine.TabIndex = 55;
        this.labelLine.Text = ResourceStrings.LoadStringResource(1183633642);
        this.checkShadow.AutoSize = true;
        this.checkShadow.Location = new Point(29, 219);
        this.checkShadow.Name = ResourceStrings.LoadStringResource(1183633656);
        this.checkShadow.Size = new Size(95, 17);
        this.checkShadow.TabIndex = 57;
        this.checkShadow.Text = ResourceStrings.LoadStringResource(1183633430);
        this.toolTip.SetToolTip(this.checkShadow, ResourceStrings.LoadStringResource(1183633442));
        this.checkShadow.UseVisualStyleBackColor = true;
        this.checkShadow.CheckedChanged += new EventHandler(this.CheckShadow_CheckedChanged);
        this.pictureShadowColor.BackColor = Color.White;
        this.pictureShadowColor.BorderStyle = BorderStyle.FixedSingle;
        this.pictureShadowColor.Cursor = Cursors.Hand;
        this.pictureShadowColor.Location = new Point(126, 216);
        this.pictureShadowColor.Name = ResourceStrings.LoadStringResource(1183633501);
        this.pictureShadowColor.Size = new Size(32, 22);
        this.pictureShadowColor.TabIndex = 58;
        this.pictureShadowColor.TabStop = false;
        this.toolTip.SetToolTip(this.pictureShadowColor, ResourceStrings.LoadStringResource(1183633526));
        this.pictureShadowColor.Click += new EventHandler(this.PictureShadowColor_Click);
        this.checkOptionBit2.AutoSize = true;
        this.checkOptionBit2.Location = new Point(19, 69);
        this.checkOptionBit2.Name = ResourceStrings.LoadStringResource(1183634327);
        this.checkOptionBit2.Size = new Size(114, 17);
        this.checkOptionBit2.TabIndex = 59;
        this.checkOptionBit2.Text = ResourceStrings.LoadStringResource(1183634343);
        this.toolTip.SetToolTip(this.checkOptionBit2, ResourceStrings.LoadStringResource(1183634364));
        this.checkOptionBit2.UseVisualStyleBackColor = true;
        this.checkOptionBit2.CheckedChanged += new EventHandler(this.CheckOptionBit2_CheckedChanged);
        this.checkOptionBit4.AutoSize = true;
        this.checkOptionBit4.Location = new Point(189, 100);
        this.checkOptionBit4.Name = ResourceStrings.LoadStringResource(1183634386);
        this.checkOptionBit4.Size = new Size(42, 17);
        this.checkOptionBit4.TabIndex = 60;
        this.checkOptionBit4.Text = ResourceStrings.LoadStringResource(1183634405);
        this.toolTip.SetToolTip(this.checkOptionBit4, ResourceStrings.LoadStringResource(1183634408));
        this.checkOptionBit4.UseVisualStyleBackColor = true;
        this.checkOptionBit4.CheckedChanged += new EventHandler(this.CheckOptionBit4_CheckedChanged);
        this.checkOptionBit8.AutoSize = true;
        this.checkOptionBit8.Location = new Point(189, 126);
        this.checkOptionBit8.Name = ResourceStrings.LoadStringResource(1183634185);
        this.checkOptionBit8.Size = new Size(42, 17);
        this.checkOptionBit8.TabIndex = 61;
        this.checkOptionBit8.Text = ResourceStrings.LoadStringResource(1183634405);
        this.toolTip.SetToolTip(this.checkOptionBit8, ResourceStrings.LoadStringResource(1183634200));
        this.checkOptionBit8.UseVisualStyleBackColor = true;
        this.checkOptionBit8.CheckedChanged += new EventHandler(this.CheckOptionBit8_CheckedChanged);
        this.checkOptionBit32.AutoSize = true;
        this.checkOptionBit32.Location = new Point(19, 253);
        this.checkOptionBit32.Name = ResourceStrings.LoadStringResource(1183634255);
        this.checkOptionBit32.Size = new Size(85, 17);
        this.checkOptionBit32.TabIndex = 62;
        this.checkOptionBit32.Text = ResourceStrings.LoadStringResource(1183634266);
        this.toolTip.SetToolTip(this.checkOptionBit32, ResourceStrings.LoadStringResource(1183634281));
        this.checkOptionBit32.UseVisualStyleBackColor = true;
        this.checkOptionBit32.CheckedChanged += new EventHandler(this.CheckOptionBit32_CheckedChanged);
        this.checkOptionBit64.AutoSize = true;
        this.checkOptionBit64.Location = new Point(136, 278);
        this.checkOptionBit64.Name = ResourceStrings.LoadStringResource(1183634078);
        this.checkOptionBit64.Size = new Size(73, 17);
        this.checkOptionBit64.TabIndex = 63;
        this.checkOptionBit64.Text = ResourceStrings.LoadStringResource(1183634094);
        this.toolTip.SetToolTip(this.checkOptionBit64, ResourceStrings.LoadStringResource(1183634110));
        this.checkOptionBit64.UseVisualStyleBackColor = true;
        this.checkOptionBit64.CheckedChanged += new EventHandler(this.CheckOptionBit64_CheckedChanged);
        this.checkAxes.AutoSize = true;
        this.checkAxes.Location = new Point(29, 191);
        this.checkAxes.Name = ResourceStrings.LoadStringResource(1183634156);
        this.checkAxes.Size = new Size(75, 17);
        this.checkAxes.TabIndex = 64;
        this.checkAxes.Text = ResourceStrings.LoadStringResource(1183634172);
        this.toolTip.SetToolTip(this.checkAxes, ResourceStrings.LoadStringResource(1183633930));
        this.checkAxes.UseVisualStyleBackColor = true;
        this.checkAxes.CheckedChanged += new EventHandler(this.CheckAxes_CheckedChanged);
        this.numericLineSize.Location = new Point(164, 161);
        this.numericLineSize.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
        this.numericLineSize.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
        this.numericLineSize.Name = ResourceStrings.LoadStringResource(1183633961);
        this.numericLineSize.Size = new Size(45, 20);
        this.numericLineSize.TabIndex = 65;
        this.toolTip.SetToolTip(this.numericLineSize, ResourceStrings.LoadStringResource(1183633991));
        this.numericLineSize.Value = new decimal(new int[] { 10, 0, 0, 0 });
        this.numericLineSize.ValueChanged += new EventHandler(this.NumericLineSize_ValueChanged);
        this.numericAxisSize.Location = new Point(164, 189);
        this.numericAxisSize.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
        this.numericAxisSize.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
        this.numericAxisSize.Name = ResourceStrings.LoadStringResource(1183634008);
        this.numericAxisSize.Size = new Size(45, 20);
        this.numericAxisSize.TabIndex = 66;
        this.toolTip.SetToolTip(this.numericAxisSize, ResourceStrings.LoadStringResource(1183634038));
        this.numericAxisSize.Value = new decimal(new int[] { 8, 0, 0, 0 });
        this.numericAxisSize.ValueChanged += new EventHandler(this.NumericAxisSize_ValueChanged);
        this.checkOptionBit16.AutoSize = true;
        this.checkOptionBit16.Location = new Point(19, 278);
        this.checkOptionBit16.Name = ResourceStrings.LoadStringResource(1183634830);
        this.checkOptionBit16.Size = new Size(85, 17);
        this.checkOptionBit16.TabIndex = 67;
        this.checkOptionBit16.Text = ResourceStrings.LoadStringResource(1183634846);
        this.toolTip.SetToolTip(this.checkOptionBit16, ResourceStrings.LoadStringResource(1183634861));
        this.checkOptionBit16.UseVisualStyleBackColor = true;
        this.checkOptionBit16.CheckedChanged += new EventHandler(this.CheckOptionBit16_CheckedChanged);
        this.checkOptionBit128.AutoSize = true;
        this.checkOptionBit128.Location = new Point(136, 253);
        this.checkOptionBit128.Name = ResourceStrings.LoadStringResource(1183634935);
        this.checkOptionBit128.Size = new Size(88, 17);
        this.checkOptionBit128.TabIndex = 68;
        this.checkOptionBit128.Text = ResourceStrings.LoadStringResource(1183634702);
        this.toolTip.SetToolTip(this.checkOptionBit128, ResourceStrings.LoadStringResource(1183634715));
        this.checkOptionBit128.UseVisualStyleBackColor = true;
        this.checkOptionBit128.CheckedChanged += new EventHandler(this.CheckOptionBit128_CheckedChanged);
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(258, 303);
        base.ControlBox = false;
        base.Controls.Add(this.checkOptionBit128);
        base.Controls.Add(this.checkOptionBit16);
        base.Controls.Add(this.numericAxisSize);
        base.Controls.Add(this.numericLineSize);
        base.Controls.Add(this.checkAxes);
        base.Controls.Add(this.checkOptionBit64);
        base.Controls.Add(this.checkOptionBit32);
        base.Controls.Add(this.checkOptionBit8);
        base.Controls.Add(this.checkOptionBit4);
        base.Controls.Add(this.checkOptionBit2);
        base.Controls.Add(this.pictureShadowColor);
        base.Controls.Add(this.checkShadow);
        base.Controls.Add(this.labelLine);
        base.Controls.Add(this.pictureAxisColor);
        base.Controls.Add(this.pictureLineColor);
        base.Controls.Add(this.numericRangeY);
        base.Controls.Add(this.numericRangeX);
        base.Controls.Add(this.labelRangeY);
        base.Controls.Add(this.labelRangeX);
        base.Controls.Add(this.comboFieldY);
        base.Controls.Add(this.comboFieldX);
        base.Controls.Add(this.labelFieldY);
        base.Controls.Add(this.labelFieldX);
        base.FormBorderStyle = FormBorderStyle.None;
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = ResourceStrings.LoadStringResource(1183634758);
        base.ShowIcon = false;
        base.ShowInTaskbar = false;
        base.StartPosition = FormStartPosition.Manual;
        this.Text = ResourceStrings.LoadStringResource(1183619389);
        base.Load += new EventHandler(this.FormLoad);
        ((ISupportInitialize)this.numericRangeX).EndInit();
        ((ISupportInitialize)this.numericRangeY).EndInit();
        ((ISupportInitialize)this.pictureLineColor).EndInit();
        ((ISupportInitialize)this.pictureAxisColor).EndInit();
        ((ISupportInitialize)this.pictureShadowColor).EndInit();
        ((ISupportInitialize)this.numericLineSize).EndInit();
        ((ISupportInitialize)this.numericAxisSize).EndInit();
        base.ResumeLayout(false);
        base.PerformLayout();
    }

    /// <summary>
    /// Managed mirror of the element's native parameter block. The field order, the two 64-char
    /// Unicode buffers and the packing decide the marshaled layout, so it must match what the
    /// element API expects.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Unicode)]
    public struct GForceParamStruct {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] FieldX;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] FieldY;
        public float RangeX;
        public float RangeY;
        /// <summary>
        /// LineColor holds only RGB. For AxisColor and ShadowColor, a top byte of 0xFF means that
        /// part is not drawn.
        /// </summary>
        public uint LineColor;
        public uint AxisColor;
        public uint ShadowColor;
        /// <summary>
        /// Bit flags, each tied to one checkbox with the same value (2, 4, 8, 16, 32, 64, 128). Bit
        /// 1 is never changed by this form.
        /// </summary>
        public byte Options;
        public byte LineSize;
        public byte AxisSize;
        public byte Reserved;
    }
}
