/*
 * Edits the settings of one time-graph element that lives in the native Core.BreakpointApi layer.
 * LoadGraphParams copies the element's parameter block and device info into managed structs. It
 * fills the controls while isLoading keeps their change handlers quiet, then marks the field label
 * red if the stored field cannot be resolved. The change handlers write their control's value into
 * graphParams and call SaveGraphParams. That method saves an undo state, marks the main form
 * modified, folds the colour checkboxes into the colour words, sends the whole struct back through
 * SetElementParams and refreshes the main and host views.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public sealed class TimeGraphSettingsForm : Form {
 /// <summary>
 /// Set while controls are filled or ticked from code. SaveGraphParams and most change handlers
 /// return early while it is true, so programmatic updates do not write back half-loaded values. It
 /// must be cleared before SaveGraphParams is called, or that save is skipped.
 /// </summary>
 private bool isLoading;
 private MainForm mainForm;
 private DeviceHostForm hostForm;
 /// <summary>
 /// Managed working copy of the element's native parameter block. Every handler edits it, and
 /// SaveGraphParams sends it back whole. A default struct has null char arrays, so LoadGraphParams
 /// must succeed before any handler saves.
 /// </summary>
 private TimeGraphParamStruct graphParams;
 /// <summary>
 /// Read together with the parameters. Only its ChannelIndex is used: it lists and validates field
 /// names, and 255 means no field names are listed.
 /// </summary>
 private Core.BreakpointApi.DeviceInfo deviceInfo;
 /// <summary>
 /// Element handle passed to SetElementParams. It stays uint.MaxValue until a LoadGraphParams call
 /// gets both native pointers.
 /// </summary>
 private uint graphId = uint.MaxValue;
 /// <summary>
 /// Owns the tooltip created in InitializeComponent, so Dispose releases it.
 /// </summary>
 private IContainer components;
 private Label lblThickness;
 private NumericUpDown nudThickness;
 private NumericUpDown nudLabelSize;
 private PictureBox picLabelColor;
 private CheckBox chkLabelColor;
 private TextBox txtLabel;
 private CheckBox chkOptionBit64;
 private CheckBox chkOptionBit1;
 private NumericUpDown nudTrimSize;
 private PictureBox picLineColor;
 private Label lblLine;
 private PictureBox picTrimColor;
 private CheckBox chkTrimColor;
 private PictureBox picBackColor;
 private CheckBox chkBackColor;
 private CheckBox chkMax;
 private CheckBox chkMin;
 private Label lblMax;
 private NumericUpDown nudMax;
 private NumericUpDown nudMin;
 private Label lblMin;
 private ComboBox cbField;
 private Label lblField;
 private Label lblTimeSpanUnit;
 private Label lblTimeSpan;
 private NumericUpDown nudTimeSpan;
 private ToolTip toolTip;
 private CheckBox chkOptionBit128;
 private PictureBox picAxisColor;
 private CheckBox chkAxisColor;
 private Label lblAxisSize;
 private NumericUpDown nudAxisSize;
 private Label lblAxisInterval;
 private NumericUpDown nudAxisInterval;

 /// <summary>
 /// Keeps the two forms that SaveGraphParams refreshes after each save. The controls hold designer
 /// defaults until LoadGraphParams runs.
 /// </summary>
 public TimeGraphSettingsForm (MainForm mainForm, DeviceHostForm hostForm) {
  this.mainForm = mainForm;
  this.hostForm = hostForm;
  InitializeComponent();
 }

 /// <summary>
 /// Reads an element's parameters and device info from the native layer and shows them. If either
 /// pointer is zero, the last error is reported and the form keeps its previous element, struct and
 /// graphId. This holds because nothing is assigned before both checks pass.
 /// </summary>
 public void LoadGraphParams (uint graphId) {
  IntPtr paramsPtr = Core.BreakpointApi.GetElementParams(graphId);
  if (paramsPtr == IntPtr.Zero) {
   Core.ErrorReporter.ReportLastError();
   return;
  }
  IntPtr infoPtr = Core.BreakpointApi.GetDeviceInfo(graphId);
  if (infoPtr == IntPtr.Zero) {
   Core.ErrorReporter.ReportLastError();
   return;
  }
  this.graphId = graphId;
  // PtrToStructure copies the native block into a new managed struct and allocates its three
  // 64-char arrays. Later edits touch only this copy until SaveGraphParams marshals it back.
  graphParams = (TimeGraphParamStruct)Marshal.PtrToStructure(paramsPtr, typeof(TimeGraphParamStruct));
  deviceInfo = (Core.BreakpointApi.DeviceInfo)Marshal.PtrToStructure(infoPtr, typeof(Core.BreakpointApi.DeviceInfo));
  // Raised before any control is touched, so the ValueChanged, CheckedChanged and
  // SelectedIndexChanged events fired by the assignments below do not save.
  isLoading = true;
  uint source = deviceInfo.ChannelIndex;
  // Each combo in this array gets the same list. The first entry is a placeholder string that
  // stands for an empty Field.
  ComboBox[] fieldBoxes = new ComboBox[] { cbField };
  foreach (ComboBox box in fieldBoxes) {
   box.Items.Clear();
   box.Items.Add(ResourceStrings.LoadStringResource(1183627446));
  }
  // Channel 255 gets only the placeholder. Otherwise indices 0 to 127 are queried, stopping at the
  // first call that leaves a negative error code, and empty names are skipped. The list therefore
  // holds at most 128 names plus the placeholder.
  if (source != 255u) {
   for (uint index = 0u; index < 128u; index++) {
    string fieldName = Core.FieldResolver.GetFieldName(source, index, 1u);
    if (Core.ErrorReporter.GetLastErrorCode() < 0) {
     break;
    }
    if (!string.IsNullOrEmpty(fieldName)) {
     foreach (ComboBox box in fieldBoxes) {
      box.Items.Add(fieldName);
     }
    }
   }
  }
  // An empty Field (first char NUL) selects the placeholder. Otherwise the stored name is selected
  // by its text, and ValidateField at the end turns the label red if that name does not resolve on
  // the channel.
  if (graphParams.Field[0] == 0) {
   cbField.SelectedItem = ResourceStrings.LoadStringResource(1183627446);
  } else {
   cbField.SelectedItem = Core.CharsToString(graphParams.Field);
  }
  decimal value;
  // A Min at or above 9.9999999e+07 means no lower limit: the box is unticked and the disabled
  // spinner shows 0. chkMin_CheckedChanged stores 9.99999999e+07 when unticked, which passes this
  // test on reload. Example: Min 5.5 ticks the box and shows 5.50.
  if (graphParams.Min >= 9.9999999e+07) {
   chkMin.Checked = false;
   value = 0m;
  } else {
   chkMin.Checked = true;
   value = (decimal)graphParams.Min;
  }
  nudMin.Enabled = chkMin.Checked;
  Core.SetNumericValue(nudMin, value);
  // Max mirrors Min with the opposite sign. At or below -9.9999999e+07 it means no upper limit,
  // and the disabled spinner shows 100.
  if (graphParams.Max <= -9.9999999e+07) {
   chkMax.Checked = false;
   value = 100m;
  } else {
   chkMax.Checked = true;
   value = (decimal)graphParams.Max;
  }
  nudMax.Enabled = chkMax.Checked;
  Core.SetNumericValue(nudMax, value);
  Core.SetNumericValue(nudTimeSpan, (decimal)graphParams.TimeSpan);
  // Each checkbox reflects one bit of Options: 128, 1 and 64. Example: Options 0x41 ticks
  // chkOptionBit1 and chkOptionBit64 and leaves chkOptionBit128 clear.
  chkOptionBit128.Checked = (graphParams.Options & 128) > 0;
  chkOptionBit1.Checked = (graphParams.Options & 1) > 0;
  chkOptionBit64.Checked = (graphParams.Options & 64) > 0;
  // For each colour with a checkbox, a high byte of 0xFF means unticked and any other value means
  // ticked. The swatch always shows the colour opaque, because OR-ing with -16777216 (0xFF000000
  // as an int) forces the alpha byte on. Example: 0xFF00FF00 shows an opaque green swatch with the
  // box clear, and 0x0000FF00 shows the same swatch ticked.
  chkBackColor.Checked = (graphParams.BackColor & 0xFF000000u) != 0xFF000000u;
  picBackColor.BackColor = Color.FromArgb((int)graphParams.BackColor | -16777216);
  chkTrimColor.Checked = (graphParams.TrimColor & 0xFF000000u) != 0xFF000000u;
  picTrimColor.BackColor = Color.FromArgb((int)graphParams.TrimColor | -16777216);
  Core.SetNumericValue(nudTrimSize, graphParams.TrimSize);
  // LineColor has no checkbox, so only its RGB part is shown.
  picLineColor.BackColor = Color.FromArgb((int)graphParams.LineColor | -16777216);
  Core.SetNumericValue(nudThickness, graphParams.Thickness);
  txtLabel.Text = Core.CharsToString(graphParams.Label);
  chkLabelColor.Checked = (graphParams.LabelColor & 0xFF000000u) != 0xFF000000u;
  picLabelColor.BackColor = Color.FromArgb((int)graphParams.LabelColor | -16777216);
  Core.SetNumericValue(nudLabelSize, (decimal)graphParams.LabelSize);
  chkAxisColor.Checked = (graphParams.AxisColor & 0xFF000000u) != 0xFF000000u;
  picAxisColor.BackColor = Color.FromArgb((int)graphParams.AxisColor | -16777216);
  Core.SetNumericValue(nudAxisSize, graphParams.AxisSize);
  Core.SetNumericValue(nudAxisInterval, (decimal)graphParams.AxisInterval);
  // Cleared before ValidateField, so the field check runs once on the loaded Field.
  isLoading = false;
  ValidateField();
 }

 /// <summary>
 /// Pushes the whole working struct back to the element and does nothing while isLoading is set.
 /// The undo state is saved first, before the struct is changed and sent.
 /// </summary>
 public void SaveGraphParams () {
  if (isLoading) {
   return;
  }
  Core.BusyState.SaveUndoState();
  mainForm.SetModified(true);
  // A ticked box clears the colour's high byte and an unticked box sets it to 0xFF, keeping the
  // RGB. Example: BackColor 0x00336699 unticked becomes 0xFF336699, and ticking it again gives
  // 0x00336699.
  if (chkBackColor.Checked) {
   graphParams.BackColor &= 0x00FFFFFFu;
  } else {
   graphParams.BackColor |= 0xFF000000u;
  }
  if (chkTrimColor.Checked) {
   graphParams.TrimColor &= 0x00FFFFFFu;
  } else {
   graphParams.TrimColor |= 0xFF000000u;
  }
  // The label text reaches the fixed 64-char Label array only here, so edits in txtLabel are
  // stored only when a save runs.
  Core.StringToChars(txtLabel.Text, ref graphParams.Label);
  if (chkLabelColor.Checked) {
   graphParams.LabelColor &= 0x00FFFFFFu;
  } else {
   graphParams.LabelColor |= 0xFF000000u;
  }
  if (chkAxisColor.Checked) {
   graphParams.AxisColor &= 0x00FFFFFFu;
  } else {
   graphParams.AxisColor |= 0xFF000000u;
  }
  // Checks Field again so the label colour matches the value about to be sent.
  ValidateField();
  // The struct is marshalled into a new unmanaged buffer, passed to the native setter and freed
  // right after the call returns. The pointer is not valid after this method.
  IntPtr paramsPtr = Core.StructToHGlobal(graphParams);
  Core.BreakpointApi.SetElementParams(graphId, paramsPtr);
  Marshal.FreeHGlobal(paramsPtr);
  // Both views are refreshed only after the native update.
  mainForm.RefreshView();
  hostForm.RefreshPanels();
 }

 /// <summary>
 /// Colours lblField red when Field is empty, when the device's channel is 255, or when
 /// FindFieldIndex returns uint.MaxValue for the name. Otherwise it uses the normal text colour. It
 /// changes only the label and never alters graphParams.
 /// </summary>
 private void ValidateField () {
  bool isValid;
  if (graphParams.Field[0] == 0) {
   isValid = false;
  } else if (deviceInfo.ChannelIndex == 255) {
   isValid = false;
  } else {
   uint fieldIndex = Core.FieldResolver.FindFieldIndex(deviceInfo.ChannelIndex, Core.CharsToString(graphParams.Field));
   isValid = fieldIndex != uint.MaxValue;
  }
  if (isValid) {
   lblField.ForeColor = SystemColors.ControlText;
   return;
  }
  lblField.ForeColor = Color.Red;
 }

 /// <summary>
 /// Copies the chosen entry into Field. It is ignored while loading, because LoadGraphParams sets
 /// the selection itself.
 /// </summary>
 private void cbField_SelectedIndexChanged (object sender, EventArgs e) {
  if (isLoading) {
   return;
  }
  string fieldName = string.Empty;
  if (cbField.SelectedItem != null) {
   fieldName = cbField.SelectedItem.ToString();
  }
  // Either of two resource strings, one of them the placeholder added in LoadGraphParams, empties
  // Field by writing NUL at index 0. The later chars stay as they were, but the load path and
  // ValidateField test only index 0. A null selection gives an empty name, which goes through
  // StringToChars.
  if (fieldName == ResourceStrings.LoadStringResource(1183627451) || fieldName == ResourceStrings.LoadStringResource(1183627446)) {
   graphParams.Field[0] = '\0';
  } else {
   Core.StringToChars(fieldName, ref graphParams.Field);
  }
  SaveGraphParams();
 }

 /// <summary>
 /// Ticking copies the spinner into Min. Unticking stores 9.99999999e+07, which LoadGraphParams
 /// reads back as no lower limit. The spinner is enabled only while the box is ticked.
 /// </summary>
 private void chkMin_CheckedChanged (object sender, EventArgs e) {
  if (isLoading) {
   return;
  }
  if (chkMin.Checked) {
   graphParams.Min = (float)nudMin.Value;
  } else {
   graphParams.Min = 9.99999999e+07;
  }
  nudMin.Enabled = chkMin.Checked;
  SaveGraphParams();
 }

 /// <summary>
 /// Same scheme as chkMin: unticking stores -9.99999999e+07, which LoadGraphParams reads as no
 /// upper limit.
 /// </summary>
 private void chkMax_CheckedChanged (object sender, EventArgs e) {
  if (isLoading) {
   return;
  }
  if (chkMax.Checked) {
   graphParams.Max = (float)nudMax.Value;
  } else {
   graphParams.Max = -9.99999999e+07;
  }
  nudMax.Enabled = chkMax.Checked;
  SaveGraphParams();
 }

 /// <summary>
 /// The decimal is cast to float before it is stored in the double Min. A value such as 0.10 is
 /// therefore stored as the float nearest 0.1, not the exact decimal.
 /// </summary>
 private void nudMin_ValueChanged (object sender, EventArgs e) {
  if (isLoading) {
   return;
  }
  graphParams.Min = (float)nudMin.Value;
  SaveGraphParams();
 }

 private void nudMax_ValueChanged (object sender, EventArgs e) {
  if (isLoading) {
   return;
  }
  graphParams.Max = (float)nudMax.Value;
  SaveGraphParams();
 }

 /// <summary>
 /// The TimeSpan spinner runs from 0 to 600 with one decimal place.
 /// </summary>
 private void nudTimeSpan_ValueChanged (object sender, EventArgs e) {
  if (isLoading) {
   return;
  }
  graphParams.TimeSpan = (float)nudTimeSpan.Value;
  SaveGraphParams();
 }

 /// <summary>
 /// 127 has every bit set except 128, so the else branch clears only bit 128 of the byte Options
 /// and leaves the other bits as they were.
 /// </summary>
 private void chkOptionBit128_CheckedChanged (object sender, EventArgs e) {
  if (isLoading) {
   return;
  }
  if (chkOptionBit128.Checked) {
   graphParams.Options |= 128;
  } else {
   graphParams.Options &= 127;
  }
  SaveGraphParams();
 }

 /// <summary>
 /// 254 has every bit set except 1, so only bit 1 is cleared.
 /// </summary>
 private void chkOptionBit1_CheckedChanged (object sender, EventArgs e) {
  if (isLoading) {
   return;
  }
  if (chkOptionBit1.Checked) {
   graphParams.Options |= 1;
  } else {
   graphParams.Options &= 254;
  }
  SaveGraphParams();
 }

 /// <summary>
 /// 191 is 255 minus 64, so only bit 64 is cleared.
 /// </summary>
 private void chkOptionBit64_CheckedChanged (object sender, EventArgs e) {
  if (isLoading) {
   return;
  }
  if (chkOptionBit64.Checked) {
   graphParams.Options |= 64;
  } else {
   graphParams.Options &= 191;
  }
  SaveGraphParams();
 }

 /// <summary>
 /// The tick state itself is stored by SaveGraphParams, which sets or clears the high byte of
 /// BackColor.
 /// </summary>
 private void chkBackColor_CheckedChanged (object sender, EventArgs e) {
  if (isLoading) {
   return;
  }
  SaveGraphParams();
 }

 /// <summary>
 /// Opens the shared colour dialog with the current swatch colour. On OK, the RGB is stored with a
 /// zero high byte. The box is ticked under isLoading so its own handler does not save a second
 /// time, and isLoading is cleared before the single save.
 /// </summary>
 private void picBackColor_Click (object sender, EventArgs e) {
  Core.ColorPicker.Color = picBackColor.BackColor;
  if (Core.ColorPicker.ShowDialog() == DialogResult.OK) {
   picBackColor.BackColor = Core.ColorPicker.Color;
   picBackColor.Refresh();
   // Masking with 0x00FFFFFF drops the alpha byte. For example, opaque red 0xFFFF0000 from ToArgb
   // is stored as 0x00FF0000, which reads as ticked.
   graphParams.BackColor = (uint)(Core.ColorPicker.Color.ToArgb() & 0x00FFFFFF);
   isLoading = true;
   chkBackColor.Checked = true;
   isLoading = false;
   SaveGraphParams();
  }
 }

 /// <summary>
 /// SaveGraphParams applies this tick to the high byte of TrimColor.
 /// </summary>
 private void chkTrimColor_CheckedChanged (object sender, EventArgs e) {
  if (isLoading) {
   return;
  }
  SaveGraphParams();
 }

 /// <summary>
 /// Same flow as picBackColor_Click, applied to TrimColor and its checkbox.
 /// </summary>
 private void picTrimColor_Click (object sender, EventArgs e) {
  Core.ColorPicker.Color = picTrimColor.BackColor;
  if (Core.ColorPicker.ShowDialog() == DialogResult.OK) {
   picTrimColor.BackColor = Core.ColorPicker.Color;
   picTrimColor.Refresh();
   graphParams.TrimColor = (uint)(Core.ColorPicker.Color.ToArgb() & 0x00FFFFFF);
   isLoading = true;
   chkTrimColor.Checked = true;
   isLoading = false;
   SaveGraphParams();
  }
 }

 /// <summary>
 /// Changing the size also ticks the trim colour box silently, so the save clears the high byte of
 /// TrimColor. The spinner range of 1 to 16 fits the byte cast.
 /// </summary>
 private void nudTrimSize_ValueChanged (object sender, EventArgs e) {
  if (isLoading) {
   return;
  }
  graphParams.TrimSize = (byte)nudTrimSize.Value;
  isLoading = true;
  chkTrimColor.Checked = true;
  isLoading = false;
  SaveGraphParams();
 }

 /// <summary>
 /// LineColor has no checkbox, so the picked colour is simply stored with a zero high byte and
 /// saved.
 /// </summary>
 private void picLineColor_Click (object sender, EventArgs e) {
  Core.ColorPicker.Color = picLineColor.BackColor;
  if (Core.ColorPicker.ShowDialog() == DialogResult.OK) {
   picLineColor.BackColor = Core.ColorPicker.Color;
   picLineColor.Refresh();
   graphParams.LineColor = (uint)(Core.ColorPicker.Color.ToArgb() & 0x00FFFFFF);
   SaveGraphParams();
  }
 }

 /// <summary>
 /// The spinner range of 1 to 12 fits the byte cast.
 /// </summary>
 private void nudThickness_ValueChanged (object sender, EventArgs e) {
  if (isLoading) {
   return;
  }
  graphParams.Thickness = (byte)nudThickness.Value;
  SaveGraphParams();
 }

 /// <summary>
 /// Saves whenever the box loses focus. Unlike the key path below, it does not tick the label
 /// colour box.
 /// </summary>
 private void txtLabel_Leave (object sender, EventArgs e) {
  SaveGraphParams();
 }

 /// <summary>
 /// Return and Enter share one key code. Either of them, or F5, silently ticks the label colour box
 /// and saves. SuppressKeyPress then stops the key from reaching the text box as a character.
 /// </summary>
 private void txtLabel_KeyDown (object sender, KeyEventArgs e) {
  if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Enter || e.KeyCode == Keys.F5) {
   isLoading = true;
   chkLabelColor.Checked = true;
   isLoading = false;
   SaveGraphParams();
   e.SuppressKeyPress = true;
  }
 }

 /// <summary>
 /// Same flow as picBackColor_Click, applied to LabelColor and its checkbox.
 /// </summary>
 private void picLabelColor_Click (object sender, EventArgs e) {
  Core.ColorPicker.Color = picLabelColor.BackColor;
  if (Core.ColorPicker.ShowDialog() == DialogResult.OK) {
   picLabelColor.BackColor = Core.ColorPicker.Color;
   picLabelColor.Refresh();
   graphParams.LabelColor = (uint)(Core.ColorPicker.Color.ToArgb() & 0x00FFFFFF);
   isLoading = true;
   chkLabelColor.Checked = true;
   isLoading = false;
   SaveGraphParams();
  }
 }

 /// <summary>
 /// SaveGraphParams applies this tick to the high byte of LabelColor.
 /// </summary>
 private void chkLabelColor_CheckedChanged (object sender, EventArgs e) {
  if (isLoading) {
   return;
  }
  SaveGraphParams();
 }

 /// <summary>
 /// The value from the 6-to-96 spinner is cast to byte, which drops any fraction, and stored in the
 /// float LabelSize. The label colour box is then ticked silently, as for the trim size.
 /// </summary>
 private void nudLabelSize_ValueChanged (object sender, EventArgs e) {
  if (isLoading) {
   return;
  }
  graphParams.LabelSize = (byte)nudLabelSize.Value;
  isLoading = true;
  chkLabelColor.Checked = true;
  isLoading = false;
  SaveGraphParams();
 }

 private void TimeGraphSettingsForm_Load (object sender, EventArgs e) {
 }

 /// <summary>
 /// SaveGraphParams applies this tick to the high byte of AxisColor.
 /// </summary>
 private void chkAxisColor_CheckedChanged (object sender, EventArgs e) {
  if (isLoading) {
   return;
  }
  SaveGraphParams();
 }

 /// <summary>
 /// Same flow as picBackColor_Click, applied to AxisColor and its checkbox.
 /// </summary>
 private void picAxisColor_Click (object sender, EventArgs e) {
  Core.ColorPicker.Color = picAxisColor.BackColor;
  if (Core.ColorPicker.ShowDialog() == DialogResult.OK) {
   picAxisColor.BackColor = Core.ColorPicker.Color;
   picAxisColor.Refresh();
   graphParams.AxisColor = (uint)(Core.ColorPicker.Color.ToArgb() & 0x00FFFFFF);
   isLoading = true;
   chkAxisColor.Checked = true;
   isLoading = false;
   SaveGraphParams();
  }
 }

 /// <summary>
 /// The spinner range of 1 to 8 fits the byte cast. Like the interval below, this change silently
 /// ticks the axis colour box before saving.
 /// </summary>
 private void nudAxisSize_ValueChanged (object sender, EventArgs e) {
  if (isLoading) {
   return;
  }
  graphParams.AxisSize = (byte)nudAxisSize.Value;
  isLoading = true;
  chkAxisColor.Checked = true;
  isLoading = false;
  SaveGraphParams();
 }

 /// <summary>
 /// The interval comes from a 0-to-999999 spinner with two decimals and is stored as a float. This
 /// change also ticks the axis colour box.
 /// </summary>
 private void nudAxisInterval_ValueChanged (object sender, EventArgs e) {
  if (isLoading) {
   return;
  }
  graphParams.AxisInterval = (float)nudAxisInterval.Value;
  isLoading = true;
  chkAxisColor.Checked = true;
  isLoading = false;
  SaveGraphParams();
 }

 /// <summary>
 /// Disposes the component container, which holds the tooltip, before the base form disposes its
 /// controls.
 /// </summary>
 protected override void Dispose (bool disposing) {
  if (disposing) {
   if ( components != null)
   {
    components.Dispose();
   }
  }
  base.Dispose (disposing);
 }
  #region Windows Form Designer generated code
 /// <summary>
 /// Builds and lays out the controls. Each handler is attached after its control's default Value is
 /// set, so the defaults do not fire it. BeginInit and EndInit bracket the spinner and picture
 /// setup.
 /// </summary>
 private void InitializeComponent () {
  components = new Container();
  lblThickness = new Label();
  nudThickness = new NumericUpDown();
  nudLabelSize = new NumericUpDown();
  picLabelColor = new PictureBox();
  chkLabelColor = new CheckBox();
  txtLabel = new TextBox();
  chkOptionBit64 = new CheckBox();
  chkOptionBit1 = new CheckBox();
  nudTrimSize = new NumericUpDown();
  picLineColor = new PictureBox();
  lblLine = new Label();
  picTrimColor = new PictureBox();
  chkTrimColor = new CheckBox();
  picBackColor = new PictureBox();
  chkBackColor = new CheckBox();
  chkMax = new CheckBox();
  chkMin = new CheckBox();
  lblMax = new Label();
  nudMax = new NumericUpDown();
  nudMin = new NumericUpDown();
  lblMin = new Label();
  cbField = new ComboBox();
  lblField = new Label();
  lblTimeSpanUnit = new Label();
  lblTimeSpan = new Label();
  nudTimeSpan = new NumericUpDown();
  toolTip = new ToolTip(components);
  chkOptionBit128 = new CheckBox();
  picAxisColor = new PictureBox();
  chkAxisColor = new CheckBox();
  nudAxisSize = new NumericUpDown();
  nudAxisInterval = new NumericUpDown();
  lblAxisSize = new Label();
  lblAxisInterval = new Label();
  ((ISupportInitialize)nudThickness).BeginInit();
  ((ISupportInitialize)nudLabelSize).BeginInit();
  ((ISupportInitialize)picLabelColor).BeginInit();
  ((ISupportInitialize)nudTrimSize).BeginInit();
  ((ISupportInitialize)picLineColor).BeginInit();
  ((ISupportInitialize)picTrimColor).BeginInit();
  ((ISupportInitialize)picBackColor).BeginInit();
  ((ISupportInitialize)nudMax).BeginInit();
  ((ISupportInitialize)nudMin).BeginInit();
  ((ISupportInitialize)nudTimeSpan).BeginInit();
  ((ISupportInitialize)picAxisColor).BeginInit();
  ((ISupportInitialize)nudAxisSize).BeginInit();
  ((ISupportInitialize)nudAxisInterval).BeginInit();
  // Layout stays suspended until every control is configured and added.
  this.SuspendLayout();
  //
  // lblThickness
  //
  lblThickness.Location = new Point(116, 164);
  lblThickness.Name = ResourceStrings.LoadStringResource(1183617517);
  lblThickness.Size = new Size(64, 15);
  lblThickness.TabIndex = 236;
  lblThickness.Text = ResourceStrings.LoadStringResource(1183629306);
  lblThickness.TextAlign = ContentAlignment.TopRight;
  //
  // nudThickness
  //
  nudThickness.Location = new Point(186, 161);
  // decimal(int[]) takes the low, mid, high and flags words, so { 12, 0, 0, 0 } is 12.
  nudThickness.Maximum = new decimal(new int[] { 12, 0, 0, 0 });
  nudThickness.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
  nudThickness.Name = ResourceStrings.LoadStringResource(1183628335);
  nudThickness.Size = new Size(40, 20);
  nudThickness.TabIndex = 235;
  toolTip.SetToolTip(nudThickness, ResourceStrings.LoadStringResource(1183629390));
  nudThickness.Value = new decimal(new int[] { 3, 0, 0, 0 });
  nudThickness.ValueChanged += new EventHandler(nudThickness_ValueChanged);
  //
  // nudLabelSize
  //
  nudLabelSize.Font = new Font(ResourceStrings.LoadStringResource(1183619837), 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
  nudLabelSize.Location = new Point(213, 193);
  nudLabelSize.Maximum = new decimal(new int[] { 96, 0, 0, 0 });
  nudLabelSize.Minimum = new decimal(new int[] { 6, 0, 0, 0 });
  nudLabelSize.Name = ResourceStrings.LoadStringResource(1183628611);
  nudLabelSize.Size = new Size(40, 20);
  nudLabelSize.TabIndex = 234;
  toolTip.SetToolTip(nudLabelSize, ResourceStrings.LoadStringResource(1183628638));
  nudLabelSize.Value = new decimal(new int[] { 34, 0, 0, 0 });
  nudLabelSize.ValueChanged += new EventHandler(nudLabelSize_ValueChanged);
  //
  // picLabelColor
  //
  picLabelColor.BackColor = Color.White;
  picLabelColor.BorderStyle = BorderStyle.FixedSingle;
  picLabelColor.Cursor = Cursors.Hand;
  picLabelColor.Location = new Point(78, 193);
  picLabelColor.Name = ResourceStrings.LoadStringResource(1183628648);
  picLabelColor.Size = new Size(32, 18);
  picLabelColor.TabIndex = 233;
  picLabelColor.TabStop = false;
  toolTip.SetToolTip(picLabelColor, ResourceStrings.LoadStringResource(1183628420));
  picLabelColor.Click += new EventHandler(picLabelColor_Click);
  //
  // chkLabelColor
  //
  chkLabelColor.AutoSize = true;
  chkLabelColor.Location = new Point(22, 195);
  chkLabelColor.Name = ResourceStrings.LoadStringResource(1183628434);
  chkLabelColor.Size = new Size(55, 17);
  chkLabelColor.TabIndex = 232;
  chkLabelColor.Text = ResourceStrings.LoadStringResource(1183628451);
  toolTip.SetToolTip(chkLabelColor, ResourceStrings.LoadStringResource(1183628468));
  chkLabelColor.UseVisualStyleBackColor = true;
  chkLabelColor.CheckedChanged += new EventHandler(chkLabelColor_CheckedChanged);
  //
  // txtLabel
  //
  txtLabel.Location = new Point(115, 193);
  // 64 matches the length of the Label char array.
  txtLabel.MaxLength = 64;
  txtLabel.Name = ResourceStrings.LoadStringResource(1183628492);
  txtLabel.Size = new Size(92, 20);
  txtLabel.TabIndex = 231;
  txtLabel.Text = ResourceStrings.LoadStringResource(1183628511);
  toolTip.SetToolTip(txtLabel, ResourceStrings.LoadStringResource(1183628525));
  txtLabel.KeyDown += new KeyEventHandler(txtLabel_KeyDown);
  txtLabel.Leave += new EventHandler(txtLabel_Leave);
  //
  // chkOptionBit64
  //
  chkOptionBit64.AutoSize = true;
  chkOptionBit64.Location = new Point(131, 99);
  chkOptionBit64.Name = ResourceStrings.LoadStringResource(1183629413);
  chkOptionBit64.Size = new Size(61, 17);
  chkOptionBit64.TabIndex = 230;
  chkOptionBit64.Text = ResourceStrings.LoadStringResource(1183635133);
  toolTip.SetToolTip(chkOptionBit64, ResourceStrings.LoadStringResource(1183628591));
  chkOptionBit64.UseVisualStyleBackColor = true;
  chkOptionBit64.CheckedChanged += new EventHandler(chkOptionBit64_CheckedChanged);
  //
  // chkOptionBit1
  //
  chkOptionBit1.AutoSize = true;
  chkOptionBit1.Location = new Point(22, 99);
  chkOptionBit1.Name = ResourceStrings.LoadStringResource(1183628751);
  chkOptionBit1.Size = new Size(87, 17);
  chkOptionBit1.TabIndex = 229;
  chkOptionBit1.Text = ResourceStrings.LoadStringResource(1183628753);
  toolTip.SetToolTip(chkOptionBit1, ResourceStrings.LoadStringResource(1183628778));
  chkOptionBit1.UseVisualStyleBackColor = true;
  chkOptionBit1.CheckedChanged += new EventHandler(chkOptionBit1_CheckedChanged);
  //
  // nudTrimSize
  //
  nudTrimSize.Location = new Point(219, 133);
  nudTrimSize.Maximum = new decimal(new int[] { 16, 0, 0, 0 });
  nudTrimSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
  nudTrimSize.Name = ResourceStrings.LoadStringResource(1183628538);
  nudTrimSize.Size = new Size(34, 20);
  nudTrimSize.TabIndex = 228;
  toolTip.SetToolTip(nudTrimSize, ResourceStrings.LoadStringResource(1183628296));
  nudTrimSize.Value = new decimal(new int[] { 4, 0, 0, 0 });
  nudTrimSize.ValueChanged += new EventHandler(nudTrimSize_ValueChanged);
  //
  // picLineColor
  //
  picLineColor.BackColor = Color.White;
  picLineColor.BorderStyle = BorderStyle.FixedSingle;
  picLineColor.Cursor = Cursors.Hand;
  picLineColor.Location = new Point(78, 162);
  picLineColor.Name = ResourceStrings.LoadStringResource(1183633559);
  picLineColor.Size = new Size(32, 18);
  picLineColor.TabIndex = 227;
  picLineColor.TabStop = false;
  toolTip.SetToolTip(picLineColor, ResourceStrings.LoadStringResource(1183629427));
  picLineColor.Click += new EventHandler(picLineColor_Click);
  //
  // lblLine
  //
  lblLine.Location = new Point(28, 164);
  lblLine.Name = ResourceStrings.LoadStringResource(1183630218);
  lblLine.Size = new Size(44, 15);
  lblLine.TabIndex = 226;
  lblLine.Text = ResourceStrings.LoadStringResource(1183630233);
  lblLine.TextAlign = ContentAlignment.TopRight;
  //
  // picTrimColor
  //
  picTrimColor.BackColor = Color.White;
  picTrimColor.BorderStyle = BorderStyle.FixedSingle;
  picTrimColor.Cursor = Cursors.Hand;
  picTrimColor.Location = new Point(181, 134);
  picTrimColor.Name = ResourceStrings.LoadStringResource(1183628071);
  picTrimColor.Size = new Size(32, 18);
  picTrimColor.TabIndex = 225;
  picTrimColor.TabStop = false;
  toolTip.SetToolTip(picTrimColor, ResourceStrings.LoadStringResource(1183628082));
  picTrimColor.Click += new EventHandler(picTrimColor_Click);
  //
  // chkTrimColor
  //
  chkTrimColor.AutoSize = true;
  chkTrimColor.Location = new Point(131, 135);
  chkTrimColor.Name = ResourceStrings.LoadStringResource(1183628109);
  chkTrimColor.Size = new Size(49, 17);
  chkTrimColor.TabIndex = 224;
  chkTrimColor.Text = ResourceStrings.LoadStringResource(1183628125);
  toolTip.SetToolTip(chkTrimColor, ResourceStrings.LoadStringResource(1183628129));
  chkTrimColor.UseVisualStyleBackColor = true;
  chkTrimColor.CheckedChanged += new EventHandler(chkTrimColor_CheckedChanged);
  //
  // picBackColor
  //
  picBackColor.BackColor = Color.White;
  picBackColor.BorderStyle = BorderStyle.FixedSingle;
  picBackColor.Cursor = Cursors.Hand;
  picBackColor.Location = new Point(78, 134);
  picBackColor.Name = ResourceStrings.LoadStringResource(1183628155);
  picBackColor.Size = new Size(32, 18);
  picBackColor.TabIndex = 223;
  picBackColor.TabStop = false;
  toolTip.SetToolTip(picBackColor, ResourceStrings.LoadStringResource(1183627926));
  picBackColor.Click += new EventHandler(picBackColor_Click);
  //
  // chkBackColor
  //
  chkBackColor.AutoSize = true;
  chkBackColor.Location = new Point(22, 135);
  chkBackColor.Name = ResourceStrings.LoadStringResource(1183627947);
  chkBackColor.Size = new Size(54, 17);
  chkBackColor.TabIndex = 222;
  chkBackColor.Text = ResourceStrings.LoadStringResource(1183627963);
  toolTip.SetToolTip(chkBackColor, ResourceStrings.LoadStringResource(1183627983));
  chkBackColor.UseVisualStyleBackColor = true;
  chkBackColor.CheckedChanged += new EventHandler(chkBackColor_CheckedChanged);
  //
  // chkMax
  //
  chkMax.AutoSize = true;
  chkMax.Location = new Point(166, 41);
  chkMax.Name = ResourceStrings.LoadStringResource(1183627300);
  chkMax.Size = new Size(15, 14);
  chkMax.TabIndex = 221;
  toolTip.SetToolTip(chkMax, ResourceStrings.LoadStringResource(1183627315));
  chkMax.UseVisualStyleBackColor = true;
  chkMax.CheckedChanged += new EventHandler(chkMax_CheckedChanged);
  //
  // chkMin
  //
  chkMin.AutoSize = true;
  chkMin.Location = new Point(53, 41);
  chkMin.Name = ResourceStrings.LoadStringResource(1183627360);
  chkMin.Size = new Size(15, 14);
  chkMin.TabIndex = 220;
  toolTip.SetToolTip(chkMin, ResourceStrings.LoadStringResource(1183627391));
  chkMin.UseVisualStyleBackColor = true;
  chkMin.CheckedChanged += new EventHandler(chkMin_CheckedChanged);
  //
  // lblMax
  //
  lblMax.AutoSize = true;
  lblMax.Location = new Point(147, 40);
  lblMax.Name = ResourceStrings.LoadStringResource(1183617333);
  lblMax.Size = new Size(16, 13);
  lblMax.TabIndex = 219;
  lblMax.Text = ResourceStrings.LoadStringResource(1183628204);
  //
  // nudMax
  //
  nudMax.DecimalPlaces = 2;
  nudMax.Location = new Point(183, 38);
  nudMax.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
  // A flags word of int.MinValue sets the sign bit, so this minimum is -999999 while the maximum
  // is 999999.
  nudMax.Minimum = new decimal(new int[] { 999999, 0, 0, int.MinValue });
  nudMax.Name = ResourceStrings.LoadStringResource(1183628213);
  nudMax.Size = new Size(70, 20);
  nudMax.TabIndex = 218;
  toolTip.SetToolTip(nudMax, ResourceStrings.LoadStringResource(1183627315));
  nudMax.ValueChanged += new EventHandler(nudMax_ValueChanged);
  //
  // nudMin
  //
  nudMin.DecimalPlaces = 2;
  nudMin.Location = new Point(70, 38);
  nudMin.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
  nudMin.Minimum = new decimal(new int[] { 999999, 0, 0, int.MinValue });
  nudMin.Name = ResourceStrings.LoadStringResource(1183628230);
  nudMin.Size = new Size(70, 20);
  nudMin.TabIndex = 217;
  toolTip.SetToolTip(nudMin, ResourceStrings.LoadStringResource(1183627391));
  nudMin.ValueChanged += new EventHandler(nudMin_ValueChanged);
  //
  // lblMin
  //
  lblMin.Location = new Point(5, 40);
  lblMin.Name = ResourceStrings.LoadStringResource(1183617302);
  lblMin.Size = new Size(44, 15);
  lblMin.TabIndex = 216;
  lblMin.Text = ResourceStrings.LoadStringResource(1183628235);
  lblMin.TextAlign = ContentAlignment.TopRight;
  //
  // cbField
  //
  cbField.DropDownStyle = ComboBoxStyle.DropDownList;
  cbField.FormattingEnabled = true;
  cbField.Location = new Point(55, 6);
  cbField.Name = ResourceStrings.LoadStringResource(1183627465);
  cbField.Size = new Size(198, 21);
  cbField.TabIndex = 215;
  toolTip.SetToolTip(cbField, ResourceStrings.LoadStringResource(1183627480));
  cbField.SelectedIndexChanged += new EventHandler(cbField_SelectedIndexChanged);
  //
  // lblField
  //
  lblField.Location = new Point(13, 9);
  lblField.Name = ResourceStrings.LoadStringResource(1183627264);
  lblField.Size = new Size(36, 15);
  lblField.TabIndex = 214;
  lblField.Text = ResourceStrings.LoadStringResource(1183627283);
  lblField.TextAlign = ContentAlignment.TopRight;
  //
  // lblTimeSpanUnit
  //
  lblTimeSpanUnit.AutoSize = true;
  lblTimeSpanUnit.Location = new Point(124, 66);
  lblTimeSpanUnit.Name = ResourceStrings.LoadStringResource(1183617088);
  lblTimeSpanUnit.Size = new Size(24, 13);
  lblTimeSpanUnit.TabIndex = 244;
  lblTimeSpanUnit.Text = ResourceStrings.LoadStringResource(1183630253);
  //
  // lblTimeSpan
  //
  lblTimeSpan.Location = new Point(0, 67);
  lblTimeSpan.Name = ResourceStrings.LoadStringResource(1183618821);
  lblTimeSpan.Size = new Size(64, 15);
  lblTimeSpan.TabIndex = 243;
  lblTimeSpan.Text = ResourceStrings.LoadStringResource(1183630259);
  lblTimeSpan.TextAlign = ContentAlignment.TopRight;
  //
  // nudTimeSpan
  //
  nudTimeSpan.DecimalPlaces = 1;
  nudTimeSpan.Location = new Point(70, 64);
  // Only a maximum is set, so the minimum stays at the NumericUpDown default of 0.
  nudTimeSpan.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
  nudTimeSpan.Name = ResourceStrings.LoadStringResource(1183630272);
  nudTimeSpan.Size = new Size(51, 20);
  nudTimeSpan.TabIndex = 242;
  toolTip.SetToolTip(nudTimeSpan, ResourceStrings.LoadStringResource(1183630302));
  nudTimeSpan.Value = new decimal(new int[] { 10, 0, 0, 0 });
  nudTimeSpan.ValueChanged += new EventHandler(nudTimeSpan_ValueChanged);
  //
  // chkOptionBit128
  //
  chkOptionBit128.AutoSize = true;
  chkOptionBit128.Location = new Point(158, 66);
  chkOptionBit128.Name = ResourceStrings.LoadStringResource(1183628374);
  chkOptionBit128.Size = new Size(101, 17);
  chkOptionBit128.TabIndex = 245;
  chkOptionBit128.Text = ResourceStrings.LoadStringResource(1183628391);
  toolTip.SetToolTip(chkOptionBit128, ResourceStrings.LoadStringResource(1183628401));
  chkOptionBit128.UseVisualStyleBackColor = true;
  chkOptionBit128.CheckedChanged += new EventHandler(chkOptionBit128_CheckedChanged);
  //
  // picAxisColor
  //
  picAxisColor.BackColor = Color.White;
  picAxisColor.BorderStyle = BorderStyle.FixedSingle;
  picAxisColor.Cursor = Cursors.Hand;
  picAxisColor.Location = new Point(78, 224);
  picAxisColor.Name = ResourceStrings.LoadStringResource(1183633606);
  picAxisColor.Size = new Size(32, 18);
  picAxisColor.TabIndex = 247;
  picAxisColor.TabStop = false;
  toolTip.SetToolTip(picAxisColor, ResourceStrings.LoadStringResource(1183628420));
  picAxisColor.Click += new EventHandler(picAxisColor_Click);
  //
  // chkAxisColor
  //
  chkAxisColor.AutoSize = true;
  chkAxisColor.Location = new Point(22, 225);
  chkAxisColor.Name = ResourceStrings.LoadStringResource(1183634156);
  chkAxisColor.Size = new Size(48, 17);
  chkAxisColor.TabIndex = 246;
  chkAxisColor.Text = ResourceStrings.LoadStringResource(1183630092);
  toolTip.SetToolTip(chkAxisColor, ResourceStrings.LoadStringResource(1183628468));
  chkAxisColor.UseVisualStyleBackColor = true;
  chkAxisColor.CheckedChanged += new EventHandler(chkAxisColor_CheckedChanged);
  //
  // nudAxisSize
  //
  nudAxisSize.Location = new Point(186, 224);
  nudAxisSize.Maximum = new decimal(new int[] { 8, 0, 0, 0 });
  nudAxisSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
  nudAxisSize.Name = ResourceStrings.LoadStringResource(1183634008);
  nudAxisSize.Size = new Size(40, 20);
  nudAxisSize.TabIndex = 248;
  toolTip.SetToolTip(nudAxisSize, ResourceStrings.LoadStringResource(1183629390));
  nudAxisSize.Value = new decimal(new int[] { 2, 0, 0, 0 });
  nudAxisSize.ValueChanged += new EventHandler(nudAxisSize_ValueChanged);
  //
  // nudAxisInterval
  //
  nudAxisInterval.DecimalPlaces = 2;
  nudAxisInterval.Location = new Point(186, 250);
  // Only a maximum is set, so the interval cannot go below the default minimum of 0.
  nudAxisInterval.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
  nudAxisInterval.Name = ResourceStrings.LoadStringResource(1183630096);
  nudAxisInterval.Size = new Size(67, 20);
  nudAxisInterval.TabIndex = 250;
  toolTip.SetToolTip(nudAxisInterval, ResourceStrings.LoadStringResource(1183630302));
  nudAxisInterval.Value = new decimal(new int[] { 10, 0, 0, 0 });
  nudAxisInterval.ValueChanged += new EventHandler(nudAxisInterval_ValueChanged);
  //
  // lblAxisSize
  //
  lblAxisSize.Location = new Point(116, 226);
  lblAxisSize.Name = ResourceStrings.LoadStringResource(1183630122);
  lblAxisSize.Size = new Size(64, 15);
  lblAxisSize.TabIndex = 249;
  lblAxisSize.Text = ResourceStrings.LoadStringResource(1183624707);
  lblAxisSize.TextAlign = ContentAlignment.TopRight;
  //
  // lblAxisInterval
  //
  lblAxisInterval.Location = new Point(116, 252);
  lblAxisInterval.Name = ResourceStrings.LoadStringResource(1183630136);
  lblAxisInterval.Size = new Size(64, 15);
  lblAxisInterval.TabIndex = 251;
  lblAxisInterval.Text = ResourceStrings.LoadStringResource(1183624606);
  lblAxisInterval.TextAlign = ContentAlignment.TopRight;
  //
  // TimeGraphSettingsForm
  //
  this.AutoScaleDimensions = new SizeF(6f, 13f);
  this.AutoScaleMode = AutoScaleMode.Font;
  this.ClientSize = new Size(258, 274);
  this.Controls.Add(lblAxisInterval);
  this.Controls.Add(nudAxisInterval);
  this.Controls.Add(lblAxisSize);
  this.Controls.Add(nudAxisSize);
  this.Controls.Add(picAxisColor);
  this.Controls.Add(chkAxisColor);
  this.Controls.Add(chkOptionBit128);
  this.Controls.Add(lblTimeSpanUnit);
  this.Controls.Add(lblTimeSpan);
  this.Controls.Add(nudTimeSpan);
  this.Controls.Add(lblThickness);
  this.Controls.Add(nudThickness);
  this.Controls.Add(nudLabelSize);
  this.Controls.Add(picLabelColor);
  this.Controls.Add(chkLabelColor);
  this.Controls.Add(txtLabel);
  this.Controls.Add(chkOptionBit64);
  this.Controls.Add(chkOptionBit1);
  this.Controls.Add(nudTrimSize);
  this.Controls.Add(picLineColor);
  this.Controls.Add(lblLine);
  this.Controls.Add(picTrimColor);
  this.Controls.Add(chkTrimColor);
  this.Controls.Add(picBackColor);
  this.Controls.Add(chkBackColor);
  this.Controls.Add(chkMax);
  this.Controls.Add(chkMin);
  this.Controls.Add(lblMax);
  this.Controls.Add(nudMax);
  this.Controls.Add(nudMin);
  this.Controls.Add(lblMin);
  this.Controls.Add(cbField);
  this.Controls.Add(lblField);
  // StartPosition Manual makes the form open at its Location value rather than at a computed
  // position.
  this.FormBorderStyle = FormBorderStyle.None;
  this.Name = ResourceStrings.LoadStringResource(1183630162);
  this.StartPosition = FormStartPosition.Manual;
  this.Text = ResourceStrings.LoadStringResource(1183619356);
  this.Load += new EventHandler(TimeGraphSettingsForm_Load);
  ((ISupportInitialize)nudThickness).EndInit();
  ((ISupportInitialize)nudLabelSize).EndInit();
  ((ISupportInitialize)picLabelColor).EndInit();
  ((ISupportInitialize)nudTrimSize).EndInit();
  ((ISupportInitialize)picLineColor).EndInit();
  ((ISupportInitialize)picTrimColor).EndInit();
  ((ISupportInitialize)picBackColor).EndInit();
  ((ISupportInitialize)nudMax).EndInit();
  ((ISupportInitialize)nudMin).EndInit();
  ((ISupportInitialize)nudTimeSpan).EndInit();
  ((ISupportInitialize)picAxisColor).EndInit();
  ((ISupportInitialize)nudAxisSize).EndInit();
  ((ISupportInitialize)nudAxisInterval).EndInit();
  // ResumeLayout(false) leaves the layout pass to the PerformLayout call that follows.
  this.ResumeLayout(false);
  this.PerformLayout();
 }

 /// <summary>
 /// Mirrors the native parameter block field for field. With Pack 8 and CharSet Unicode, each
 /// 64-char array marshals to 128 bytes, so Field and Label fill bytes 0 to 255. After them come
 /// Min at 256, Max at 264, TimeSpan at 272, the four colours at 280 to 295 and LabelFont at 296 to
 /// 423. Then LabelSize sits at 424, the four bytes at 428 to 431, AxisColor at 432, AxisInterval
 /// at 436, AxisSize at 440 and Reserved5 at 444, for 448 bytes in all.
 /// </summary>
 [StructLayout (LayoutKind.Sequential,Pack=8,CharSet=CharSet.Unicode)]
 public struct TimeGraphParamStruct
  {
  //Do not change order of members or change the Pack, CharSet attributes!!!
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
    public char[] Field;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
    public char[] Label;
    public double Min;
    public double Max;
    public float TimeSpan;
    public uint Reserved;
    /// <summary>
    /// Colour words keep RGB in the low 24 bits. For the Back, Trim, Label and Axis colours, a high
    /// byte of 0xFF means the matching checkbox is unticked.
    /// </summary>
    public uint BackColor;
    public uint TrimColor;
    public uint LineColor;
    public uint LabelColor;
    /// <summary>
    /// This form never edits LabelFont, LabelStyle or the Reserved fields. They keep the values
    /// read by LoadGraphParams, because SaveGraphParams sends the whole struct back.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
    public char[] LabelFont;
    public float LabelSize;
    public byte LabelStyle;
    /// <summary>
    /// Bits 1, 64 and 128 are tied to the three option checkboxes. The handlers clear or set only
    /// their own bit, so other bits pass through unchanged.
    /// </summary>
    public byte Options;
    public byte TrimSize;
    public byte Thickness;
    public uint AxisColor;
    public float AxisInterval;
    public byte AxisSize;
    public byte Reserved2;
    public byte Reserved3;
    public byte Reserved4;
    public uint Reserved5;
    }
  #endregion
 }
