/*
 * Edits one device's settings record through Core.BreakpointApi. LoadSettings copies the native
 * record and device info into managed structs and fills the controls from them. Each control
 * handler then writes its value into the `settings` struct and calls SaveSettings, which sends the
 * whole struct back, marks the document modified and refreshes the main view. The shared
 * `updating` flag is raised whenever code sets a control itself, so the change events this causes
 * return early instead of saving. For the colours that can be switched off, an alpha byte of 0xFF
 * means off and 0x00 means on.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;

public sealed class SettingsForm : Form {
	/// <summary>
	/// True while controls are being set by code. Every change handler returns early while it is
	/// set, so filling or ticking a control does not write back or save.
	/// </summary>
	private Boolean updating = false;
	private MainForm mainForm;
	private DeviceHostForm deviceHost;
	/// <summary>
	/// Holds UInt32.MaxValue until LoadSettings stores the index that SaveSettings writes back to.
	/// </summary>
	private uint deviceIndex = UInt32.MaxValue;
	/// <summary>
	/// Managed copy of the native record. Handlers edit single fields of it, and SaveSettings sends
	/// all of it back each time.
	/// </summary>
	private Core.BreakpointApi.SettingsRecord settings;
	/// <summary>
	/// ChannelIndex picks the table of field names. A value of 255 (0xff) means there is no table,
	/// so the list stays empty and the field label shows red.
	/// </summary>
	private Core.BreakpointApi.DeviceInfo deviceInfo;

	#region Designer Code
	private IContainer components = null;
	private ComboBox fieldComboBox;
	private Label fieldLabel;
	private CheckBox maxCheckBox;
	private CheckBox minCheckBox;
	private Label cutUnitLabel;
	private NumericUpDown maxNumeric;
	private NumericUpDown minNumeric;
	private Label cutDistanceLabel;
	private PictureBox tooWideColorBox;
	private Label tooWideLabel;
	private PictureBox wrongSideColorBox;
	private CheckBox wrongSideCheckBox;
	private PictureBox racingLineColorBox;
	private CheckBox racingLineCheckBox;
	private ToolTip toolTip;
	private NumericUpDown lineWidthNumeric;
	private CheckBox overlayCheckBox;
	private NumericUpDown circleRadiusNumeric;
	private PictureBox circleColorBox;
	private CheckBox circleCheckBox;
	private CheckBox antialiasCheckBox;
	private CheckBox sharpnessCheckBox;
	private NumericUpDown beaconStrengthNumeric;
	private PictureBox beaconColorBox;
	private CheckBox beaconCheckBox;
	private System.Windows.Forms.TextBox beaconColorTextBox;
	private NumericUpDown tooWideLimitNumeric;
	private Label tooWideLimitLabel;
	private CheckBox dominantBlendCheckBox;
	private CheckBox previsionCheckBox;

	/// <summary>
	/// Disposing `components` also disposes the tooltip, which was created inside that container.
	/// </summary>
	protected override void Dispose(Boolean disposing) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Numeric ranges set here limit what the handlers can store. Min and max run from -999999 to
	/// 999999 with two decimals; the sign bit in the fourth int makes the minimum negative. Circle
	/// radius and beacon strength run from 6 to 96, line width from 1 to 16, and the too-wide limit
	/// from 1 to 150, so each of these fits the byte casts used in the handlers.
	/// </summary>
	private void InitializeComponent() {
		this.components = new System.ComponentModel.Container();
		this.fieldComboBox = new ComboBox();
		this.fieldLabel = new Label();
		this.maxCheckBox = new CheckBox();
		this.minCheckBox = new CheckBox();
		this.cutUnitLabel = new Label();
		this.maxNumeric = new NumericUpDown();
		this.minNumeric = new NumericUpDown();
		this.cutDistanceLabel = new Label();
		this.tooWideColorBox = new PictureBox();
		this.tooWideLabel = new Label();
		this.wrongSideColorBox = new PictureBox();
		this.wrongSideCheckBox = new CheckBox();
		this.racingLineColorBox = new PictureBox();
		this.racingLineCheckBox = new CheckBox();
		this.toolTip = new ToolTip(this.components);
		this.overlayCheckBox = new CheckBox();
		this.circleRadiusNumeric = new NumericUpDown();
		this.circleColorBox = new PictureBox();
		this.circleCheckBox = new CheckBox();
		this.antialiasCheckBox = new CheckBox();
		this.sharpnessCheckBox = new CheckBox();
		this.beaconStrengthNumeric = new NumericUpDown();
		this.beaconColorBox = new PictureBox();
		this.beaconCheckBox = new CheckBox();
		this.beaconColorTextBox = new System.Windows.Forms.TextBox();
		this.lineWidthNumeric = new NumericUpDown();
		this.tooWideLimitNumeric = new NumericUpDown();
		this.dominantBlendCheckBox = new CheckBox();
		this.previsionCheckBox = new CheckBox();
		this.tooWideLimitLabel = new Label();
		((ISupportInitialize)(this.maxNumeric)).BeginInit();
		((ISupportInitialize)(this.minNumeric)).BeginInit();
		((ISupportInitialize)(this.tooWideColorBox)).BeginInit();
		((ISupportInitialize)(this.wrongSideColorBox)).BeginInit();
		((ISupportInitialize)(this.racingLineColorBox)).BeginInit();
		((ISupportInitialize)(this.circleRadiusNumeric)).BeginInit();
		((ISupportInitialize)(this.circleColorBox)).BeginInit();
		((ISupportInitialize)(this.beaconStrengthNumeric)).BeginInit();
		((ISupportInitialize)(this.beaconColorBox)).BeginInit();
		((ISupportInitialize)(this.lineWidthNumeric)).BeginInit();
		((ISupportInitialize)(this.tooWideLimitNumeric)).BeginInit();
		this.SuspendLayout();
		// 
		// fieldComboBox
		// 
		this.fieldComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		this.fieldComboBox.FormattingEnabled = true;
		this.fieldComboBox.Location = new System.Drawing.Point(48, 7);
		this.fieldComboBox.Name = ResourceStrings.LoadStringResource(1183627465);
		this.fieldComboBox.Size = new System.Drawing.Size(198, 21);
		this.fieldComboBox.TabIndex = 6;
		this.toolTip.SetToolTip(this.fieldComboBox, ResourceStrings.LoadStringResource(1183627480));
		this.fieldComboBox.SelectedIndexChanged += new EventHandler(this.FieldComboBox_SelectedIndexChanged);
		// 
		// fieldLabel
		// 
		this.fieldLabel.Location = new System.Drawing.Point(6, 10);
		this.fieldLabel.Name = ResourceStrings.LoadStringResource(1183627264);
		this.fieldLabel.Size = new System.Drawing.Size(36, 15);
		this.fieldLabel.TabIndex = 5;
		this.fieldLabel.Text = ResourceStrings.LoadStringResource(1183627283);
		this.fieldLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// maxCheckBox
		// 
		this.maxCheckBox.AutoSize = true;
		this.maxCheckBox.Location = new System.Drawing.Point(159, 42);
		this.maxCheckBox.Name = ResourceStrings.LoadStringResource(1183627300);
		this.maxCheckBox.Size = new System.Drawing.Size(15, 14);
		this.maxCheckBox.TabIndex = 18;
		this.toolTip.SetToolTip(this.maxCheckBox, ResourceStrings.LoadStringResource(1183627315));
		this.maxCheckBox.UseVisualStyleBackColor = true;
		this.maxCheckBox.CheckedChanged += new EventHandler(this.MaxCheckBox_CheckedChanged);
		// 
		// minCheckBox
		// 
		this.minCheckBox.AutoSize = true;
		this.minCheckBox.Location = new System.Drawing.Point(46, 42);
		this.minCheckBox.Name = ResourceStrings.LoadStringResource(1183627360);
		this.minCheckBox.Size = new System.Drawing.Size(15, 14);
		this.minCheckBox.TabIndex = 17;
		this.toolTip.SetToolTip(this.minCheckBox, ResourceStrings.LoadStringResource(1183627391));
		this.minCheckBox.UseVisualStyleBackColor = true;
		this.minCheckBox.CheckedChanged += new EventHandler(this.MinCheckBox_CheckedChanged);
		// 
		// cutUnitLabel
		// 
		this.cutUnitLabel.AutoSize = true;
		this.cutUnitLabel.Location = new System.Drawing.Point(140, 41);
		this.cutUnitLabel.Name = ResourceStrings.LoadStringResource(1183617333);
		this.cutUnitLabel.Size = new System.Drawing.Size(16, 13);
		this.cutUnitLabel.TabIndex = 16;
		this.cutUnitLabel.Text = ResourceStrings.LoadStringResource(1183628204);
		// 
		// maxNumeric
		// 
		this.maxNumeric.DecimalPlaces = 2;
		this.maxNumeric.Location = new System.Drawing.Point(176, 39);
		this.maxNumeric.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
		this.maxNumeric.Minimum = new decimal(new int[] {
            999999,
            0,
            0,
            -2147483648});
		this.maxNumeric.Name = ResourceStrings.LoadStringResource(1183628213);
		this.maxNumeric.Size = new System.Drawing.Size(70, 20);
		this.maxNumeric.TabIndex = 15;
		this.toolTip.SetToolTip(this.maxNumeric, ResourceStrings.LoadStringResource(1183627315));
		this.maxNumeric.ValueChanged += new EventHandler(this.MaxNumeric_ValueChanged);
		// 
		// minNumeric
		// 
		this.minNumeric.DecimalPlaces = 2;
		this.minNumeric.Location = new System.Drawing.Point(63, 39);
		this.minNumeric.Maximum = new decimal(new int[] {
            999999,
            0,
            0,
            0});
		this.minNumeric.Minimum = new decimal(new int[] {
            999999,
            0,
            0,
            -2147483648});
		this.minNumeric.Name = ResourceStrings.LoadStringResource(1183628230);
		this.minNumeric.Size = new System.Drawing.Size(70, 20);
		this.minNumeric.TabIndex = 14;
		this.toolTip.SetToolTip(this.minNumeric, ResourceStrings.LoadStringResource(1183627391));
		this.minNumeric.ValueChanged += new EventHandler(this.MinNumeric_ValueChanged);
		// 
		// cutDistanceLabel
		// 
		this.cutDistanceLabel.Location = new System.Drawing.Point(-2, 41);
		this.cutDistanceLabel.Name = ResourceStrings.LoadStringResource(1183617302);
		this.cutDistanceLabel.Size = new System.Drawing.Size(44, 15);
		this.cutDistanceLabel.TabIndex = 13;
		this.cutDistanceLabel.Text = ResourceStrings.LoadStringResource(1183628235);
		this.cutDistanceLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// tooWideColorBox
		// 
		this.tooWideColorBox.BackColor = System.Drawing.Color.White;
		this.tooWideColorBox.BorderStyle = BorderStyle.FixedSingle;
		this.tooWideColorBox.Cursor = Cursors.Hand;
		this.tooWideColorBox.Location = new System.Drawing.Point(71, 151);
		this.tooWideColorBox.Name = ResourceStrings.LoadStringResource(1183628252);
		this.tooWideColorBox.Size = new System.Drawing.Size(32, 18);
		this.tooWideColorBox.TabIndex = 88;
		this.tooWideColorBox.TabStop = false;
		this.toolTip.SetToolTip(this.tooWideColorBox, ResourceStrings.LoadStringResource(1183628267));
		this.tooWideColorBox.Click += new EventHandler(this.TooWideColorBox_Click);
		// 
		// tooWideLabel
		// 
		this.tooWideLabel.Location = new System.Drawing.Point(21, 153);
		this.tooWideLabel.Name = ResourceStrings.LoadStringResource(1183628037);
		this.tooWideLabel.Size = new System.Drawing.Size(44, 15);
		this.tooWideLabel.TabIndex = 87;
		this.tooWideLabel.Text = ResourceStrings.LoadStringResource(1183628048);
		this.tooWideLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// wrongSideColorBox
		// 
		this.wrongSideColorBox.BackColor = System.Drawing.Color.White;
		this.wrongSideColorBox.BorderStyle = BorderStyle.FixedSingle;
		this.wrongSideColorBox.Cursor = Cursors.Hand;
		this.wrongSideColorBox.Location = new System.Drawing.Point(174, 123);
		this.wrongSideColorBox.Name = ResourceStrings.LoadStringResource(1183628071);
		this.wrongSideColorBox.Size = new System.Drawing.Size(32, 18);
		this.wrongSideColorBox.TabIndex = 86;
		this.wrongSideColorBox.TabStop = false;
		this.toolTip.SetToolTip(this.wrongSideColorBox, ResourceStrings.LoadStringResource(1183628082));
		this.wrongSideColorBox.Click += new EventHandler(this.WrongSideColorBox_Click);
		// 
		// wrongSideCheckBox
		// 
		this.wrongSideCheckBox.AutoSize = true;
		this.wrongSideCheckBox.Location = new System.Drawing.Point(124, 124);
		this.wrongSideCheckBox.Name = ResourceStrings.LoadStringResource(1183628109);
		this.wrongSideCheckBox.Size = new System.Drawing.Size(49, 17);
		this.wrongSideCheckBox.TabIndex = 85;
		this.wrongSideCheckBox.Text = ResourceStrings.LoadStringResource(1183628125);
		this.toolTip.SetToolTip(this.wrongSideCheckBox, ResourceStrings.LoadStringResource(1183628129));
		this.wrongSideCheckBox.UseVisualStyleBackColor = true;
		this.wrongSideCheckBox.CheckedChanged += new EventHandler(this.WrongSideCheckBox_CheckedChanged);
		// 
		// racingLineColorBox
		// 
		this.racingLineColorBox.BackColor = System.Drawing.Color.White;
		this.racingLineColorBox.BorderStyle = BorderStyle.FixedSingle;
		this.racingLineColorBox.Cursor = Cursors.Hand;
		this.racingLineColorBox.Location = new System.Drawing.Point(71, 123);
		this.racingLineColorBox.Name = ResourceStrings.LoadStringResource(1183628155);
		this.racingLineColorBox.Size = new System.Drawing.Size(32, 18);
		this.racingLineColorBox.TabIndex = 84;
		this.racingLineColorBox.TabStop = false;
		this.toolTip.SetToolTip(this.racingLineColorBox, ResourceStrings.LoadStringResource(1183627926));
		this.racingLineColorBox.Click += new EventHandler(this.RacingLineColorBox_Click);
		// 
		// racingLineCheckBox
		// 
		this.racingLineCheckBox.AutoSize = true;
		this.racingLineCheckBox.Location = new System.Drawing.Point(15, 124);
		this.racingLineCheckBox.Name = ResourceStrings.LoadStringResource(1183627947);
		this.racingLineCheckBox.Size = new System.Drawing.Size(54, 17);
		this.racingLineCheckBox.TabIndex = 83;
		this.racingLineCheckBox.Text = ResourceStrings.LoadStringResource(1183627963);
		this.toolTip.SetToolTip(this.racingLineCheckBox, ResourceStrings.LoadStringResource(1183627983));
		this.racingLineCheckBox.UseVisualStyleBackColor = true;
		this.racingLineCheckBox.CheckedChanged += new EventHandler(this.RacingLineCheckBox_CheckedChanged);
		// 
		// overlayCheckBox
		// 
		this.overlayCheckBox.AutoSize = true;
		this.overlayCheckBox.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
		this.overlayCheckBox.Location = new System.Drawing.Point(194, 179);
		this.overlayCheckBox.Name = ResourceStrings.LoadStringResource(1183628006);
		this.overlayCheckBox.Size = new System.Drawing.Size(64, 17);
		this.overlayCheckBox.TabIndex = 205;
		this.overlayCheckBox.Text = ResourceStrings.LoadStringResource(1183628017);
		this.toolTip.SetToolTip(this.overlayCheckBox, ResourceStrings.LoadStringResource(1183627779));
		this.overlayCheckBox.UseVisualStyleBackColor = true;
		this.overlayCheckBox.CheckedChanged += new EventHandler(this.OverlayCheckBox_CheckedChanged);
		// 
		// circleRadiusNumeric
		// 
		this.circleRadiusNumeric.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
		this.circleRadiusNumeric.Location = new System.Drawing.Point(148, 178);
		this.circleRadiusNumeric.Maximum = new decimal(new int[] {
            96,
            0,
            0,
            0});
		this.circleRadiusNumeric.Minimum = new decimal(new int[] {
            6,
            0,
            0,
            0});
		this.circleRadiusNumeric.Name = ResourceStrings.LoadStringResource(1183627813);
		this.circleRadiusNumeric.Size = new System.Drawing.Size(40, 20);
		this.circleRadiusNumeric.TabIndex = 204;
		this.toolTip.SetToolTip(this.circleRadiusNumeric, ResourceStrings.LoadStringResource(1183627825));
		this.circleRadiusNumeric.Value = new decimal(new int[] {
            32,
            0,
            0,
            0});
		this.circleRadiusNumeric.ValueChanged += new EventHandler(this.CircleRadiusNumeric_ValueChanged);
		// 
		// circleColorBox
		// 
		this.circleColorBox.BackColor = System.Drawing.Color.White;
		this.circleColorBox.BorderStyle = BorderStyle.FixedSingle;
		this.circleColorBox.Cursor = Cursors.Hand;
		this.circleColorBox.Location = new System.Drawing.Point(108, 179);
		this.circleColorBox.Name = ResourceStrings.LoadStringResource(1183627848);
		this.circleColorBox.Size = new System.Drawing.Size(32, 18);
		this.circleColorBox.TabIndex = 203;
		this.circleColorBox.TabStop = false;
		this.toolTip.SetToolTip(this.circleColorBox, ResourceStrings.LoadStringResource(1183627877));
		this.circleColorBox.Click += new EventHandler(this.CircleColorBox_Click);
		// 
		// circleCheckBox
		// 
		this.circleCheckBox.AutoSize = true;
		this.circleCheckBox.Location = new System.Drawing.Point(15, 180);
		this.circleCheckBox.Name = ResourceStrings.LoadStringResource(1183627888);
		this.circleCheckBox.Size = new System.Drawing.Size(92, 17);
		this.circleCheckBox.TabIndex = 202;
		this.circleCheckBox.Text = ResourceStrings.LoadStringResource(1183628686);
		this.toolTip.SetToolTip(this.circleCheckBox, ResourceStrings.LoadStringResource(1183628701));
		this.circleCheckBox.UseVisualStyleBackColor = true;
		this.circleCheckBox.CheckedChanged += new EventHandler(this.CircleCheckBox_CheckedChanged);
		// 
		// antialiasCheckBox
		// 
		this.antialiasCheckBox.AutoSize = true;
		this.antialiasCheckBox.Location = new System.Drawing.Point(15, 94);
		this.antialiasCheckBox.Name = ResourceStrings.LoadStringResource(1183628751);
		this.antialiasCheckBox.Size = new System.Drawing.Size(87, 17);
		this.antialiasCheckBox.TabIndex = 206;
		this.antialiasCheckBox.Text = ResourceStrings.LoadStringResource(1183628753);
		this.toolTip.SetToolTip(this.antialiasCheckBox, ResourceStrings.LoadStringResource(1183628778));
		this.antialiasCheckBox.UseVisualStyleBackColor = true;
		this.antialiasCheckBox.CheckedChanged += new EventHandler(this.AntialiasCheckBox_CheckedChanged);
		// 
		// sharpnessCheckBox
		// 
		this.sharpnessCheckBox.AutoSize = true;
		this.sharpnessCheckBox.Location = new System.Drawing.Point(124, 94);
		this.sharpnessCheckBox.Name = ResourceStrings.LoadStringResource(1183628546);
		this.sharpnessCheckBox.Size = new System.Drawing.Size(73, 17);
		this.sharpnessCheckBox.TabIndex = 207;
		this.sharpnessCheckBox.Text = ResourceStrings.LoadStringResource(1183628574);
		this.toolTip.SetToolTip(this.sharpnessCheckBox, ResourceStrings.LoadStringResource(1183628591));
		this.sharpnessCheckBox.UseVisualStyleBackColor = true;
		this.sharpnessCheckBox.CheckedChanged += new EventHandler(this.SharpnessCheckBox_CheckedChanged);
		// 
		// beaconStrengthNumeric
		// 
		this.beaconStrengthNumeric.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((System.Byte)(0)));
		this.beaconStrengthNumeric.Location = new System.Drawing.Point(206, 205);
		this.beaconStrengthNumeric.Maximum = new decimal(new int[] {
            96,
            0,
            0,
            0});
		this.beaconStrengthNumeric.Minimum = new decimal(new int[] {
            6,
            0,
            0,
            0});
		this.beaconStrengthNumeric.Name = ResourceStrings.LoadStringResource(1183628611);
		this.beaconStrengthNumeric.Size = new System.Drawing.Size(40, 20);
		this.beaconStrengthNumeric.TabIndex = 211;
		this.toolTip.SetToolTip(this.beaconStrengthNumeric, ResourceStrings.LoadStringResource(1183628638));
		this.beaconStrengthNumeric.Value = new decimal(new int[] {
            34,
            0,
            0,
            0});
		this.beaconStrengthNumeric.ValueChanged += new EventHandler(this.BeaconStrengthNumeric_ValueChanged);
		// 
		// beaconColorBox
		// 
		this.beaconColorBox.BackColor = System.Drawing.Color.White;
		this.beaconColorBox.BorderStyle = BorderStyle.FixedSingle;
		this.beaconColorBox.Cursor = Cursors.Hand;
		this.beaconColorBox.Location = new System.Drawing.Point(70, 206);
		this.beaconColorBox.Name = ResourceStrings.LoadStringResource(1183628648);
		this.beaconColorBox.Size = new System.Drawing.Size(32, 18);
		this.beaconColorBox.TabIndex = 210;
		this.beaconColorBox.TabStop = false;
		this.toolTip.SetToolTip(this.beaconColorBox, ResourceStrings.LoadStringResource(1183628420));
		this.beaconColorBox.Click += new EventHandler(this.BeaconColorBox_Click);
		// 
		// beaconCheckBox
		// 
		this.beaconCheckBox.AutoSize = true;
		this.beaconCheckBox.Location = new System.Drawing.Point(15, 207);
		this.beaconCheckBox.Name = ResourceStrings.LoadStringResource(1183628434);
		this.beaconCheckBox.Size = new System.Drawing.Size(55, 17);
		this.beaconCheckBox.TabIndex = 209;
		this.beaconCheckBox.Text = ResourceStrings.LoadStringResource(1183628451);
		this.toolTip.SetToolTip(this.beaconCheckBox, ResourceStrings.LoadStringResource(1183628468));
		this.beaconCheckBox.UseVisualStyleBackColor = true;
		this.beaconCheckBox.CheckedChanged += new EventHandler(this.BeaconCheckBox_CheckedChanged);
		// 
		// beaconColorTextBox
		// 
		this.beaconColorTextBox.Location = new System.Drawing.Point(108, 205);
		this.beaconColorTextBox.MaxLength = 64;
		this.beaconColorTextBox.Name = ResourceStrings.LoadStringResource(1183628492);
		this.beaconColorTextBox.Size = new System.Drawing.Size(92, 20);
		this.beaconColorTextBox.TabIndex = 208;
		this.beaconColorTextBox.Text = ResourceStrings.LoadStringResource(1183628511);
		this.toolTip.SetToolTip(this.beaconColorTextBox, ResourceStrings.LoadStringResource(1183628525));
		this.beaconColorTextBox.KeyDown += new KeyEventHandler(this.BeaconColorTextBox_KeyDown);
		this.beaconColorTextBox.Leave += new EventHandler(this.BeaconColorTextBox_Leave);
		// 
		// lineWidthNumeric
		// 
		this.lineWidthNumeric.Location = new System.Drawing.Point(212, 122);
		this.lineWidthNumeric.Maximum = new decimal(new int[] {
            16,
            0,
            0,
            0});
		this.lineWidthNumeric.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
		this.lineWidthNumeric.Name = ResourceStrings.LoadStringResource(1183628538);
		this.lineWidthNumeric.Size = new System.Drawing.Size(34, 20);
		this.lineWidthNumeric.TabIndex = 89;
		this.toolTip.SetToolTip(this.lineWidthNumeric, ResourceStrings.LoadStringResource(1183628296));
		this.lineWidthNumeric.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
		this.lineWidthNumeric.ValueChanged += new EventHandler(this.LineWidthNumeric_ValueChanged);
		// 
		// tooWideLimitNumeric
		// 
		this.tooWideLimitNumeric.Location = new System.Drawing.Point(179, 150);
		this.tooWideLimitNumeric.Maximum = new decimal(new int[] {
            150,
            0,
            0,
            0});
		this.tooWideLimitNumeric.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
		this.tooWideLimitNumeric.Name = ResourceStrings.LoadStringResource(1183628335);
		this.tooWideLimitNumeric.Size = new System.Drawing.Size(40, 20);
		this.tooWideLimitNumeric.TabIndex = 212;
		this.toolTip.SetToolTip(this.tooWideLimitNumeric, ResourceStrings.LoadStringResource(1183628346));
		this.tooWideLimitNumeric.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
		this.tooWideLimitNumeric.ValueChanged += new EventHandler(this.TooWideLimitNumeric_ValueChanged);
		// 
		// dominantBlendCheckBox
		// 
		this.dominantBlendCheckBox.AutoSize = true;
		this.dominantBlendCheckBox.Location = new System.Drawing.Point(15, 67);
		this.dominantBlendCheckBox.Name = ResourceStrings.LoadStringResource(1183628374);
		this.dominantBlendCheckBox.Size = new System.Drawing.Size(101, 17);
		this.dominantBlendCheckBox.TabIndex = 246;
		this.dominantBlendCheckBox.Text = ResourceStrings.LoadStringResource(1183628391);
		this.toolTip.SetToolTip(this.dominantBlendCheckBox, ResourceStrings.LoadStringResource(1183628401));
		this.dominantBlendCheckBox.UseVisualStyleBackColor = true;
		this.dominantBlendCheckBox.CheckedChanged += new EventHandler(this.DominantBlendCheckBox_CheckedChanged);
		// 
		// previsionCheckBox
		// 
		this.previsionCheckBox.AutoSize = true;
		this.previsionCheckBox.Location = new System.Drawing.Point(124, 67);
		this.previsionCheckBox.Name = ResourceStrings.LoadStringResource(1183629239);
		this.previsionCheckBox.Size = new System.Drawing.Size(70, 17);
		this.previsionCheckBox.TabIndex = 247;
		this.previsionCheckBox.Text = ResourceStrings.LoadStringResource(1183629252);
		this.toolTip.SetToolTip(this.previsionCheckBox, ResourceStrings.LoadStringResource(1183629270));
		this.previsionCheckBox.UseVisualStyleBackColor = true;
		this.previsionCheckBox.CheckedChanged += new EventHandler(this.PrevisionCheckBox_CheckedChanged);
		// 
		// tooWideLimitLabel
		// 
		this.tooWideLimitLabel.Location = new System.Drawing.Point(109, 153);
		this.tooWideLimitLabel.Name = ResourceStrings.LoadStringResource(1183617517);
		this.tooWideLimitLabel.Size = new System.Drawing.Size(64, 15);
		this.tooWideLimitLabel.TabIndex = 213;
		this.tooWideLimitLabel.Text = ResourceStrings.LoadStringResource(1183629306);
		this.tooWideLimitLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// SettingsForm
		// 
		this.AutoScaleDimensions = new SizeF(6F, 13F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(258, 232);
		this.ControlBox = false;
		this.Controls.Add(this.previsionCheckBox);
		this.Controls.Add(this.dominantBlendCheckBox);
		this.Controls.Add(this.tooWideLimitLabel);
		this.Controls.Add(this.tooWideLimitNumeric);
		this.Controls.Add(this.beaconStrengthNumeric);
		this.Controls.Add(this.beaconColorBox);
		this.Controls.Add(this.beaconCheckBox);
		this.Controls.Add(this.beaconColorTextBox);
		this.Controls.Add(this.sharpnessCheckBox);
		this.Controls.Add(this.antialiasCheckBox);
		this.Controls.Add(this.overlayCheckBox);
		this.Controls.Add(this.circleRadiusNumeric);
		this.Controls.Add(this.circleColorBox);
		this.Controls.Add(this.circleCheckBox);
		this.Controls.Add(this.lineWidthNumeric);
		this.Controls.Add(this.tooWideColorBox);
		this.Controls.Add(this.tooWideLabel);
		this.Controls.Add(this.wrongSideColorBox);
		this.Controls.Add(this.wrongSideCheckBox);
		this.Controls.Add(this.racingLineColorBox);
		this.Controls.Add(this.racingLineCheckBox);
		this.Controls.Add(this.maxCheckBox);
		this.Controls.Add(this.minCheckBox);
		this.Controls.Add(this.cutUnitLabel);
		this.Controls.Add(this.maxNumeric);
		this.Controls.Add(this.minNumeric);
		this.Controls.Add(this.cutDistanceLabel);
		this.Controls.Add(this.fieldComboBox);
		this.Controls.Add(this.fieldLabel);
		this.FormBorderStyle = FormBorderStyle.None;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = ResourceStrings.LoadStringResource(1183629067);
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.Manual;
		this.Text = ResourceStrings.LoadStringResource(1183619580);
		this.Load += new EventHandler(this.SettingsForm_Load);
		((ISupportInitialize)(this.maxNumeric)).EndInit();
		((ISupportInitialize)(this.minNumeric)).EndInit();
		((ISupportInitialize)(this.tooWideColorBox)).EndInit();
		((ISupportInitialize)(this.wrongSideColorBox)).EndInit();
		((ISupportInitialize)(this.racingLineColorBox)).EndInit();
		((ISupportInitialize)(this.circleRadiusNumeric)).EndInit();
		((ISupportInitialize)(this.circleColorBox)).EndInit();
		((ISupportInitialize)(this.beaconStrengthNumeric)).EndInit();
		((ISupportInitialize)(this.beaconColorBox)).EndInit();
		((ISupportInitialize)(this.lineWidthNumeric)).EndInit();
		((ISupportInitialize)(this.tooWideLimitNumeric)).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
	#endregion
	
	/// <summary>
	/// Only stores the two forms and builds the controls. Nothing is read from the device until
	/// LoadSettings is called.
	/// </summary>
	public SettingsForm(MainForm mainForm, DeviceHostForm deviceHost) {
		this.mainForm = mainForm;
		this.deviceHost = deviceHost;
		this.InitializeComponent();
	}

	/// <summary>
	/// Must be called to bind the form to a device. It raises `updating` only after both native
	/// reads succeed, so an early return leaves the controls untouched.
	/// </summary>
	public void LoadSettings(uint deviceIndex) {
		this.deviceIndex = deviceIndex;
		IntPtr settingsPtr = Core.BreakpointApi.GetElementParams(this.deviceIndex);
		if (settingsPtr == IntPtr.Zero) {
			Core.ErrorReporter.ReportLastError();
			return;
		}

		// Copies the native memory into the managed struct, so later edits change only this copy
		// until SaveSettings sends it back.
		this.settings = (Core.BreakpointApi.SettingsRecord) Marshal.PtrToStructure(settingsPtr, typeof(Core.BreakpointApi.SettingsRecord));
		IntPtr infoPtr = Core.BreakpointApi.GetDeviceInfo(this.deviceIndex);
		if (infoPtr == IntPtr.Zero) {
			Core.ErrorReporter.ReportLastError();
			return;
		}
		this.deviceInfo = (Core.BreakpointApi.DeviceInfo) Marshal.PtrToStructure(infoPtr, typeof(Core.BreakpointApi.DeviceInfo));

		this.updating = true;

		UInt32 tableIndex = this.deviceInfo.ChannelIndex;
		// The list is filled through an array so that several boxes could share the same entries.
		ComboBox[] comboBoxes = new ComboBox[] {this.fieldComboBox};
		foreach (ComboBox comboBox in comboBoxes) {
			comboBox.Items.Clear();
			// The first entry is the "none" item. It is selected again below when the stored field
			// is empty.
			comboBox.Items.Add(ResourceStrings.LoadStringResource(1183627446));
		}
		if (tableIndex != 0xff) {
			// Probes indices 0 to 127 and stops at the first negative error code. Empty names are
			// skipped, so a list position need not equal a field index.
			for (UInt32 index = 0; index < 0x80; index++) {
				String name = Core.FieldResolver.GetFieldName(tableIndex, index, 1);
				if (Core.ErrorReporter.GetLastErrorCode() < 0) break;
				if (name != null && name.Length > 0) {
					foreach (ComboBox box in comboBoxes) {
						box.Items.Add(name);
					}
				}
			}
		}

		// A zero first character means the fixed char buffer holds an empty name.
		if (this.settings.Field[0] == 0) {
			this.fieldComboBox.SelectedItem = ResourceStrings.LoadStringResource(1183627446);
		} else {
			this.fieldComboBox.SelectedItem = Core.CharsToString(this.settings.Field);
		}

		Decimal value;
		// A value of 99999999.9 or more means no lower bound. For example, a stored Min of 1e8
		// leaves the box unchecked and the numeric disabled showing 0.
		if (this.settings.Min >= 99999999.9f) {
			this.minCheckBox.Checked = false;
			value = 0;
		} else {
			this.minCheckBox.Checked = true;
			value = (Decimal) (Double) this.settings.Min;
		}
		this.minNumeric.Enabled = this.minCheckBox.Checked;
		Core.SetNumericValue(this.minNumeric, value);

		// The upper bound uses the opposite sentinel, -99999999.9 or less, and a disabled numeric
		// shows 100.
		if (this.settings.Max <= -99999999.9f) {
			this.maxCheckBox.Checked = false;
			value = 100;
		} else {
			this.maxCheckBox.Checked = true;
			value = (Decimal) (Double) this.settings.Max;
		}
		this.maxNumeric.Enabled = this.maxCheckBox.Checked;
		Core.SetNumericValue(this.maxNumeric, value);

		// Centered
		if ((this.settings.Options & 128) > 0) {
			// Options bits used by this form: 1 antialias, 4 overlay, 32 prevision, 64 sharpness,
			// 128 dominant blend.
			this.dominantBlendCheckBox.Checked = true;
		} else {
			this.dominantBlendCheckBox.Checked = false;
		}

		// Antialiasing
		if ((this.settings.Options & 1) > 0) {
			this.antialiasCheckBox.Checked = true;
		} else {
			this.antialiasCheckBox.Checked = false;
		}

		// Reverse
		if ((this.settings.Options & 64) > 0) {
			this.sharpnessCheckBox.Checked = true;
		} else {
			this.sharpnessCheckBox.Checked = false;
		}

		// Peak
		if ((this.settings.Options & 32) > 0) {
			this.previsionCheckBox.Checked = true;
		} else {
			this.previsionCheckBox.Checked = false;
		}

		// Background colour; a fully opaque alpha byte means it is off
		if ((this.settings.BackColor & 0xff000000) == 0xff000000) {
			this.racingLineCheckBox.Checked = false;
		} else {
			this.racingLineCheckBox.Checked = true;
		}
		// The swatch is always drawn opaque, whatever the on/off state. For example, 0xFF00FF00
		// (off) and 0x0000FF00 (on) both show as solid green.
		this.racingLineColorBox.BackColor = System.Drawing.Color.FromArgb((int) this.settings.BackColor | unchecked((int) 0xff000000));

		// Border colour
		if ((this.settings.TrimColor & 0xff000000) == 0xff000000) {
			this.wrongSideCheckBox.Checked = false;
		} else {
			this.wrongSideCheckBox.Checked = true;
		}
		this.wrongSideColorBox.BackColor = System.Drawing.Color.FromArgb((int) this.settings.TrimColor | unchecked((int) 0xff000000));

		// Border width
		Core.SetNumericValue(this.lineWidthNumeric, (Decimal) this.settings.TrimSize);

		// Bar colour and width
		this.tooWideColorBox.BackColor = System.Drawing.Color.FromArgb((int) this.settings.BarColor | unchecked((int) 0xff000000));
		// The bar colour has no on/off check box, so its alpha byte is never tested here.
		Core.SetNumericValue(this.tooWideLimitNumeric, (Decimal) this.settings.BarWidth);

		// Marker
		if ((this.settings.MarkerColor & 0xff000000) == 0xff000000) {
			this.circleCheckBox.Checked = false;
		} else {
			this.circleCheckBox.Checked = true;
		}
		this.circleColorBox.BackColor = System.Drawing.Color.FromArgb((int) this.settings.MarkerColor | unchecked((int) 0xff000000));

		// Blink
		if ((this.settings.Options & 4) > 0) {
			this.overlayCheckBox.Checked = true;
		} else {
			this.overlayCheckBox.Checked = false;
		}

		Core.SetNumericValue(this.circleRadiusNumeric, (Decimal) this.settings.MarkerValue);

		// Label
		this.beaconColorTextBox.Text = Core.CharsToString(this.settings.Label);
		if ((this.settings.LabelColor & 0xff000000) == 0xff000000) {
			this.beaconCheckBox.Checked = false;
		} else {
			this.beaconCheckBox.Checked = true;
		}
		this.beaconColorBox.BackColor = System.Drawing.Color.FromArgb((int) this.settings.LabelColor | unchecked((int) 0xff000000));

		Core.SetNumericValue(this.beaconStrengthNumeric, (Decimal) this.settings.LabelSize);

		// The flag is lowered before UpdateFieldLabel, which only recolours the label and fires no
		// change events.
		this.updating = false;

		this.UpdateFieldLabel();
	}

	/// <summary>
	/// Does nothing while `updating` is set. It saves undo state and marks the document modified
	/// before changing anything. It then rebuilds the alpha byte of the four switchable colours
	/// from their check boxes, copies the label text, and sends the struct through a temporary
	/// unmanaged buffer that is freed after the call. For example, a ticked racing-line box turns
	/// 0xFF123456 into 0x00123456. BarColor is left as it is.
	/// </summary>
	public void SaveSettings() {
		if (this.updating) return;
		Core.BusyState.SaveUndoState();
		this.mainForm.SetModified(true);
		if (this.racingLineCheckBox.Checked) {
			this.settings.BackColor &= 0xffffff;
		} else {
			this.settings.BackColor |= 0xff000000;
		}
		if (this.wrongSideCheckBox.Checked) {
			this.settings.TrimColor &= 0xffffff;
		} else {
			this.settings.TrimColor |= 0xff000000;
		}
		if (this.circleCheckBox.Checked) {
			this.settings.MarkerColor &= 0xffffff;
		} else {
			this.settings.MarkerColor |= 0xff000000;
		}
		Core.StringToChars(this.beaconColorTextBox.Text, ref this.settings.Label);
		if (this.beaconCheckBox.Checked) {
			this.settings.LabelColor &= 0xffffff;
		} else {
			this.settings.LabelColor |= 0xff000000;
		}
		this.UpdateFieldLabel();
		// The buffer holds a copy of the struct made only for SetElementParams, and it is released
		// right after that call.
		IntPtr buffer = Core.StructToHGlobal(this.settings);
		Core.BreakpointApi.SetElementParams(this.deviceIndex, buffer);
		Marshal.FreeHGlobal(buffer);
		this.mainForm.RefreshView();
	}

	/// <summary>
	/// Shows the field label in red when the name is empty, when there is no table, or when
	/// FindFieldIndex returns UInt32.MaxValue for the name. Otherwise it uses the normal text
	/// colour.
	/// </summary>
	private void UpdateFieldLabel() {
		Boolean valid = false;
		if (this.settings.Field[0] == 0) {
			valid = false;
		} else if (this.deviceInfo.ChannelIndex == 255) {
			valid = false;
		} else {
			UInt32 index = Core.FieldResolver.FindFieldIndex(this.deviceInfo.ChannelIndex, Core.CharsToString(this.settings.Field));
			if (index == UInt32.MaxValue) {
				valid = false;
			} else {
				valid = true;
			}
		}
		if (valid) {
			this.fieldLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		} else {
			this.fieldLabel.ForeColor = System.Drawing.Color.Red;
		}
	}

	private void SettingsForm_Load(Object sender, EventArgs e) {
	}

	/// <summary>
	/// A null selection is treated as an empty string. Either of the two resource strings clears
	/// the field by zeroing its first character; any other text is copied in as the name.
	/// </summary>
	private void FieldComboBox_SelectedIndexChanged(Object sender, EventArgs e) {
		if (this.updating) return;
		String selected = String.Empty;
		if (this.fieldComboBox.SelectedItem != null) {
			selected = this.fieldComboBox.SelectedItem.ToString();
		}
		if (selected == ResourceStrings.LoadStringResource(1183627451) || selected == ResourceStrings.LoadStringResource(1183627446)) {
			this.settings.Field[0] = (Char) 0;
		} else {
			Core.StringToChars(selected, ref this.settings.Field);
		}
		this.SaveSettings();
	}

	/// <summary>
	/// Unticking writes the same sentinel that LoadSettings tests for. Ticking takes the value the
	/// numeric already shows.
	/// </summary>
	private void MinCheckBox_CheckedChanged(object sender, EventArgs e) {
		if (this.updating) return;
		if (this.minCheckBox.Checked) {
			this.settings.Min = (float) this.minNumeric.Value;
		} else {
			this.settings.Min = 99999999.9f;
		}
		this.minNumeric.Enabled = this.minCheckBox.Checked;
		this.SaveSettings();
	}

	private void MaxCheckBox_CheckedChanged(object sender, EventArgs e) {
		if (this.updating) return;
		if (this.maxCheckBox.Checked) {
			this.settings.Max = (float) this.maxNumeric.Value;
		} else {
			this.settings.Max = -99999999.9f;
		}
		this.maxNumeric.Enabled = this.maxCheckBox.Checked;
		this.SaveSettings();
	}

	/// <summary>
	/// The numeric can only change while it is enabled, which happens only when its check box is
	/// ticked, so this writes a real bound.
	/// </summary>
	private void MinNumeric_ValueChanged(object sender, EventArgs e) {
		if (this.updating) return;
		this.settings.Min = (float) this.minNumeric.Value;
		this.SaveSettings();
	}

	private void MaxNumeric_ValueChanged(object sender, EventArgs e) {
		if (this.updating) return;
		this.settings.Max = (float) this.maxNumeric.Value;
		this.SaveSettings();
	}

	private void RacingLineCheckBox_CheckedChanged(object sender, EventArgs e) {
		if (this.updating) return;
		this.SaveSettings();
	}

	/// <summary>
	/// The picker starts from the current swatch. On OK, the RGB is stored with alpha 0, which
	/// means on. The check box is ticked under `updating`, so its own handler does not save; the
	/// single SaveSettings call then keeps alpha 0.
	/// </summary>
	private void RacingLineColorBox_Click(object sender, EventArgs e) {
		Core.ColorPicker.Color = this.racingLineColorBox.BackColor;
		if (Core.ColorPicker.ShowDialog() == DialogResult.OK) {
			this.racingLineColorBox.BackColor = Core.ColorPicker.Color;
			this.racingLineColorBox.Refresh();
			this.settings.BackColor = (uint) (Core.ColorPicker.Color.ToArgb() & 0xffffff);
			this.updating = true;
			this.racingLineCheckBox.Checked = true;
			this.updating = false;
			this.SaveSettings();
		}
	}

	private void WrongSideCheckBox_CheckedChanged(object sender, EventArgs e) {
		if (this.updating) return;
		this.SaveSettings();
	}

	private void WrongSideColorBox_Click(object sender, EventArgs e) {
		Core.ColorPicker.Color = this.wrongSideColorBox.BackColor;
		if (Core.ColorPicker.ShowDialog() == DialogResult.OK) {
			this.wrongSideColorBox.BackColor = Core.ColorPicker.Color;
			this.wrongSideColorBox.Refresh();
			this.settings.TrimColor = (uint) (Core.ColorPicker.Color.ToArgb() & 0xffffff);
			this.updating = true;
			this.wrongSideCheckBox.Checked = true;
			this.updating = false;
			this.SaveSettings();
		}
	}

	/// <summary>
	/// Changing the width also switches the trim on, with its check box ticked silently before the
	/// save.
	/// </summary>
	private void LineWidthNumeric_ValueChanged(object sender, EventArgs e) {
		if (this.updating) return;
		this.settings.TrimSize = (byte) this.lineWidthNumeric.Value;
		this.updating = true;
		this.wrongSideCheckBox.Checked = true;
		this.updating = false;
		this.SaveSettings();
	}

	/// <summary>
	/// The bar colour has no on/off box. Only its low 24 bits are stored, and SaveSettings leaves
	/// its alpha byte as it is.
	/// </summary>
	private void TooWideColorBox_Click(object sender, EventArgs e) {
		Core.ColorPicker.Color = this.tooWideColorBox.BackColor;
		if (Core.ColorPicker.ShowDialog() == DialogResult.OK) {
			this.tooWideColorBox.BackColor = Core.ColorPicker.Color;
			this.tooWideColorBox.Refresh();
			this.settings.BarColor = (uint) (Core.ColorPicker.Color.ToArgb() & 0xffffff);
			this.SaveSettings();
		}
	}
	private void TooWideLimitNumeric_ValueChanged(object sender, EventArgs e) {
		if (this.updating) return;
		this.settings.BarWidth = (byte) this.tooWideLimitNumeric.Value;
		this.SaveSettings();
	}

	private void CircleCheckBox_CheckedChanged(object sender, EventArgs e) {
		if (this.updating) return;
		this.SaveSettings();
	}

	private void CircleColorBox_Click(object sender, EventArgs e) {
		Core.ColorPicker.Color = this.circleColorBox.BackColor;
		if (Core.ColorPicker.ShowDialog() == DialogResult.OK) {
			this.circleColorBox.BackColor = Core.ColorPicker.Color;
			this.circleColorBox.Refresh();
			this.settings.MarkerColor = (uint) (Core.ColorPicker.Color.ToArgb() & 0xffffff);
			this.updating = true;
			this.circleCheckBox.Checked = true;
			this.updating = false;
			this.SaveSettings();
		}
	}

	/// <summary>
	/// Changing the radius also switches the marker on, just as the line-width handler does for the
	/// trim.
	/// </summary>
	private void CircleRadiusNumeric_ValueChanged(object sender, EventArgs e) {
		if (this.updating) return;
		this.settings.MarkerValue = (byte) this.circleRadiusNumeric.Value;
		this.updating = true;
		this.circleCheckBox.Checked = true;
		this.updating = false;
		this.SaveSettings();
	}

	/// <summary>
	/// The marker is switched on whether overlay is ticked or unticked. The mask 0xfb clears the
	/// bit worth 4 among the low eight bits.
	/// </summary>
	private void OverlayCheckBox_CheckedChanged(object sender, EventArgs e) {
		if (this.updating) return;
		this.updating = true;
		this.circleCheckBox.Checked = true;
		this.updating = false;
		if (this.overlayCheckBox.Checked) {
			this.settings.Options |= 4;
		} else {
			this.settings.Options &= 0xfb;
		}
		this.SaveSettings();
	}

	private void AntialiasCheckBox_CheckedChanged(object sender, EventArgs e) {
		if (this.updating) return;
		if (this.antialiasCheckBox.Checked) {
			this.settings.Options |= 1;
		} else {
			this.settings.Options &= 0xfe;
		}
		this.SaveSettings();
	}

	private void SharpnessCheckBox_CheckedChanged(object sender, EventArgs e) {
		if (this.updating) return;
		if (this.sharpnessCheckBox.Checked) {
			this.settings.Options |= 64;
		} else {
			this.settings.Options &= 0xbf;
		}
		this.SaveSettings();
	}

	/// <summary>
	/// Leaving the box saves the typed label without changing the beacon check box.
	/// </summary>
	private void BeaconColorTextBox_Leave(object sender, EventArgs e) {
		this.SaveSettings();
	}

	/// <summary>
	/// Unlike Leave, this also switches the beacon on before saving.
	/// </summary>
	private void BeaconColorTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
		// Enter or F5 applies the typed label text and suppresses the key
		if (e.KeyCode == System.Windows.Forms.Keys.Enter || e.KeyCode == System.Windows.Forms.Keys.Return || e.KeyCode == System.Windows.Forms.Keys.F5) {
			this.updating = true;
			this.beaconCheckBox.Checked = true;
			this.updating = false;
			this.SaveSettings();
			e.SuppressKeyPress = true;
		}
	}

	private void BeaconColorBox_Click(object sender, EventArgs e) {
		Core.ColorPicker.Color = this.beaconColorBox.BackColor;
		if (Core.ColorPicker.ShowDialog() == DialogResult.OK) {
			this.beaconColorBox.BackColor = Core.ColorPicker.Color;
			this.beaconColorBox.Refresh();
			this.settings.LabelColor = (uint) (Core.ColorPicker.Color.ToArgb() & 0xffffff);
			this.updating = true;
			this.beaconCheckBox.Checked = true;
			this.updating = false;
			this.SaveSettings();
		}
	}

	private void BeaconCheckBox_CheckedChanged(object sender, EventArgs e) {
		if (this.updating) return;
		this.SaveSettings();
	}
	/// <summary>
	/// Changing the size also switches the beacon on before saving.
	/// </summary>
	private void BeaconStrengthNumeric_ValueChanged(object sender, EventArgs e) {
		if (this.updating) return;
		this.settings.LabelSize = (byte) this.beaconStrengthNumeric.Value;
		this.updating = true;
		this.beaconCheckBox.Checked = true;
		this.updating = false;
		this.SaveSettings();
	}

	/// <summary>
	/// 0x7f clears the bit worth 128 among the low eight bits.
	/// </summary>
	private void DominantBlendCheckBox_CheckedChanged(object sender, EventArgs e) {
		if (this.updating) return;
		if (this.dominantBlendCheckBox.Checked) {
			this.settings.Options |= 128;
		} else {
			this.settings.Options &= 0x7f;
		}
		this.SaveSettings();
	}

	/// <summary>
	/// 0xdf clears the bit worth 32 among the low eight bits.
	/// </summary>
	private void PrevisionCheckBox_CheckedChanged(object sender, EventArgs e) {
		if (this.updating) return;
		if (this.previsionCheckBox.Checked) {
			this.settings.Options |= 32;
		} else {
			this.settings.Options &= 0xdf;
		}
		this.SaveSettings();
	}
}
