/// <summary>
/// Edits one light record's settings in a borderless panel. LoadSettings(index) reads the record
/// and its device info from Core.BreakpointApi as marshalled structs and fills the controls while
/// the loading flag is set. After that, each control handler changes the cached settings struct and
/// calls ApplyChanges. ApplyChanges saves an undo state and runs CommitSettings, which folds the
/// enable checkboxes into the high byte of their colors, writes the whole struct back through
/// SetElementParams and asks the main form to refresh. Color pickers clear a color's high byte and
/// tick its checkbox while loading is set, so only one commit follows. LoadSettings must run first,
/// because handlers write to the record at recordIndex.
/// </summary>
public sealed class SettingsForm2 : System.Windows.Forms.Form {
private System.ComponentModel.IContainer components;
private System.Windows.Forms.ComboBox playerComboBox;
private System.Windows.Forms.Label playerLabel;
private System.Windows.Forms.Label positionLabel;
private System.Windows.Forms.NumericUpDown xNumeric;
private System.Windows.Forms.NumericUpDown yNumeric;
private System.Windows.Forms.Label yLabel;
private System.Windows.Forms.CheckBox useXCheckBox;
private System.Windows.Forms.CheckBox useYCheckBox;
private System.Windows.Forms.Label headingLabel;
private System.Windows.Forms.NumericUpDown headingNumeric;
private System.Windows.Forms.NumericUpDown arcNumeric;
private System.Windows.Forms.Label arcLabel;
private System.Windows.Forms.CheckBox useArcCheckBox;
private System.Windows.Forms.CheckBox sweepCheckBox;
private System.Windows.Forms.CheckBox frameCheckBox;
private System.Windows.Forms.PictureBox frameColorBox;
private System.Windows.Forms.PictureBox flashColorBox;
private System.Windows.Forms.CheckBox flashCheckBox;
private System.Windows.Forms.Label maxArcLabel;
private System.Windows.Forms.PictureBox maxFlashColorBox;
private System.Windows.Forms.PictureBox maxHoldColorBox;
private System.Windows.Forms.Label zoomLabel;
private System.Windows.Forms.PictureBox zoomColorBox;
private System.Windows.Forms.Label arcColorLabel;
private System.Windows.Forms.PictureBox arcColorBox;
private System.Windows.Forms.PictureBox secondaryArcColorBox;
private System.Windows.Forms.CheckBox secondaryArcCheckBox;
private System.Windows.Forms.NumericUpDown zoomNumeric;
private System.Windows.Forms.Label zoomColorLabel;
private System.Windows.Forms.Button changeVariablesButton;
private System.Windows.Forms.TextBox nameTextBox;
private System.Windows.Forms.CheckBox nameCheckBox;
private System.Windows.Forms.PictureBox nameColorBox;
private System.Windows.Forms.Label partLabel;
private System.Windows.Forms.ComboBox partComboBox;
private System.Windows.Forms.CheckBox toggleCheckBox;
private System.Windows.Forms.CheckBox pulseCheckBox;
private System.Windows.Forms.PictureBox pulseColorBox;
private System.Windows.Forms.Label secondZoomLabel;
private System.Windows.Forms.NumericUpDown secondZoomNumeric;
private System.Windows.Forms.PictureBox secondZoomColorBox;
private System.Windows.Forms.CheckBox secondZoomCheckBox;
private System.Windows.Forms.ToolTip toolTip;
private System.Windows.Forms.NumericUpDown pulseDurationNumeric;
private System.Windows.Forms.CheckBox pulseEnabledCheckBox;
private System.Windows.Forms.NumericUpDown pulseIntervalNumeric;
private System.Windows.Forms.PictureBox secondFrameColorBox;
private System.Windows.Forms.CheckBox secondFrameCheckBox;
/// <summary>
/// True while controls are being set from code. ApplyChanges and CommitSettings return at once
/// while it is set, and most change handlers check it first, so filling the form neither writes
/// back nor pushes undo states.
/// </summary>
private bool loading;
/// <summary>
/// The record being edited. It stays at uint.MaxValue until LoadSettings sets it.
/// </summary>
private uint recordIndex;
private MainForm mainForm;
/// <summary>
/// Managed copy of the record's parameters. Handlers edit fields of this copy, and CommitSettings
/// writes all of it back at once.
/// </summary>
private Core.BreakpointApi.SettingsRecord2 settings;
/// <summary>
/// ChannelIndex picks which field names are listed and resolved; the code treats 255 as having no
/// fields to list.
/// </summary>
private Core.BreakpointApi.DeviceInfo deviceInfo;
/// <summary>
/// Keeps the owner, which supplies the modified flag, the view refresh and the application title.
/// </summary>
public SettingsForm2(MainForm owner) {
this.recordIndex = uint.MaxValue;
this.mainForm = owner;
this.InitializeComponent();
}
protected override void Dispose(bool disposing) {
if (disposing && this.components != null) {
this.components.Dispose();
}
base.Dispose(disposing);
}
private void InitializeComponent() {
this.components = new System.ComponentModel.Container();
this.playerComboBox = new System.Windows.Forms.ComboBox();
this.playerLabel = new System.Windows.Forms.Label();
this.positionLabel = new System.Windows.Forms.Label();
this.xNumeric = new System.Windows.Forms.NumericUpDown();
this.yNumeric = new System.Windows.Forms.NumericUpDown();
this.yLabel = new System.Windows.Forms.Label();
this.useXCheckBox = new System.Windows.Forms.CheckBox();
this.useYCheckBox = new System.Windows.Forms.CheckBox();
this.headingLabel = new System.Windows.Forms.Label();
this.headingNumeric = new System.Windows.Forms.NumericUpDown();
this.arcNumeric = new System.Windows.Forms.NumericUpDown();
this.arcLabel = new System.Windows.Forms.Label();
this.useArcCheckBox = new System.Windows.Forms.CheckBox();
this.sweepCheckBox = new System.Windows.Forms.CheckBox();
this.frameCheckBox = new System.Windows.Forms.CheckBox();
this.frameColorBox = new System.Windows.Forms.PictureBox();
this.flashColorBox = new System.Windows.Forms.PictureBox();
this.flashCheckBox = new System.Windows.Forms.CheckBox();
this.maxArcLabel = new System.Windows.Forms.Label();
this.maxFlashColorBox = new System.Windows.Forms.PictureBox();
this.maxHoldColorBox = new System.Windows.Forms.PictureBox();
this.zoomLabel = new System.Windows.Forms.Label();
this.zoomColorBox = new System.Windows.Forms.PictureBox();
this.arcColorLabel = new System.Windows.Forms.Label();
this.arcColorBox = new System.Windows.Forms.PictureBox();
this.secondaryArcColorBox = new System.Windows.Forms.PictureBox();
this.secondaryArcCheckBox = new System.Windows.Forms.CheckBox();
this.zoomNumeric = new System.Windows.Forms.NumericUpDown();
this.zoomColorLabel = new System.Windows.Forms.Label();
this.changeVariablesButton = new System.Windows.Forms.Button();
this.nameTextBox = new System.Windows.Forms.TextBox();
this.nameCheckBox = new System.Windows.Forms.CheckBox();
this.nameColorBox = new System.Windows.Forms.PictureBox();
this.partLabel = new System.Windows.Forms.Label();
this.partComboBox = new System.Windows.Forms.ComboBox();
this.toggleCheckBox = new System.Windows.Forms.CheckBox();
this.pulseCheckBox = new System.Windows.Forms.CheckBox();
this.pulseColorBox = new System.Windows.Forms.PictureBox();
this.secondZoomLabel = new System.Windows.Forms.Label();
this.secondZoomNumeric = new System.Windows.Forms.NumericUpDown();
this.secondZoomColorBox = new System.Windows.Forms.PictureBox();
this.secondZoomCheckBox = new System.Windows.Forms.CheckBox();
this.toolTip = new System.Windows.Forms.ToolTip(this.components);
this.pulseDurationNumeric = new System.Windows.Forms.NumericUpDown();
this.pulseEnabledCheckBox = new System.Windows.Forms.CheckBox();
this.pulseIntervalNumeric = new System.Windows.Forms.NumericUpDown();
this.secondFrameColorBox = new System.Windows.Forms.PictureBox();
this.secondFrameCheckBox = new System.Windows.Forms.CheckBox();
((System.ComponentModel.ISupportInitialize)(this.xNumeric)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.yNumeric)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.headingNumeric)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.arcNumeric)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.frameColorBox)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.flashColorBox)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.maxFlashColorBox)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.maxHoldColorBox)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.zoomColorBox)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.arcColorBox)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.secondaryArcColorBox)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.zoomNumeric)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.nameColorBox)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.pulseColorBox)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.secondZoomNumeric)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.secondZoomColorBox)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.pulseDurationNumeric)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.pulseIntervalNumeric)).BeginInit();
((System.ComponentModel.ISupportInitialize)(this.secondFrameColorBox)).BeginInit();
this.SuspendLayout();
// 
// playerComboBox
// 
this.playerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
this.playerComboBox.FormattingEnabled = true;
this.playerComboBox.Location = new System.Drawing.Point(48, 7);
this.playerComboBox.Name = "playerComboBox";
this.playerComboBox.Size = new System.Drawing.Size(198, 21);
this.playerComboBox.TabIndex = 4;
this.toolTip.SetToolTip(this.playerComboBox, "Select a player for the grid light.\r\nIf only \"None\" appears as a choice then no " +
"players are available in this race.\r\nCheck the Players window");
this.playerComboBox.SelectedIndexChanged += new System.EventHandler(this.playerComboBox_SelectedIndexChanged);
// 
// playerLabel
// 
this.playerLabel.Location = new System.Drawing.Point(6, 10);
this.playerLabel.Name = "playerLabel";
this.playerLabel.Size = new System.Drawing.Size(36, 15);
this.playerLabel.TabIndex = 3;
this.playerLabel.Text = "Player";
this.playerLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
// 
// positionLabel
// 
this.positionLabel.Location = new System.Drawing.Point(-2, 41);
this.positionLabel.Name = "positionLabel";
this.positionLabel.Size = new System.Drawing.Size(44, 15);
this.positionLabel.TabIndex = 7;
this.positionLabel.Text = "Position";
this.positionLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
// 
// xNumeric
// 
this.xNumeric.DecimalPlaces = 2;
this.xNumeric.Location = new System.Drawing.Point(63, 39);
this.xNumeric.Maximum = new decimal(new int[] {
999999,
0,
0,
0});
this.xNumeric.Minimum = new decimal(new int[] {
999999,
0,
0,
-2147483648});
this.xNumeric.Name = "xNumeric";
this.xNumeric.Size = new System.Drawing.Size(70, 20);
this.xNumeric.TabIndex = 8;
this.toolTip.SetToolTip(this.xNumeric, "Relative X position of the light around the player position");
this.xNumeric.ValueChanged += new System.EventHandler(this.xNumeric_ValueChanged);
// 
// yNumeric
// 
this.yNumeric.DecimalPlaces = 2;
this.yNumeric.Location = new System.Drawing.Point(176, 39);
this.yNumeric.Maximum = new decimal(new int[] {
999999,
0,
0,
0});
this.yNumeric.Minimum = new decimal(new int[] {
999999,
0,
0,
-2147483648});
this.yNumeric.Name = "yNumeric";
this.yNumeric.Size = new System.Drawing.Size(70, 20);
this.yNumeric.TabIndex = 9;
this.toolTip.SetToolTip(this.yNumeric, "Absolute vertical coordinate of the light");
this.yNumeric.ValueChanged += new System.EventHandler(this.yNumeric_ValueChanged);
// 
// yLabel
// 
this.yLabel.AutoSize = true;
this.yLabel.Location = new System.Drawing.Point(140, 41);
this.yLabel.Name = "yLabel";
this.yLabel.Size = new System.Drawing.Size(16, 13);
this.yLabel.TabIndex = 10;
this.yLabel.Text = "Y=";
// 
// useXCheckBox
// 
this.useXCheckBox.AutoSize = true;
this.useXCheckBox.Location = new System.Drawing.Point(46, 42);
this.useXCheckBox.Name = "useXCheckBox";
this.useXCheckBox.Size = new System.Drawing.Size(15, 14);
this.useXCheckBox.TabIndex = 11;
this.toolTip.SetToolTip(this.useXCheckBox, "Relative X position of the light around the player position");
this.useXCheckBox.UseVisualStyleBackColor = true;
this.useXCheckBox.CheckedChanged += new System.EventHandler(this.useXCheckBox_CheckedChanged);
// 
// useYCheckBox
// 
this.useYCheckBox.AutoSize = true;
this.useYCheckBox.Location = new System.Drawing.Point(159, 42);
this.useYCheckBox.Name = "useYCheckBox";
this.useYCheckBox.Size = new System.Drawing.Size(15, 14);
this.useYCheckBox.TabIndex = 12;
this.toolTip.SetToolTip(this.useYCheckBox, "Absolute vertical coordinate of the light");
this.useYCheckBox.UseVisualStyleBackColor = true;
this.useYCheckBox.CheckedChanged += new System.EventHandler(this.useYCheckBox_CheckedChanged);
// 
// headingLabel
// 
this.headingLabel.Location = new System.Drawing.Point(0, 182);
this.headingLabel.Name = "headingLabel";
this.headingLabel.Size = new System.Drawing.Size(44, 15);
this.headingLabel.TabIndex = 13;
this.headingLabel.Text = "Heading";
this.headingLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
// 
// headingNumeric
// 
this.headingNumeric.Location = new System.Drawing.Point(46, 180);
this.headingNumeric.Maximum = new decimal(new int[] {
360,
0,
0,
0});
this.headingNumeric.Minimum = new decimal(new int[] {
1,
0,
0,
0});
this.headingNumeric.Name = "headingNumeric";
this.headingNumeric.Size = new System.Drawing.Size(42, 20);
this.headingNumeric.TabIndex = 14;
this.toolTip.SetToolTip(this.headingNumeric, "Heading of the light, in degrees.\r\n\r\n NW  N  NE\r\n  W  *  E\r\n SW  S  SE");
this.headingNumeric.Value = new decimal(new int[] {
270,
0,
0,
0});
this.headingNumeric.ValueChanged += new System.EventHandler(this.headingNumeric_ValueChanged);
// 
// arcNumeric
// 
this.arcNumeric.Location = new System.Drawing.Point(206, 180);
this.arcNumeric.Maximum = new decimal(new int[] {
359,
0,
0,
0});
this.arcNumeric.Name = "arcNumeric";
this.arcNumeric.Size = new System.Drawing.Size(40, 20);
this.arcNumeric.TabIndex = 16;
this.toolTip.SetToolTip(this.arcNumeric, "Arc to sweep, as degrees\r\n\r\nZero or 360 lets the sweep or pulse arc follow the\r\n" +
"distance between two objects");
this.arcNumeric.ValueChanged += new System.EventHandler(this.arcNumeric_ValueChanged);
// 
// arcLabel
// 
this.arcLabel.Location = new System.Drawing.Point(140, 182);
this.arcLabel.Name = "arcLabel";
this.arcLabel.Size = new System.Drawing.Size(48, 15);
this.arcLabel.TabIndex = 15;
this.arcLabel.Text = "Arc";
this.arcLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
// 
// useArcCheckBox
// 
this.useArcCheckBox.AutoSize = true;
this.useArcCheckBox.Location = new System.Drawing.Point(189, 183);
this.useArcCheckBox.Name = "useArcCheckBox";
this.useArcCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
this.useArcCheckBox.Size = new System.Drawing.Size(15, 14);
this.useArcCheckBox.TabIndex = 17;
this.toolTip.SetToolTip(this.useArcCheckBox, "Check to use a value other than 360 but not 0");
this.useArcCheckBox.UseVisualStyleBackColor = true;
this.useArcCheckBox.CheckedChanged += new System.EventHandler(this.useArcCheckBox_CheckedChanged);
// 
// sweepCheckBox
// 
this.sweepCheckBox.AutoSize = true;
this.sweepCheckBox.Location = new System.Drawing.Point(92, 181);
this.sweepCheckBox.Name = "sweepCheckBox";
this.sweepCheckBox.Size = new System.Drawing.Size(51, 17);
this.sweepCheckBox.TabIndex = 18;
this.sweepCheckBox.Text = "Sweep";
this.toolTip.SetToolTip(this.sweepCheckBox, "Check to use sweep effect");
this.sweepCheckBox.UseVisualStyleBackColor = true;
this.sweepCheckBox.CheckedChanged += new System.EventHandler(this.sweepCheckBox_CheckedChanged);
// 
// frameCheckBox
// 
this.frameCheckBox.AutoSize = true;
this.frameCheckBox.Location = new System.Drawing.Point(15, 207);
this.frameCheckBox.Name = "frameCheckBox";
this.frameCheckBox.Size = new System.Drawing.Size(53, 17);
this.frameCheckBox.TabIndex = 76;
this.frameCheckBox.Text = "Frame";
this.toolTip.SetToolTip(this.frameCheckBox, "Check to show the frame. This is required to show zooming effect");
this.frameCheckBox.UseVisualStyleBackColor = true;
this.frameCheckBox.CheckedChanged += new System.EventHandler(this.frameCheckBox_CheckedChanged);
// 
// frameColorBox
// 
this.frameColorBox.BackColor = System.Drawing.Color.White;
this.frameColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
this.frameColorBox.Cursor = System.Windows.Forms.Cursors.Hand;
this.frameColorBox.Location = new System.Drawing.Point(71, 206);
this.frameColorBox.Name = "frameColorBox";
this.frameColorBox.Size = new System.Drawing.Size(32, 18);
this.frameColorBox.TabIndex = 77;
this.frameColorBox.TabStop = false;
this.toolTip.SetToolTip(this.frameColorBox, "Frame color");
this.frameColorBox.Click += new System.EventHandler(this.frameColorBox_Click);
// 
// flashColorBox
// 
this.flashColorBox.BackColor = System.Drawing.Color.White;
this.flashColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
this.flashColorBox.Cursor = System.Windows.Forms.Cursors.Hand;
this.flashColorBox.Location = new System.Drawing.Point(214, 206);
this.flashColorBox.Name = "flashColorBox";
this.flashColorBox.Size = new System.Drawing.Size(32, 18);
this.flashColorBox.TabIndex = 79;
this.flashColorBox.TabStop = false;
this.toolTip.SetToolTip(this.flashColorBox, "Flash color");
this.flashColorBox.Click += new System.EventHandler(this.flashColorBox_Click);
// 
// flashCheckBox
// 
this.flashCheckBox.AutoSize = true;
this.flashCheckBox.Location = new System.Drawing.Point(168, 207);
this.flashCheckBox.Name = "flashCheckBox";
this.flashCheckBox.Size = new System.Drawing.Size(49, 17);
this.flashCheckBox.TabIndex = 78;
this.flashCheckBox.Text = "Flash";
this.toolTip.SetToolTip(this.flashCheckBox, "Check to enable or show flash\r\n\r\n");
this.flashCheckBox.UseVisualStyleBackColor = true;
this.flashCheckBox.CheckedChanged += new System.EventHandler(this.flashCheckBox_CheckedChanged);
// 
// maxArcLabel
// 
this.maxArcLabel.Location = new System.Drawing.Point(21, 236);
this.maxArcLabel.Name = "maxArcLabel";
this.maxArcLabel.Size = new System.Drawing.Size(44, 15);
this.maxArcLabel.TabIndex = 81;
this.maxArcLabel.Text = "Max arc";
this.maxArcLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
// 
// maxFlashColorBox
// 
this.maxFlashColorBox.BackColor = System.Drawing.Color.White;
this.maxFlashColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
this.maxFlashColorBox.Cursor = System.Windows.Forms.Cursors.Hand;
this.maxFlashColorBox.Location = new System.Drawing.Point(71, 233);
this.maxFlashColorBox.Name = "maxFlashColorBox";
this.maxFlashColorBox.Size = new System.Drawing.Size(32, 18);
this.maxFlashColorBox.TabIndex = 82;
this.maxFlashColorBox.TabStop = false;
this.toolTip.SetToolTip(this.maxFlashColorBox, "Max flash color\r\n1 second flash max\r\nAfter the 1 second maximum the render will re" +
"vert to the\r\nflash color");
this.maxFlashColorBox.Click += new System.EventHandler(this.maxFlashColorBox_Click);
// 
// maxHoldColorBox
// 
this.maxHoldColorBox.BackColor = System.Drawing.Color.White;
this.maxHoldColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
this.maxHoldColorBox.Cursor = System.Windows.Forms.Cursors.Hand;
this.maxHoldColorBox.Location = new System.Drawing.Point(109, 233);
this.maxHoldColorBox.Name = "maxHoldColorBox";
this.maxHoldColorBox.Size = new System.Drawing.Size(32, 18);
this.maxHoldColorBox.TabIndex = 83;
this.maxHoldColorBox.TabStop = false;
this.toolTip.SetToolTip(this.maxHoldColorBox, "Flash max hold color\r\nAfter 1 second the light will be colored with the max\r\nfla" +
"sh until the last flash for it well back\r\nBlue bar or Yellow flag or Black overla" +
"p");
this.maxHoldColorBox.Click += new System.EventHandler(this.maxHoldColorBox_Click);
// 
// zoomLabel
// 
this.zoomLabel.Location = new System.Drawing.Point(12, 69);
this.zoomLabel.Name = "zoomLabel";
this.zoomLabel.Size = new System.Drawing.Size(77, 15);
this.zoomLabel.TabIndex = 84;
this.zoomLabel.Text = "Zoom factor";
this.zoomLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
// 
// zoomColorBox
// 
this.zoomColorBox.BackColor = System.Drawing.Color.White;
this.zoomColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
this.zoomColorBox.Cursor = System.Windows.Forms.Cursors.Hand;
this.zoomColorBox.Location = new System.Drawing.Point(89, 67);
this.zoomColorBox.Name = "zoomColorBox";
this.zoomColorBox.Size = new System.Drawing.Size(32, 18);
this.zoomColorBox.TabIndex = 85;
this.zoomColorBox.TabStop = false;
this.toolTip.SetToolTip(this.zoomColorBox, "Flash max hold color\r\nAfter 1 second the light will be colored with the max\r\nfla" +
"sh until the last flash for it well back\r\nBlue bar or Yellow flag or Black overla" +
"p");
this.zoomColorBox.Click += new System.EventHandler(this.zoomColorBox_Click);
// 
// arcColorLabel
// 
this.arcColorLabel.Location = new System.Drawing.Point(21, 263);
this.arcColorLabel.Name = "arcColorLabel";
this.arcColorLabel.Size = new System.Drawing.Size(44, 15);
this.arcColorLabel.TabIndex = 86;
this.arcColorLabel.Text = "Arc";
this.arcColorLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
// 
// arcColorBox
// 
this.arcColorBox.BackColor = System.Drawing.Color.White;
this.arcColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
this.arcColorBox.Cursor = System.Windows.Forms.Cursors.Hand;
this.arcColorBox.Location = new System.Drawing.Point(71, 260);
this.arcColorBox.Name = "arcColorBox";
this.arcColorBox.Size = new System.Drawing.Size(32, 18);
this.arcColorBox.TabIndex = 87;
this.arcColorBox.TabStop = false;
this.toolTip.SetToolTip(this.arcColorBox, "Max flash color\r\nAfter 1 second the light will be removed\r\nWillams bars do not u" +
"se this color");
this.arcColorBox.Click += new System.EventHandler(this.arcColorBox_Click);
// 
// secondaryArcColorBox
// 
this.secondaryArcColorBox.BackColor = System.Drawing.Color.White;
this.secondaryArcColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
this.secondaryArcColorBox.Cursor = System.Windows.Forms.Cursors.Hand;
this.secondaryArcColorBox.Location = new System.Drawing.Point(174, 260);
this.secondaryArcColorBox.Name = "secondaryArcColorBox";
this.secondaryArcColorBox.Size = new System.Drawing.Size(32, 18);
this.secondaryArcColorBox.TabIndex = 89;
this.secondaryArcColorBox.TabStop = false;
this.toolTip.SetToolTip(this.secondaryArcColorBox, "Secondary arc\r\nIf another player\'s light is near, the light arc color chnage to\r" +
"\nthe secondary arc color");
this.secondaryArcColorBox.Click += new System.EventHandler(this.secondaryArcColorBox_Click);
// 
// secondaryArcCheckBox
// 
this.secondaryArcCheckBox.AutoSize = true;
this.secondaryArcCheckBox.Location = new System.Drawing.Point(124, 261);
this.secondaryArcCheckBox.Name = "secondaryArcCheckBox";
this.secondaryArcCheckBox.Size = new System.Drawing.Size(49, 17);
this.secondaryArcCheckBox.TabIndex = 88;
this.secondaryArcCheckBox.Text = "Color";
this.toolTip.SetToolTip(this.secondaryArcCheckBox, "Check to use color");
this.secondaryArcCheckBox.UseVisualStyleBackColor = true;
this.secondaryArcCheckBox.CheckedChanged += new System.EventHandler(this.secondaryArcCheckBox_CheckedChanged);
// 
// zoomNumeric
// 
this.zoomNumeric.DecimalPlaces = 2;
this.zoomNumeric.Location = new System.Drawing.Point(176, 66);
this.zoomNumeric.Maximum = new decimal(new int[] {
999999,
0,
0,
0});
this.zoomNumeric.Minimum = new decimal(new int[] {
999999,
0,
0,
-2147483648});
this.zoomNumeric.Name = "zoomNumeric";
this.zoomNumeric.Size = new System.Drawing.Size(70, 20);
this.zoomNumeric.TabIndex = 91;
this.toolTip.SetToolTip(this.zoomNumeric, "Zoom factor\r\n\r\nExample width is 4 sets zoom to 400% or LESS detail\r\n\r\nThe maximum" +
" allowance is 25");
this.zoomNumeric.ValueChanged += new System.EventHandler(this.zoomNumeric_ValueChanged);
// 
// zoomColorLabel
// 
this.zoomColorLabel.Location = new System.Drawing.Point(121, 68);
this.zoomColorLabel.Name = "zoomColorLabel";
this.zoomColorLabel.Size = new System.Drawing.Size(52, 15);
this.zoomColorLabel.TabIndex = 92;
this.zoomColorLabel.Text = "Color";
this.zoomColorLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
// 
// changeVariablesButton
// 
this.changeVariablesButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.changeVariablesButton.Location = new System.Drawing.Point(14, 115);
this.changeVariablesButton.Name = "changeVariablesButton";
this.changeVariablesButton.Size = new System.Drawing.Size(229, 25);
this.changeVariablesButton.TabIndex = 122;
this.changeVariablesButton.Text = "Change variables";
this.toolTip.SetToolTip(this.changeVariablesButton, "Change what values are being sentby this light.\r\nUse extreme caution if using the" +
" non-standard variables.\r\nSome values named in global stat blocks will crash the" +
"\r\nrender, or make weather uncontrollable.\r\n");
this.changeVariablesButton.UseVisualStyleBackColor = true;
this.changeVariablesButton.Click += new System.EventHandler(this.changeVariablesButton_Click);
// 
// nameTextBox
// 
this.nameTextBox.Location = new System.Drawing.Point(109, 315);
this.nameTextBox.MaxLength = 64;
this.nameTextBox.Name = "nameTextBox";
this.nameTextBox.Size = new System.Drawing.Size(93, 20);
this.nameTextBox.TabIndex = 124;
this.nameTextBox.Text = "GRIDLGT";
this.toolTip.SetToolTip(this.nameTextBox, "Giving a name serves as a reminder of purpose for this light.\r\nAlways include the" +
" object name as the first word for order.\r\nIf using the global coloring, include" +
" the letter L\r\nto designate it as left, and R for right.");
this.nameTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nameTextBox_KeyDown);
this.nameTextBox.Leave += new System.EventHandler(this.nameTextBox_Leave);
// 
// nameCheckBox
// 
this.nameCheckBox.AutoSize = true;
this.nameCheckBox.Location = new System.Drawing.Point(15, 317);
this.nameCheckBox.Name = "nameCheckBox";
this.nameCheckBox.Size = new System.Drawing.Size(55, 17);
this.nameCheckBox.TabIndex = 125;
this.nameCheckBox.Text = "Name";
this.toolTip.SetToolTip(this.nameCheckBox, "Check to use color");
this.nameCheckBox.UseVisualStyleBackColor = true;
this.nameCheckBox.CheckedChanged += new System.EventHandler(this.nameCheckBox_CheckedChanged);
// 
// nameColorBox
// 
this.nameColorBox.BackColor = System.Drawing.Color.White;
this.nameColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
this.nameColorBox.Cursor = System.Windows.Forms.Cursors.Hand;
this.nameColorBox.Location = new System.Drawing.Point(71, 315);
this.nameColorBox.Name = "nameColorBox";
this.nameColorBox.Size = new System.Drawing.Size(32, 18);
this.nameColorBox.TabIndex = 126;
this.nameColorBox.TabStop = false;
this.toolTip.SetToolTip(this.nameColorBox, "Using colored bars causes the grid light to act as if it were a red and white spi" +
"nning beacon.\r\nThis will crash the F1 2010 render if it is the leading light in " +
"the profile itself.\r\nIf using the global lize color, use caution *as the leading" +
" file*");
this.nameColorBox.Click += new System.EventHandler(this.nameColorBox_Click);
// 
// partLabel
// 
this.partLabel.Location = new System.Drawing.Point(0, 153);
this.partLabel.Name = "partLabel";
this.partLabel.Size = new System.Drawing.Size(44, 15);
this.partLabel.TabIndex = 129;
this.partLabel.Text = "Part";
this.partLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
// 
// partComboBox
// 
this.partComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
this.partComboBox.FormattingEnabled = true;
this.partComboBox.Location = new System.Drawing.Point(46, 150);
this.partComboBox.Name = "partComboBox";
this.partComboBox.Size = new System.Drawing.Size(87, 21);
this.partComboBox.TabIndex = 128;
this.partComboBox.SelectedIndexChanged += new System.EventHandler(this.partComboBox_SelectedIndexChanged);
// 
// toggleCheckBox
// 
this.toggleCheckBox.AutoSize = true;
this.toggleCheckBox.Location = new System.Drawing.Point(145, 152);
this.toggleCheckBox.Name = "toggleCheckBox";
this.toggleCheckBox.Size = new System.Drawing.Size(101, 17);
this.toggleCheckBox.TabIndex = 127;
this.toggleCheckBox.Text = "Click to toggle";
this.toolTip.SetToolTip(this.toggleCheckBox, "Checking this will allow the light to\r\nalternate between left and right stats.\r\n" +
"\r\nUnchecking this means the light is ON when\r\nthe object is triggered.");
this.toggleCheckBox.UseVisualStyleBackColor = true;
this.toggleCheckBox.CheckedChanged += new System.EventHandler(this.toggleCheckBox_CheckedChanged);
// 
// pulseCheckBox
// 
this.pulseCheckBox.AutoSize = true;
this.pulseCheckBox.Location = new System.Drawing.Point(15, 289);
this.pulseCheckBox.Name = "pulseCheckBox";
this.pulseCheckBox.Size = new System.Drawing.Size(92, 17);
this.pulseCheckBox.TabIndex = 130;
this.pulseCheckBox.Text = "Pulse interval";
this.toolTip.SetToolTip(this.pulseCheckBox, "Check to enable or show flash\r\n\r\n");
this.pulseCheckBox.UseVisualStyleBackColor = true;
this.pulseCheckBox.CheckedChanged += new System.EventHandler(this.pulseCheckBox_CheckedChanged);
// 
// pulseColorBox
// 
this.pulseColorBox.BackColor = System.Drawing.Color.White;
this.pulseColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
this.pulseColorBox.Cursor = System.Windows.Forms.Cursors.Hand;
this.pulseColorBox.Location = new System.Drawing.Point(108, 288);
this.pulseColorBox.Name = "pulseColorBox";
this.pulseColorBox.Size = new System.Drawing.Size(32, 18);
this.pulseColorBox.TabIndex = 131;
this.pulseColorBox.TabStop = false;
this.toolTip.SetToolTip(this.pulseColorBox, "Pulse color");
this.pulseColorBox.Click += new System.EventHandler(this.pulseColorBox_Click);
// 
// secondZoomLabel
// 
this.secondZoomLabel.Location = new System.Drawing.Point(121, 90);
this.secondZoomLabel.Name = "secondZoomLabel";
this.secondZoomLabel.Size = new System.Drawing.Size(52, 15);
this.secondZoomLabel.TabIndex = 135;
this.secondZoomLabel.Text = "Color";
this.secondZoomLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
// 
// secondZoomNumeric
// 
this.secondZoomNumeric.DecimalPlaces = 2;
this.secondZoomNumeric.Location = new System.Drawing.Point(176, 88);
this.secondZoomNumeric.Maximum = new decimal(new int[] {
999999,
0,
0,
0});
this.secondZoomNumeric.Minimum = new decimal(new int[] {
999999,
0,
0,
-2147483648});
this.secondZoomNumeric.Name = "secondZoomNumeric";
this.secondZoomNumeric.Size = new System.Drawing.Size(70, 20);
this.secondZoomNumeric.TabIndex = 134;
this.toolTip.SetToolTip(this.secondZoomNumeric, "Zoom factor\r\n\r\nExample width is 4 sets zoom to 400% or LESS detail\r\n\r\nThe maximum" +
" allowance is 25");
this.secondZoomNumeric.ValueChanged += new System.EventHandler(this.secondZoomNumeric_ValueChanged);
// 
// secondZoomColorBox
// 
this.secondZoomColorBox.BackColor = System.Drawing.Color.White;
this.secondZoomColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
this.secondZoomColorBox.Cursor = System.Windows.Forms.Cursors.Hand;
this.secondZoomColorBox.Location = new System.Drawing.Point(89, 89);
this.secondZoomColorBox.Name = "secondZoomColorBox";
this.secondZoomColorBox.Size = new System.Drawing.Size(32, 18);
this.secondZoomColorBox.TabIndex = 133;
this.secondZoomColorBox.TabStop = false;
this.toolTip.SetToolTip(this.secondZoomColorBox, "Flash max hold color\r\nAfter 1 second the light will be colored with the max\r\nfla" +
"sh until the last flash for it well back\r\nBlue bar or Yellow flag or Black overla" +
"p");
this.secondZoomColorBox.Click += new System.EventHandler(this.secondZoomColorBox_Click);
// 
// secondZoomCheckBox
// 
this.secondZoomCheckBox.AutoSize = true;
this.secondZoomCheckBox.Location = new System.Drawing.Point(68, 92);
this.secondZoomCheckBox.Name = "secondZoomCheckBox";
this.secondZoomCheckBox.Size = new System.Drawing.Size(15, 14);
this.secondZoomCheckBox.TabIndex = 136;
this.toolTip.SetToolTip(this.secondZoomCheckBox, "Check to use color");
this.secondZoomCheckBox.UseVisualStyleBackColor = true;
this.secondZoomCheckBox.CheckedChanged += new System.EventHandler(this.secondZoomCheckBox_CheckedChanged);
// 
// pulseDurationNumeric
// 
this.pulseDurationNumeric.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.pulseDurationNumeric.Location = new System.Drawing.Point(148, 287);
this.pulseDurationNumeric.Maximum = new decimal(new int[] {
96,
0,
0,
0});
this.pulseDurationNumeric.Minimum = new decimal(new int[] {
6,
0,
0,
0});
this.pulseDurationNumeric.Name = "pulseDurationNumeric";
this.pulseDurationNumeric.Size = new System.Drawing.Size(40, 20);
this.pulseDurationNumeric.TabIndex = 187;
this.toolTip.SetToolTip(this.pulseDurationNumeric, "Pulse duration visable time in 10ths of a second. 2.0s");
this.pulseDurationNumeric.Value = new decimal(new int[] {
32,
0,
0,
0});
this.pulseDurationNumeric.ValueChanged += new System.EventHandler(this.pulseDurationNumeric_ValueChanged);
// 
// pulseEnabledCheckBox
// 
this.pulseEnabledCheckBox.AutoSize = true;
this.pulseEnabledCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.pulseEnabledCheckBox.Location = new System.Drawing.Point(194, 288);
this.pulseEnabledCheckBox.Name = "pulseEnabledCheckBox";
this.pulseEnabledCheckBox.Size = new System.Drawing.Size(64, 17);
this.pulseEnabledCheckBox.TabIndex = 201;
this.pulseEnabledCheckBox.Text = "Enabled";
this.toolTip.SetToolTip(this.pulseEnabledCheckBox, "Enable the pulse effect");
this.pulseEnabledCheckBox.UseVisualStyleBackColor = true;
this.pulseEnabledCheckBox.CheckedChanged += new System.EventHandler(this.pulseEnabledCheckBox_CheckedChanged);
// 
// pulseIntervalNumeric
// 
this.pulseIntervalNumeric.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
this.pulseIntervalNumeric.Location = new System.Drawing.Point(206, 315);
this.pulseIntervalNumeric.Maximum = new decimal(new int[] {
96,
0,
0,
0});
this.pulseIntervalNumeric.Minimum = new decimal(new int[] {
6,
0,
0,
0});
this.pulseIntervalNumeric.Name = "pulseIntervalNumeric";
this.pulseIntervalNumeric.Size = new System.Drawing.Size(40, 20);
this.pulseIntervalNumeric.TabIndex = 202;
this.toolTip.SetToolTip(this.pulseIntervalNumeric, "Time until the full pulse interval accurs. 3.2s");
this.pulseIntervalNumeric.Value = new decimal(new int[] {
32,
0,
0,
0});
this.pulseIntervalNumeric.ValueChanged += new System.EventHandler(this.pulseIntervalNumeric_ValueChanged);
// 
// secondFrameColorBox
// 
this.secondFrameColorBox.BackColor = System.Drawing.Color.White;
this.secondFrameColorBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
this.secondFrameColorBox.Cursor = System.Windows.Forms.Cursors.Hand;
this.secondFrameColorBox.Location = new System.Drawing.Point(126, 206);
this.secondFrameColorBox.Name = "secondFrameColorBox";
this.secondFrameColorBox.Size = new System.Drawing.Size(32, 18);
this.secondFrameColorBox.TabIndex = 203;
this.secondFrameColorBox.TabStop = false;
this.toolTip.SetToolTip(this.secondFrameColorBox, "Frame color");
this.secondFrameColorBox.Click += new System.EventHandler(this.secondFrameColorBox_Click);
// 
// secondFrameCheckBox
// 
this.secondFrameCheckBox.AutoSize = true;
this.secondFrameCheckBox.Location = new System.Drawing.Point(108, 208);
this.secondFrameCheckBox.Name = "secondFrameCheckBox";
this.secondFrameCheckBox.Size = new System.Drawing.Size(15, 14);
this.secondFrameCheckBox.TabIndex = 204;
this.toolTip.SetToolTip(this.secondFrameCheckBox, "Check to use second color");
this.secondFrameCheckBox.UseVisualStyleBackColor = true;
this.secondFrameCheckBox.CheckedChanged += new System.EventHandler(this.secondFrameCheckBox_CheckedChanged);
// 
// SettingsForm2
// 
this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
this.ClientSize = new System.Drawing.Size(258, 342);
this.ControlBox = false;
this.Controls.Add(this.secondFrameCheckBox);
this.Controls.Add(this.secondFrameColorBox);
this.Controls.Add(this.pulseIntervalNumeric);
this.Controls.Add(this.pulseEnabledCheckBox);
this.Controls.Add(this.pulseDurationNumeric);
this.Controls.Add(this.secondZoomCheckBox);
this.Controls.Add(this.secondZoomLabel);
this.Controls.Add(this.secondZoomNumeric);
this.Controls.Add(this.secondZoomColorBox);
this.Controls.Add(this.pulseColorBox);
this.Controls.Add(this.pulseCheckBox);
this.Controls.Add(this.partLabel);
this.Controls.Add(this.partComboBox);
this.Controls.Add(this.toggleCheckBox);
this.Controls.Add(this.nameColorBox);
this.Controls.Add(this.nameCheckBox);
this.Controls.Add(this.nameTextBox);
this.Controls.Add(this.changeVariablesButton);
this.Controls.Add(this.zoomColorLabel);
this.Controls.Add(this.zoomNumeric);
this.Controls.Add(this.secondaryArcColorBox);
this.Controls.Add(this.secondaryArcCheckBox);
this.Controls.Add(this.arcColorBox);
this.Controls.Add(this.arcColorLabel);
this.Controls.Add(this.zoomColorBox);
this.Controls.Add(this.zoomLabel);
this.Controls.Add(this.maxHoldColorBox);
this.Controls.Add(this.maxFlashColorBox);
this.Controls.Add(this.maxArcLabel);
this.Controls.Add(this.flashColorBox);
this.Controls.Add(this.flashCheckBox);
this.Controls.Add(this.frameColorBox);
this.Controls.Add(this.frameCheckBox);
this.Controls.Add(this.sweepCheckBox);
this.Controls.Add(this.useArcCheckBox);
this.Controls.Add(this.arcNumeric);
this.Controls.Add(this.arcLabel);
this.Controls.Add(this.headingNumeric);
this.Controls.Add(this.headingLabel);
this.Controls.Add(this.useYCheckBox);
this.Controls.Add(this.useXCheckBox);
this.Controls.Add(this.yLabel);
this.Controls.Add(this.yNumeric);
this.Controls.Add(this.xNumeric);
this.Controls.Add(this.positionLabel);
this.Controls.Add(this.playerComboBox);
this.Controls.Add(this.playerLabel);
this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
this.MaximizeBox = false;
this.MinimizeBox = false;
this.Name = "SettingsForm2";
this.ShowIcon = false;
this.ShowInTaskbar = false;
this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
this.Text = "Light properties";
this.Load += new System.EventHandler(this.SettingsForm2_Load);
((System.ComponentModel.ISupportInitialize)(this.xNumeric)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.yNumeric)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.headingNumeric)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.arcNumeric)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.frameColorBox)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.flashColorBox)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.maxFlashColorBox)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.maxHoldColorBox)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.zoomColorBox)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.arcColorBox)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.secondaryArcColorBox)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.zoomNumeric)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.nameColorBox)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.pulseColorBox)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.secondZoomNumeric)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.secondZoomColorBox)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.pulseDurationNumeric)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.pulseIntervalNumeric)).EndInit();
((System.ComponentModel.ISupportInitialize)(this.secondFrameColorBox)).EndInit();
this.ResumeLayout(false);
this.PerformLayout();
}
/// <summary>
/// Below license level 3 the listed controls are turned off. It only ANDs with the current Enabled
/// state, so it never re-enables anything. It runs last in LoadSettings so that licence limits win
/// over the enabled states set earlier there.
/// </summary>
private void UpdateAccessState() {
bool restricted = false;
if (Core.AccessChecker.GetLicenseLevel() < 3u) {
restricted = true;
}
System.Windows.Forms.Control[] controls;
System.Windows.Forms.Control[] list = new System.Windows.Forms.Control[32];
list[0] = this.zoomColorBox;
list[1] = this.secondZoomCheckBox;
list[2] = this.secondZoomColorBox;
list[3] = this.partLabel;
list[4] = this.partComboBox;
list[5] = this.toggleCheckBox;
list[6] = this.headingLabel;
list[7] = this.headingNumeric;
list[8] = this.sweepCheckBox;
list[9] = this.arcLabel;
list[10] = this.useArcCheckBox;
list[11] = this.arcNumeric;
list[12] = this.frameCheckBox;
list[13] = this.frameColorBox;
list[14] = this.secondFrameCheckBox;
list[15] = this.secondFrameColorBox;
list[16] = this.flashCheckBox;
list[17] = this.flashColorBox;
list[18] = this.maxArcLabel;
list[19] = this.maxFlashColorBox;
list[20] = this.maxHoldColorBox;
list[21] = this.arcColorLabel;
list[22] = this.arcColorBox;
list[23] = this.secondaryArcCheckBox;
list[24] = this.secondaryArcColorBox;
list[25] = this.pulseCheckBox;
list[26] = this.pulseColorBox;
list[27] = this.pulseDurationNumeric;
list[28] = this.nameCheckBox;
list[29] = this.nameColorBox;
list[30] = this.nameTextBox;
list[31] = this.pulseIntervalNumeric;
controls = list;
foreach (System.Windows.Forms.Control control in controls) {
control.Enabled = control.Enabled && !restricted;
}
}
/// <summary>
/// Reads the record at index and its device info, then fills every control. If either native
/// pointer is zero, the error is reported and the controls stay as they were. When only the device
/// lookup fails, settings has already been replaced.
/// </summary>
public void LoadSettings(uint index) {
decimal value;
this.recordIndex = index;
System.IntPtr settingsPtr = Core.BreakpointApi.GetElementParams(this.recordIndex);
if (settingsPtr == System.IntPtr.Zero) {
Core.ErrorReporter.ReportLastError();
} else {
this.settings = (Core.BreakpointApi.SettingsRecord2)System.Runtime.InteropServices.Marshal.PtrToStructure(settingsPtr, typeof(Core.BreakpointApi.SettingsRecord2));
System.IntPtr devicePtr = Core.BreakpointApi.GetDeviceInfo(this.recordIndex);
if (devicePtr == System.IntPtr.Zero) {
Core.ErrorReporter.ReportLastError();
} else {
this.deviceInfo = (Core.BreakpointApi.DeviceInfo)System.Runtime.InteropServices.Marshal.PtrToStructure(devicePtr, typeof(Core.BreakpointApi.DeviceInfo));
// Set before touching any control so that the change events they raise do not write back.
this.loading = true;
uint deviceId = this.deviceInfo.ChannelIndex;
System.Windows.Forms.ComboBox[] combos = new System.Windows.Forms.ComboBox[1];
combos[0] = this.playerComboBox;
foreach (System.Windows.Forms.ComboBox combo in combos) {
combo.Items.Clear();
// The placeholder item depends on toggleMode: "None" when it is zero, otherwise "Click to toggle".
// An empty fieldName selects that placeholder below.
if (this.settings.toggleMode == 0) {
combo.Items.Add("None");
} else {
combo.Items.Add("Click to toggle");
}
}
if (deviceId != 255u) {
// Asks for up to 128 field names of the channel. It stops at the first index that leaves a
// negative error code and skips null or empty names.
for (uint fieldIndex = 0u; fieldIndex < 128u; fieldIndex++) {
string fieldName = Core.FieldResolver.GetFieldName(deviceId, fieldIndex, 1u);
if (Core.ErrorReporter.GetLastErrorCode() < 0) {
break;
}
if (fieldName != null && fieldName.Length != 0) {
foreach (System.Windows.Forms.ComboBox target in combos) {
target.Items.Add(fieldName);
}
}
}
}
if (this.settings.fieldName[0] == 0) {
if (this.settings.toggleMode == 0) {
this.playerComboBox.SelectedItem = "None";
} else {
this.playerComboBox.SelectedItem = "Click to toggle";
}
} else {
this.playerComboBox.SelectedItem = Core.CharsToString(this.settings.fieldName);
}
this.nameTextBox.Text = Core.CharsToString(this.settings.label);
// A high byte of 0xFF marks the color as off. For example, 0xFF00FF00 unchecks Name while the
// swatch still shows opaque green, because OR with -16777216 (0xFF000000 as an int) forces full
// alpha for display.
if ((this.settings.labelColor & 4278190080u) == 4278190080u) {
this.nameCheckBox.Checked = false;
} else {
this.nameCheckBox.Checked = true;
}
this.nameColorBox.BackColor = System.Drawing.Color.FromArgb((int)this.settings.labelColor | -16777216);
// labelSize holds the pulse interval and valueSize holds the pulse duration.
Core.SetNumericValue(this.pulseIntervalNumeric, (decimal)this.settings.labelSize);
if ((this.settings.valueColor & 4278190080u) == 4278190080u) {
this.pulseCheckBox.Checked = false;
} else {
this.pulseCheckBox.Checked = true;
}
this.pulseColorBox.BackColor = System.Drawing.Color.FromArgb((int)this.settings.valueColor | -16777216);
// Flag bit 2 (value 4) is the pulse enabled switch.
if ((this.settings.flags & 4) > 0) {
this.pulseEnabledCheckBox.Checked = true;
} else {
this.pulseEnabledCheckBox.Checked = false;
}
Core.SetNumericValue(this.pulseDurationNumeric, (decimal)this.settings.valueSize);
// X uses a large positive sentinel for "unused": any minValue at or above 9.9999999E+07 unchecks X
// and shows 0 instead. The handler writes 9.99999999E+07f, which rounds to the float 100000000 and
// so passes this test.
if (this.settings.minValue >= 9.9999999E+07) {
this.useXCheckBox.Checked = false;
value = new decimal(0);
} else {
this.useXCheckBox.Checked = true;
value = (decimal)(double)this.settings.minValue;
}
this.xNumeric.Enabled = this.useXCheckBox.Checked;
Core.SetNumericValue(this.xNumeric, value);
// Y mirrors X with a negative sentinel and shows 100 when unused.
if (this.settings.maxValue <= -9.9999999E+07) {
this.useYCheckBox.Checked = false;
value = new decimal(100);
} else {
this.useYCheckBox.Checked = true;
value = (decimal)(double)this.settings.maxValue;
}
this.yNumeric.Enabled = this.useYCheckBox.Checked;
Core.SetNumericValue(this.yNumeric, value);
Core.SetNumericValue(this.headingNumeric, (decimal)this.settings.startAngle);
// Flag bit 0 (value 1) is the sweep switch.
if ((this.settings.flags & 1) != 0) {
this.sweepCheckBox.Checked = true;
} else {
this.sweepCheckBox.Checked = false;
}
// An arc of 360 or more means a full circle. Arc is then unchecked and 0 is shown, since
// arcNumeric stops at 359.
if (this.settings.arc >= 360) {
this.useArcCheckBox.Checked = false;
value = new decimal(0);
} else {
this.useArcCheckBox.Checked = true;
value = (decimal)this.settings.arc;
}
this.arcNumeric.Enabled = this.useArcCheckBox.Checked;
Core.SetNumericValue(this.arcNumeric, value);
this.partComboBox.Items.Clear();
this.partComboBox.Items.Add("Left stat block");
this.partComboBox.Items.Add("Right stat block");
{
bool leftBlock = true;
// Bit 6 (value 64) selects the right stat block. The secondary arc color can be edited only for
// the left block.
if ((this.settings.flags & 64) != 0) {
this.partComboBox.SelectedItem = "Right stat block";
leftBlock = false;
} else {
this.partComboBox.SelectedItem = "Left stat block";
}
this.secondaryArcCheckBox.Enabled = leftBlock;
this.secondaryArcColorBox.Enabled = leftBlock;
// Bit 7 (value 128) is the toggle switch.
if ((this.settings.flags & 128) != 0) {
this.toggleCheckBox.Checked = true;
} else {
this.toggleCheckBox.Checked = false;
}
if ((this.settings.faceColor & 4278190080u) == 4278190080u) {
this.frameCheckBox.Checked = false;
} else {
this.frameCheckBox.Checked = true;
}
this.frameColorBox.BackColor = System.Drawing.Color.FromArgb((int)this.settings.faceColor | -16777216);
if ((this.settings.rimColor & 4278190080u) == 4278190080u) {
this.secondFrameCheckBox.Checked = false;
} else {
this.secondFrameCheckBox.Checked = true;
}
this.secondFrameColorBox.BackColor = System.Drawing.Color.FromArgb((int)this.settings.rimColor | -16777216);
if ((this.settings.flashColor & 4278190080u) == 4278190080u) {
this.flashCheckBox.Checked = false;
} else {
this.flashCheckBox.Checked = true;
}
this.flashColorBox.BackColor = System.Drawing.Color.FromArgb((int)this.settings.flashColor | -16777216);
// No checkbox guards these three colors, so only their swatches are filled.
this.maxFlashColorBox.BackColor = System.Drawing.Color.FromArgb((int)this.settings.needleColor | -16777216);
this.maxHoldColorBox.BackColor = System.Drawing.Color.FromArgb((int)this.settings.hubColor | -16777216);
this.arcColorBox.BackColor = System.Drawing.Color.FromArgb((int)this.settings.arcColor | -16777216);
if ((this.settings.tickColor & 4278190080u) == 4278190080u) {
this.secondaryArcCheckBox.Checked = false;
} else {
this.secondaryArcCheckBox.Checked = true;
}
this.secondaryArcColorBox.BackColor = System.Drawing.Color.FromArgb((int)this.settings.tickColor | -16777216);
{
bool zoomEnabled = false;
// Zoom controls are live when zoneFlags has bit 0 or bit 2 set (mask 5). For example, zoneFlags 4
// enables them and 2 does not.
if ((this.settings.zoneFlags & 5) != 0) {
zoomEnabled = true;
}
this.zoomLabel.Enabled = zoomEnabled;
this.zoomColorLabel.Enabled = zoomEnabled;
this.zoomColorBox.Enabled = zoomEnabled;
this.zoomColorBox.BackColor = System.Drawing.Color.FromArgb((int)this.settings.zoneColor | -16777216);
this.zoomNumeric.Enabled = zoomEnabled;
Core.SetNumericValue(this.zoomNumeric, (decimal)this.settings.zoneStart);
this.secondZoomCheckBox.Enabled = zoomEnabled;
if ((this.settings.secondZoneColor & 4278190080u) == 4278190080u) {
this.secondZoomCheckBox.Checked = false;
} else {
this.secondZoomCheckBox.Checked = true;
}
// The second zoom label and value need both zoom and the second checkbox, while the second color
// swatch needs only zoom.
bool secondZoomEnabled = zoomEnabled && this.secondZoomCheckBox.Checked;
this.secondZoomLabel.Enabled = secondZoomEnabled;
this.secondZoomColorBox.Enabled = zoomEnabled;
this.secondZoomColorBox.BackColor = System.Drawing.Color.FromArgb((int)this.settings.secondZoneColor | -16777216);
this.secondZoomNumeric.Enabled = secondZoomEnabled;
Core.SetNumericValue(this.secondZoomNumeric, (decimal)this.settings.secondZoneStart);
// Runs after every enabled state above so that licence limits are applied last.
this.UpdateAccessState();
// Cleared before UpdateFieldLabel, which only recolors the Player label and writes nothing back.
this.loading = false;
this.UpdateFieldLabel();
}
}
}
}
}
/// <summary>
/// Entry point for user edits. It saves an undo state before the record changes, marks the document
/// modified, then commits; it does nothing while loading.
/// </summary>
public void ApplyChanges() {
if (this.loading) {
return;
}
Core.BusyState.SaveUndoState();
this.mainForm.SetModified(true);
this.CommitSettings();
}
/// <summary>
/// Writes the cached struct to the record. Each checkbox sets or clears the high byte of its color:
/// checked ANDs with 16777215 (0x00FFFFFF), unchecked ORs with 4278190080 (0xFF000000). So
/// 0xFF123456 becomes 0x00123456 when its box is checked. Colors without checkboxes are sent as
/// they are.
/// </summary>
public void CommitSettings() {
if (this.loading) {
return;
}
this.mainForm.SetModified(true);
if (this.secondZoomCheckBox.Checked) {
this.settings.secondZoneColor &= 16777215u;
} else {
this.settings.secondZoneColor |= 4278190080u;
}
// The name text is copied on every commit, so a commit from any handler also saves the current
// text.
Core.StringToChars(this.nameTextBox.Text, ref this.settings.label);
if (this.nameCheckBox.Checked) {
this.settings.labelColor &= 16777215u;
} else {
this.settings.labelColor |= 4278190080u;
}
if (this.pulseCheckBox.Checked) {
this.settings.valueColor &= 16777215u;
} else {
this.settings.valueColor |= 4278190080u;
}
if (this.frameCheckBox.Checked) {
this.settings.faceColor &= 16777215u;
} else {
this.settings.faceColor |= 4278190080u;
}
if (this.secondFrameCheckBox.Checked) {
this.settings.rimColor &= 16777215u;
} else {
this.settings.rimColor |= 4278190080u;
}
if (this.flashCheckBox.Checked) {
this.settings.flashColor &= 16777215u;
} else {
this.settings.flashColor |= 4278190080u;
}
if (this.secondaryArcCheckBox.Checked) {
this.settings.tickColor &= 16777215u;
} else {
this.settings.tickColor |= 4278190080u;
}
this.UpdateFieldLabel();
// The buffer is freed right after SetElementParams returns, so it is valid only during that call.
System.IntPtr buffer = Core.StructToHGlobal(this.settings);
Core.BreakpointApi.SetElementParams(this.recordIndex, buffer);
System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
this.mainForm.RefreshView();
}
/// <summary>
/// Paints the Player label red when the chosen field cannot be used. An empty name is valid only in
/// toggle mode. A non-empty name needs a channel other than 255 and must resolve through
/// FindFieldIndex, which the code treats as not found when it returns uint.MaxValue.
/// </summary>
private void UpdateFieldLabel() {
bool valid = false;
if (this.settings.fieldName[0] == 0) {
if (this.settings.toggleMode == 0) {
valid = false;
} else {
valid = true;
}
} else if (this.deviceInfo.ChannelIndex == 255) {
valid = false;
} else {
uint fieldIndex = Core.FieldResolver.FindFieldIndex((uint)this.deviceInfo.ChannelIndex, Core.CharsToString(this.settings.fieldName));
if (fieldIndex == uint.MaxValue) {
valid = false;
} else {
valid = true;
}
}
if (valid) {
this.playerLabel.ForeColor = System.Drawing.SystemColors.ControlText;
} else {
this.playerLabel.ForeColor = System.Drawing.Color.Red;
}
}
private void SettingsForm2_Load(object sender, System.EventArgs e) {
}
/// <summary>
/// Needs license level 3 or higher. It stops playback, commits pending edits and saves an undo
/// state, then edits the record in EditorDialog; any result but OK reverts to that state. The form
/// then reloads from the record and commits again, so it matches what the dialog or the revert
/// left.
/// </summary>
private void changeVariablesButton_Click(object sender, System.EventArgs e) {
if (Core.AccessChecker.GetLicenseLevel() < 3u) {
System.Windows.Forms.MessageBox.Show("This function is not available in Basic or Standard mode", this.mainForm.AppTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
return;
}
Core.PlaybackEngine.Stop();
this.ApplyChanges();
Core.BusyState.SaveUndoState();
EditorDialog dialog = new EditorDialog(this.mainForm);
dialog.LoadRecord(this.recordIndex);
if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) {
Core.BusyState.Revert();
}
this.LoadSettings(this.recordIndex);
this.mainForm.SetModified(true);
this.CommitSettings();
}
/// <summary>
/// Either placeholder clears fieldName by zeroing its first char; a real name is copied in.
/// </summary>
private void playerComboBox_SelectedIndexChanged(object sender, System.EventArgs e) {
if (this.loading) {
return;
}
string selected = string.Empty;
if (this.playerComboBox.SelectedItem != null) {
selected = this.playerComboBox.SelectedItem.ToString();
}
if (selected != ("Click to toggle") && selected != ("None")) {
Core.StringToChars(selected, ref this.settings.fieldName);
} else {
this.settings.fieldName[0] = '\0';
}
this.ApplyChanges();
}
private void useXCheckBox_CheckedChanged(object sender, System.EventArgs e) {
if (this.loading) {
return;
}
// Checking stores the current X value; unchecking stores the unused sentinel that LoadSettings
// recognises.
if (this.useXCheckBox.Checked) {
this.settings.minValue = (float)this.xNumeric.Value;
} else {
this.settings.minValue = 9.99999999E+07f;
}
this.xNumeric.Enabled = this.useXCheckBox.Checked;
this.ApplyChanges();
}
private void useYCheckBox_CheckedChanged(object sender, System.EventArgs e) {
if (this.loading) {
return;
}
if (this.useYCheckBox.Checked) {
this.settings.maxValue = (float)this.yNumeric.Value;
} else {
// Negative sentinel that LoadSettings reads back as Y unchecked.
this.settings.maxValue = -9.99999999E+07f;
}
this.yNumeric.Enabled = this.useYCheckBox.Checked;
this.ApplyChanges();
}
private void xNumeric_ValueChanged(object sender, System.EventArgs e) {
if (this.loading) {
return;
}
this.settings.minValue = (float)this.xNumeric.Value;
this.ApplyChanges();
}
private void yNumeric_ValueChanged(object sender, System.EventArgs e) {
if (this.loading) {
return;
}
this.settings.maxValue = (float)this.yNumeric.Value;
this.ApplyChanges();
}
private void headingNumeric_ValueChanged(object sender, System.EventArgs e) {
if (this.loading) {
return;
}
this.settings.startAngle = (ushort)this.headingNumeric.Value;
this.ApplyChanges();
}
private void sweepCheckBox_CheckedChanged(object sender, System.EventArgs e) {
if (this.loading) {
return;
}
if (this.sweepCheckBox.Checked) {
this.settings.flags |= 1;
} else {
// 254 has every low bit but bit 0 set, so the AND clears the sweep bit.
this.settings.flags &= 254;
}
this.ApplyChanges();
}
private void useArcCheckBox_CheckedChanged(object sender, System.EventArgs e) {
if (this.loading) {
return;
}
if (this.useArcCheckBox.Checked) {
this.settings.arc = (ushort)this.arcNumeric.Value;
} else {
// 360 is the full-circle marker that LoadSettings reads back as unchecked.
this.settings.arc = 360;
}
this.arcNumeric.Enabled = this.useArcCheckBox.Checked;
this.ApplyChanges();
}
private void arcNumeric_ValueChanged(object sender, System.EventArgs e) {
if (this.loading) {
return;
}
this.settings.arc = (ushort)this.arcNumeric.Value;
this.ApplyChanges();
}
private void partComboBox_SelectedIndexChanged(object sender, System.EventArgs e) {
if (this.loading) {
return;
}
string selected = string.Empty;
if (this.partComboBox.SelectedItem != null) {
selected = this.partComboBox.SelectedItem.ToString();
}
bool leftBlock = true;
if (selected == ("Right stat block")) {
this.settings.flags |= 64;
leftBlock = false;
} else {
// 191 clears bit 6, which selects the left block.
this.settings.flags &= 191;
}
this.secondaryArcCheckBox.Enabled = leftBlock;
this.secondaryArcColorBox.Enabled = leftBlock;
this.ApplyChanges();
}
private void toggleCheckBox_CheckedChanged(object sender, System.EventArgs e) {
if (this.loading) {
return;
}
if (this.toggleCheckBox.Checked) {
this.settings.flags |= 128;
} else {
// 127 clears bit 7.
this.settings.flags &= 127;
}
this.ApplyChanges();
}
/// <summary>
/// Only commits, because CommitSettings reads frameCheckBox itself to set faceColor's high byte.
/// </summary>
private void frameCheckBox_CheckedChanged(object sender, System.EventArgs e) {
if (this.loading) {
return;
}
this.ApplyChanges();
}
/// <summary>
/// Picking a color clears its high byte. frameCheckBox is then checked under loading so that its
/// handler does not commit a second time before ApplyChanges.
/// </summary>
private void frameColorBox_Click(object sender, System.EventArgs e) {
Core.ColorPicker.Color = this.frameColorBox.BackColor;
if (Core.ColorPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
this.frameColorBox.BackColor = Core.ColorPicker.Color;
this.frameColorBox.Refresh();
this.settings.faceColor = (uint)(Core.ColorPicker.Color.ToArgb() & 16777215);
this.loading = true;
this.frameCheckBox.Checked = true;
this.loading = false;
this.ApplyChanges();
}
}
/// <summary>
/// Either way the main frame box is forced on. Because loading is set, frameCheckBox_CheckedChanged
/// does not fire a separate commit.
/// </summary>
private void secondFrameCheckBox_CheckedChanged(object sender, System.EventArgs e) {
if (this.loading) {
return;
}
this.loading = true;
this.frameCheckBox.Checked = true;
this.loading = false;
this.ApplyChanges();
}
/// <summary>
/// Checks both frame boxes, so the commit keeps the high byte of faceColor and rimColor clear.
/// </summary>
private void secondFrameColorBox_Click(object sender, System.EventArgs e) {
Core.ColorPicker.Color = this.secondFrameColorBox.BackColor;
if (Core.ColorPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
this.secondFrameColorBox.BackColor = Core.ColorPicker.Color;
this.secondFrameColorBox.Refresh();
this.settings.rimColor = (uint)(Core.ColorPicker.Color.ToArgb() & 16777215);
this.loading = true;
this.frameCheckBox.Checked = true;
this.secondFrameCheckBox.Checked = true;
this.loading = false;
this.ApplyChanges();
}
}
private void flashCheckBox_CheckedChanged(object sender, System.EventArgs e) {
if (this.loading) {
return;
}
this.ApplyChanges();
}
private void flashColorBox_Click(object sender, System.EventArgs e) {
Core.ColorPicker.Color = this.flashColorBox.BackColor;
if (Core.ColorPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
this.flashColorBox.BackColor = Core.ColorPicker.Color;
this.flashColorBox.Refresh();
this.settings.flashColor = (uint)(Core.ColorPicker.Color.ToArgb() & 16777215);
this.loading = true;
this.flashCheckBox.Checked = true;
this.loading = false;
this.ApplyChanges();
}
}
/// <summary>
/// Needle color has no checkbox, so the masked value with a zero high byte is stored as it is.
/// </summary>
private void maxFlashColorBox_Click(object sender, System.EventArgs e) {
Core.ColorPicker.Color = this.maxFlashColorBox.BackColor;
if (Core.ColorPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
this.maxFlashColorBox.BackColor = Core.ColorPicker.Color;
this.maxFlashColorBox.Refresh();
this.settings.needleColor = (uint)(Core.ColorPicker.Color.ToArgb() & 16777215);
this.ApplyChanges();
}
}
private void maxHoldColorBox_Click(object sender, System.EventArgs e) {
Core.ColorPicker.Color = this.maxHoldColorBox.BackColor;
if (Core.ColorPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
this.maxHoldColorBox.BackColor = Core.ColorPicker.Color;
this.maxHoldColorBox.Refresh();
this.settings.hubColor = (uint)(Core.ColorPicker.Color.ToArgb() & 16777215);
this.ApplyChanges();
}
}
private void zoomColorBox_Click(object sender, System.EventArgs e) {
Core.ColorPicker.Color = this.zoomColorBox.BackColor;
if (Core.ColorPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
this.zoomColorBox.BackColor = Core.ColorPicker.Color;
this.zoomColorBox.Refresh();
this.settings.zoneColor = (uint)(Core.ColorPicker.Color.ToArgb() & 16777215);
this.ApplyChanges();
}
}
private void zoomNumeric_ValueChanged(object sender, System.EventArgs e) {
if (this.loading) {
return;
}
// Stored as a double. The numeric allows plus or minus 999999 with two decimals.
this.settings.zoneStart = (double)this.zoomNumeric.Value;
this.ApplyChanges();
}
private void secondZoomCheckBox_CheckedChanged(object sender, System.EventArgs e) {
if (this.loading) {
return;
}
// Enables the second zoom label and value from this box alone, then commits.
this.secondZoomLabel.Enabled = this.secondZoomCheckBox.Checked;
this.secondZoomNumeric.Enabled = this.secondZoomCheckBox.Checked;
this.secondZoomLabel.Refresh();
this.secondZoomNumeric.Refresh();
this.ApplyChanges();
}
private void secondZoomColorBox_Click(object sender, System.EventArgs e) {
Core.ColorPicker.Color = this.secondZoomColorBox.BackColor;
if (Core.ColorPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
this.secondZoomColorBox.BackColor = Core.ColorPicker.Color;
this.secondZoomColorBox.Refresh();
this.settings.secondZoneColor = (uint)(Core.ColorPicker.Color.ToArgb() & 16777215);
this.loading = true;
this.secondZoomCheckBox.Checked = true;
this.loading = false;
// The box was checked under loading, so its handler is called directly to update the enabled
// states and commit once.
this.secondZoomCheckBox_CheckedChanged(sender, e);
}
}
private void secondZoomNumeric_ValueChanged(object sender, System.EventArgs e) {
if (this.loading) {
return;
}
this.settings.secondZoneStart = (double)this.secondZoomNumeric.Value;
this.ApplyChanges();
}
private void arcColorBox_Click(object sender, System.EventArgs e) {
Core.ColorPicker.Color = this.arcColorBox.BackColor;
if (Core.ColorPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
this.arcColorBox.BackColor = Core.ColorPicker.Color;
this.arcColorBox.Refresh();
this.settings.arcColor = (uint)(Core.ColorPicker.Color.ToArgb() & 16777215);
this.ApplyChanges();
}
}
private void secondaryArcCheckBox_CheckedChanged(object sender, System.EventArgs e) {
if (this.loading) {
return;
}
this.ApplyChanges();
}
private void secondaryArcColorBox_Click(object sender, System.EventArgs e) {
Core.ColorPicker.Color = this.secondaryArcColorBox.BackColor;
if (Core.ColorPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
this.secondaryArcColorBox.BackColor = Core.ColorPicker.Color;
this.secondaryArcColorBox.Refresh();
this.settings.tickColor = (uint)(Core.ColorPicker.Color.ToArgb() & 16777215);
this.loading = true;
this.secondaryArcCheckBox.Checked = true;
this.loading = false;
this.ApplyChanges();
}
}
/// <summary>
/// Leaving the box commits the text through CommitSettings; nameCheckBox is left unchanged.
/// </summary>
private void nameTextBox_Leave(object sender, System.EventArgs e) {
this.ApplyChanges();
}
private void nameTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
// Enter or F5 also checks Name and commits. SuppressKeyPress stops the key from reaching the text
// box.
if (e.KeyCode == System.Windows.Forms.Keys.Return || e.KeyCode == System.Windows.Forms.Keys.Return || e.KeyCode == System.Windows.Forms.Keys.F5) {
this.loading = true;
this.nameCheckBox.Checked = true;
this.loading = false;
this.ApplyChanges();
e.SuppressKeyPress = true;
}
}
private void nameColorBox_Click(object sender, System.EventArgs e) {
Core.ColorPicker.Color = this.nameColorBox.BackColor;
if (Core.ColorPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
this.nameColorBox.BackColor = Core.ColorPicker.Color;
this.nameColorBox.Refresh();
this.settings.labelColor = (uint)(Core.ColorPicker.Color.ToArgb() & 16777215);
this.loading = true;
this.nameCheckBox.Checked = true;
this.loading = false;
this.ApplyChanges();
}
}
private void nameCheckBox_CheckedChanged(object sender, System.EventArgs e) {
if (this.loading) {
return;
}
this.ApplyChanges();
}
private void pulseCheckBox_CheckedChanged(object sender, System.EventArgs e) {
if (this.loading) {
return;
}
this.ApplyChanges();
}
private void pulseColorBox_Click(object sender, System.EventArgs e) {
Core.ColorPicker.Color = this.pulseColorBox.BackColor;
if (Core.ColorPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
this.pulseColorBox.BackColor = Core.ColorPicker.Color;
this.pulseColorBox.Refresh();
this.settings.valueColor = (uint)(Core.ColorPicker.Color.ToArgb() & 16777215);
this.loading = true;
this.pulseCheckBox.Checked = true;
this.loading = false;
this.ApplyChanges();
}
}
private void pulseDurationNumeric_ValueChanged(object sender, System.EventArgs e) {
if (this.loading) {
return;
}
// The range 6 to 96 fits a byte. Per the tooltip, values are tenths of a second, so 32 is 3.2 s.
// Any pulse edit also ticks the pulse checkbox.
this.settings.valueSize = (byte)this.pulseDurationNumeric.Value;
this.loading = true;
this.pulseCheckBox.Checked = true;
this.loading = false;
this.ApplyChanges();
}
private void pulseEnabledCheckBox_CheckedChanged(object sender, System.EventArgs e) {
if (this.loading) {
return;
}
// Ticks the pulse checkbox first, then sets or clears bit 2; 251 clears it.
this.loading = true;
this.pulseCheckBox.Checked = true;
this.loading = false;
if (this.pulseEnabledCheckBox.Checked) {
this.settings.flags |= 4;
} else {
this.settings.flags &= 251;
}
this.ApplyChanges();
}
private void pulseIntervalNumeric_ValueChanged(object sender, System.EventArgs e) {
if (this.loading) {
return;
}
// labelSize carries the pulse interval, within the same 6 to 96 byte range.
this.settings.labelSize = (byte)this.pulseIntervalNumeric.Value;
this.loading = true;
this.pulseCheckBox.Checked = true;
this.loading = false;
this.ApplyChanges();
}
}
