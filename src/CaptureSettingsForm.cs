/*
 * Edits the capture and rendering settings held by MainForm: render quality, frame rate, output
 * width and height, audio sample rate and format, and whether WAV and XSF copies are written
 * beside the output. Nothing in this form calls LoadSettingsIntoControls itself, so the owner must
 * call it to copy its current values in; otherwise the controls show the designer defaults (slider
 * 3, 640x480, 29.97 FPS, 22050 Hz, 32-bit float). On OK, button1_Click reads each control group
 * back into typed values, writes them to the registry through AppHelper, assigns them to mainForm
 * and resizes its canvas. Cancel changes nothing, and both buttons hide the form rather than
 * dispose it, so one instance can be shown again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class CaptureSettingsForm : Form
{
    /// <summary>
    /// Container that owns toolTip1, so Dispose releases the tooltip together with the form.
    /// </summary>
    private IContainer components = null;
    private Button button1;
    private Button button2;
    /// <summary>
    /// Quality slider whose Value, 0 to 5, indexes the quality levels in the same order in
    /// LoadSettingsIntoControls, hScrollBar_quality_ValueChanged and button1_Click. LargeChange is
    /// 1 so a user can scroll all the way to 5, because a scroll bar only reaches Maximum -
    /// LargeChange + 1.
    /// </summary>
    private HScrollBar hScrollBar_quality;
    private Label label_qualityLabel;
    private GroupBox groupBox_videoSystem;
    private GroupBox groupBox_frameRate;
    private RadioButton radioButton_frameRate_5;
    private RadioButton radioButton_frameRate_10;
    private RadioButton radioButton_frameRate_15;
    private RadioButton radioButton_frameRate_20;
    private RadioButton radioButton_frameRate_24;
    private RadioButton radioButton_frameRate_29_97;
    /// <summary>
    /// Video size options, named width_height_aspect. All sit in groupBox_videoSystem, so checking
    /// one clears the others. The Crop, Squash and PAF labels head the 4:3, 3:2 and 16:9 columns,
    /// which sit at X positions 6, 99 and 194.
    /// </summary>
    private RadioButton radioButton_160_120_4_3;
    private RadioButton radioButton_320_240_4_3;
    private RadioButton radioButton_240_180_4_3;
    private RadioButton radioButton_180_120_3_2;
    private RadioButton radioButton_512_384_4_3;
    private RadioButton radioButton_640_480_4_3;
    private RadioButton radioButton_768_576_4_3;
    private RadioButton radioButton_852_640_4_3;
    private RadioButton radioButton_1000_720_4_3;
    private RadioButton radioButton_480_320_3_2;
    private RadioButton radioButton_360_240_3_2;
    private RadioButton radioButton_160_90_16_9;
    private RadioButton radioButton_270_180_3_2;
    private RadioButton radioButton_320_180_16_9;
    private RadioButton radioButton_480_270_16_9;
    private RadioButton radioButton_640_360_16_9;
    private RadioButton radioButton_720_480_3_2;
    private RadioButton radioButton_720_404_16_9;
    private RadioButton radioButton_840_472_16_9;
    private RadioButton radioButton_600_400_3_2;
    private RadioButton radioButton_840_560_3_2;
    private RadioButton radioButton_960_640_3_2;
    private RadioButton radioButton_996_560_16_9;
    private RadioButton radioButton_1136_640_16_9;
    private Label label_videoSizePaf;
    private Label label_videoSizeSquash;
    private Label label_videoSizeCrop;
    private ToolTip toolTip1;
    private GroupBox groupBox_sampleRate;
    private RadioButton radioButton_sampleRate_48000;
    private RadioButton radioButton_sampleRate_44100;
    private RadioButton radioButton_sampleRate_22050;
    private RadioButton radioButton_sampleRate_11025;
    private RadioButton radioButton_sampleRate_8000;
    private GroupBox groupBox_sampleFormat;
    private RadioButton radioButton_sampleFormat_8;
    private RadioButton radioButton_sampleFormat_16;
    private RadioButton radioButton_sampleFormat_32;
    private RadioButton radioButton_sampleFormat_f32;
    /// <summary>
    /// Hidden at design time (Visible is false), but its Checked state is still loaded from
    /// mainForm and saved to the registry and mainForm.
    /// </summary>
    private CheckBox checkBox_saveWavSeparately;
    private CheckBox checkBox_saveXsfSeparately;
    private Label label_warningTvAspectMismatch;
    /// <summary>
    /// Owner whose properties are read by LoadSettingsIntoControls and written by button1_Click. It
    /// is dereferenced without a check, so it must be non-null before either runs.
    /// </summary>
    private MainForm mainForm;

    public CaptureSettingsForm(MainForm mainForm)
    {
        this.mainForm = mainForm;
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        // Releases the tooltip container only on an explicit Dispose; base.Dispose then disposes
        // the form and its child controls.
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
        this.components = new System.ComponentModel.Container();
        this.button1 = new System.Windows.Forms.Button();
        this.button2 = new System.Windows.Forms.Button();
        this.hScrollBar_quality = new System.Windows.Forms.HScrollBar();
        this.label_qualityLabel = new System.Windows.Forms.Label();
        this.groupBox_videoSystem = new System.Windows.Forms.GroupBox();
        this.radioButton_1136_640_16_9 = new System.Windows.Forms.RadioButton();
        this.radioButton_960_640_3_2 = new System.Windows.Forms.RadioButton();
        this.radioButton_1000_720_4_3 = new System.Windows.Forms.RadioButton();
        this.radioButton_996_560_16_9 = new System.Windows.Forms.RadioButton();
        this.radioButton_840_560_3_2 = new System.Windows.Forms.RadioButton();
        this.radioButton_852_640_4_3 = new System.Windows.Forms.RadioButton();
        this.label_videoSizePaf = new System.Windows.Forms.Label();
        this.label_videoSizeSquash = new System.Windows.Forms.Label();
        this.label_videoSizeCrop = new System.Windows.Forms.Label();
        this.radioButton_840_472_16_9 = new System.Windows.Forms.RadioButton();
        this.radioButton_720_404_16_9 = new System.Windows.Forms.RadioButton();
        this.radioButton_640_360_16_9 = new System.Windows.Forms.RadioButton();
        this.radioButton_480_270_16_9 = new System.Windows.Forms.RadioButton();
        this.radioButton_320_180_16_9 = new System.Windows.Forms.RadioButton();
        this.radioButton_160_90_16_9 = new System.Windows.Forms.RadioButton();
        this.radioButton_720_480_3_2 = new System.Windows.Forms.RadioButton();
        this.radioButton_600_400_3_2 = new System.Windows.Forms.RadioButton();
        this.radioButton_480_320_3_2 = new System.Windows.Forms.RadioButton();
        this.radioButton_360_240_3_2 = new System.Windows.Forms.RadioButton();
        this.radioButton_270_180_3_2 = new System.Windows.Forms.RadioButton();
        this.radioButton_180_120_3_2 = new System.Windows.Forms.RadioButton();
        this.radioButton_768_576_4_3 = new System.Windows.Forms.RadioButton();
        this.radioButton_640_480_4_3 = new System.Windows.Forms.RadioButton();
        this.radioButton_512_384_4_3 = new System.Windows.Forms.RadioButton();
        this.radioButton_320_240_4_3 = new System.Windows.Forms.RadioButton();
        this.radioButton_240_180_4_3 = new System.Windows.Forms.RadioButton();
        this.radioButton_160_120_4_3 = new System.Windows.Forms.RadioButton();
        this.groupBox_frameRate = new System.Windows.Forms.GroupBox();
        this.radioButton_frameRate_29_97 = new System.Windows.Forms.RadioButton();
        this.radioButton_frameRate_24 = new System.Windows.Forms.RadioButton();
        this.radioButton_frameRate_20 = new System.Windows.Forms.RadioButton();
        this.radioButton_frameRate_15 = new System.Windows.Forms.RadioButton();
        this.radioButton_frameRate_10 = new System.Windows.Forms.RadioButton();
        this.radioButton_frameRate_5 = new System.Windows.Forms.RadioButton();
        this.checkBox_saveWavSeparately = new System.Windows.Forms.CheckBox();
        this.checkBox_saveXsfSeparately = new System.Windows.Forms.CheckBox();
        this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
        this.groupBox_sampleRate = new System.Windows.Forms.GroupBox();
        this.radioButton_sampleRate_48000 = new System.Windows.Forms.RadioButton();
        this.radioButton_sampleRate_44100 = new System.Windows.Forms.RadioButton();
        this.radioButton_sampleRate_22050 = new System.Windows.Forms.RadioButton();
        this.radioButton_sampleRate_11025 = new System.Windows.Forms.RadioButton();
        this.radioButton_sampleRate_8000 = new System.Windows.Forms.RadioButton();
        this.groupBox_sampleFormat = new System.Windows.Forms.GroupBox();
        this.radioButton_sampleFormat_f32 = new System.Windows.Forms.RadioButton();
        this.radioButton_sampleFormat_32 = new System.Windows.Forms.RadioButton();
        this.radioButton_sampleFormat_16 = new System.Windows.Forms.RadioButton();
        this.radioButton_sampleFormat_8 = new System.Windows.Forms.RadioButton();
        this.label_warningTvAspectMismatch = new System.Windows.Forms.Label();
        this.groupBox_videoSystem.SuspendLayout();
        this.groupBox_frameRate.SuspendLayout();
        this.groupBox_sampleRate.SuspendLayout();
        this.groupBox_sampleFormat.SuspendLayout();
        this.SuspendLayout();
        // 
        // button1
        // 
        this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.button1.Location = new System.Drawing.Point(480, 12);
        this.button1.Name = "button1";
        this.button1.Size = new System.Drawing.Size(75, 24);
        this.button1.TabIndex = 0;
        this.button1.Text = "OK";
        this.button1.UseVisualStyleBackColor = true;
        this.button1.Click += new System.EventHandler(this.button1_Click);
        // 
        // button2
        // 
        this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.button2.Location = new System.Drawing.Point(561, 12);
        this.button2.Name = "button2";
        this.button2.Size = new System.Drawing.Size(75, 24);
        this.button2.TabIndex = 1;
        this.button2.Text = "Cancel";
        this.button2.UseVisualStyleBackColor = true;
        this.button2.Click += new System.EventHandler(this.button2_Click);
        // 
        // hScrollBar_quality
        // 
        this.hScrollBar_quality.LargeChange = 1;
        this.hScrollBar_quality.Location = new System.Drawing.Point(72, 264);
        this.hScrollBar_quality.Maximum = 5;
        this.hScrollBar_quality.Name = "hScrollBar_quality";
        this.hScrollBar_quality.Size = new System.Drawing.Size(163, 16);
        this.hScrollBar_quality.TabIndex = 2;
        this.toolTip1.SetToolTip(this.hScrollBar_quality, "Rendering quality");
        this.hScrollBar_quality.Value = 3;
        this.hScrollBar_quality.ValueChanged += new System.EventHandler(this.hScrollBar_quality_ValueChanged);
        // 
        // label_qualityLabel
        // 
        this.label_qualityLabel.AutoSize = true;
        this.label_qualityLabel.Location = new System.Drawing.Point(69, 245);
        this.label_qualityLabel.Name = "label_qualityLabel";
        this.label_qualityLabel.Size = new System.Drawing.Size(155, 13);
        this.label_qualityLabel.TabIndex = 3;
        this.label_qualityLabel.Text = "Best Quality, Maximum Quality";
        // 
        // groupBox_videoSystem
        // 
        this.groupBox_videoSystem.Controls.Add(this.radioButton_1136_640_16_9);
        this.groupBox_videoSystem.Controls.Add(this.radioButton_960_640_3_2);
        this.groupBox_videoSystem.Controls.Add(this.radioButton_1000_720_4_3);
        this.groupBox_videoSystem.Controls.Add(this.radioButton_996_560_16_9);
        this.groupBox_videoSystem.Controls.Add(this.radioButton_840_560_3_2);
        this.groupBox_videoSystem.Controls.Add(this.radioButton_852_640_4_3);
        this.groupBox_videoSystem.Controls.Add(this.label_videoSizePaf);
        this.groupBox_videoSystem.Controls.Add(this.label_videoSizeSquash);
        this.groupBox_videoSystem.Controls.Add(this.label_videoSizeCrop);
        this.groupBox_videoSystem.Controls.Add(this.radioButton_840_472_16_9);
        this.groupBox_videoSystem.Controls.Add(this.radioButton_720_404_16_9);
        this.groupBox_videoSystem.Controls.Add(this.radioButton_640_360_16_9);
        this.groupBox_videoSystem.Controls.Add(this.radioButton_480_270_16_9);
        this.groupBox_videoSystem.Controls.Add(this.radioButton_320_180_16_9);
        this.groupBox_videoSystem.Controls.Add(this.radioButton_160_90_16_9);
        this.groupBox_videoSystem.Controls.Add(this.radioButton_720_480_3_2);
        this.groupBox_videoSystem.Controls.Add(this.radioButton_600_400_3_2);
        this.groupBox_videoSystem.Controls.Add(this.radioButton_480_320_3_2);
        this.groupBox_videoSystem.Controls.Add(this.radioButton_360_240_3_2);
        this.groupBox_videoSystem.Controls.Add(this.radioButton_270_180_3_2);
        this.groupBox_videoSystem.Controls.Add(this.radioButton_180_120_3_2);
        this.groupBox_videoSystem.Controls.Add(this.radioButton_768_576_4_3);
        this.groupBox_videoSystem.Controls.Add(this.radioButton_640_480_4_3);
        this.groupBox_videoSystem.Controls.Add(this.radioButton_512_384_4_3);
        this.groupBox_videoSystem.Controls.Add(this.radioButton_320_240_4_3);
        this.groupBox_videoSystem.Controls.Add(this.radioButton_240_180_4_3);
        this.groupBox_videoSystem.Controls.Add(this.radioButton_160_120_4_3);
        this.groupBox_videoSystem.Location = new System.Drawing.Point(12, 12);
        this.groupBox_videoSystem.Name = "groupBox_videoSystem";
        this.groupBox_videoSystem.Size = new System.Drawing.Size(288, 230);
        this.groupBox_videoSystem.TabIndex = 4;
        this.groupBox_videoSystem.TabStop = false;
        this.groupBox_videoSystem.Text = "Video System";
        // 
        // radioButton_1136_640_16_9
        // 
        this.radioButton_1136_640_16_9.AutoSize = true;
        this.radioButton_1136_640_16_9.Location = new System.Drawing.Point(194, 208);
        this.radioButton_1136_640_16_9.Name = "radioButton_1136_640_16_9";
        this.radioButton_1136_640_16_9.Size = new System.Drawing.Size(78, 17);
        this.radioButton_1136_640_16_9.TabIndex = 23;
        this.radioButton_1136_640_16_9.TabStop = true;
        this.radioButton_1136_640_16_9.Text = "1136x640";
        this.radioButton_1136_640_16_9.UseVisualStyleBackColor = true;
        // 
        // radioButton_960_640_3_2
        // 
        this.radioButton_960_640_3_2.AutoSize = true;
        this.radioButton_960_640_3_2.Location = new System.Drawing.Point(99, 208);
        this.radioButton_960_640_3_2.Name = "radioButton_960_640_3_2";
        this.radioButton_960_640_3_2.Size = new System.Drawing.Size(72, 17);
        this.radioButton_960_640_3_2.TabIndex = 15;
        this.radioButton_960_640_3_2.TabStop = true;
        this.radioButton_960_640_3_2.Text = "960x640";
        this.radioButton_960_640_3_2.UseVisualStyleBackColor = true;
        // 
        // radioButton_1000_720_4_3
        // 
        this.radioButton_1000_720_4_3.AutoSize = true;
        this.radioButton_1000_720_4_3.Location = new System.Drawing.Point(6, 208);
        this.radioButton_1000_720_4_3.Name = "radioButton_1000_720_4_3";
        this.radioButton_1000_720_4_3.Size = new System.Drawing.Size(78, 17);
        this.radioButton_1000_720_4_3.TabIndex = 7;
        this.radioButton_1000_720_4_3.TabStop = true;
        this.radioButton_1000_720_4_3.Text = "1000x720";
        this.radioButton_1000_720_4_3.UseVisualStyleBackColor = true;
        // 
        // radioButton_996_560_16_9
        // 
        this.radioButton_996_560_16_9.AutoSize = true;
        this.radioButton_996_560_16_9.Location = new System.Drawing.Point(194, 185);
        this.radioButton_996_560_16_9.Name = "radioButton_996_560_16_9";
        this.radioButton_996_560_16_9.Size = new System.Drawing.Size(72, 17);
        this.radioButton_996_560_16_9.TabIndex = 22;
        this.radioButton_996_560_16_9.TabStop = true;
        this.radioButton_996_560_16_9.Text = "996x560";
        this.radioButton_996_560_16_9.UseVisualStyleBackColor = true;
        // 
        // radioButton_840_560_3_2
        // 
        this.radioButton_840_560_3_2.AutoSize = true;
        this.radioButton_840_560_3_2.Location = new System.Drawing.Point(99, 185);
        this.radioButton_840_560_3_2.Name = "radioButton_840_560_3_2";
        this.radioButton_840_560_3_2.Size = new System.Drawing.Size(72, 17);
        this.radioButton_840_560_3_2.TabIndex = 14;
        this.radioButton_840_560_3_2.TabStop = true;
        this.radioButton_840_560_3_2.Text = "840x560";
        this.radioButton_840_560_3_2.UseVisualStyleBackColor = true;
        // 
        // radioButton_852_640_4_3
        // 
        this.radioButton_852_640_4_3.AutoSize = true;
        this.radioButton_852_640_4_3.Location = new System.Drawing.Point(6, 185);
        this.radioButton_852_640_4_3.Name = "radioButton_852_640_4_3";
        this.radioButton_852_640_4_3.Size = new System.Drawing.Size(72, 17);
        this.radioButton_852_640_4_3.TabIndex = 6;
        this.radioButton_852_640_4_3.TabStop = true;
        this.radioButton_852_640_4_3.Text = "852x640";
        this.radioButton_852_640_4_3.UseVisualStyleBackColor = true;
        // 
        // label_videoSizePaf
        // 
        this.label_videoSizePaf.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label_videoSizePaf.Location = new System.Drawing.Point(191, 26);
        this.label_videoSizePaf.Name = "label_videoSizePaf";
        this.label_videoSizePaf.Size = new System.Drawing.Size(75, 16);
        this.label_videoSizePaf.TabIndex = 20;
        this.label_videoSizePaf.Text = "PAF ";
        this.label_videoSizePaf.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // label_videoSizeSquash
        // 
        this.label_videoSizeSquash.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label_videoSizeSquash.Location = new System.Drawing.Point(96, 26);
        this.label_videoSizeSquash.Name = "label_videoSizeSquash";
        this.label_videoSizeSquash.Size = new System.Drawing.Size(75, 16);
        this.label_videoSizeSquash.TabIndex = 19;
        this.label_videoSizeSquash.Text = "Squash";
        this.label_videoSizeSquash.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // label_videoSizeCrop
        // 
        this.label_videoSizeCrop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label_videoSizeCrop.Location = new System.Drawing.Point(3, 26);
        this.label_videoSizeCrop.Name = "label_16_10";
        this.label_videoSizeCrop.Size = new System.Drawing.Size(75, 16);
        this.label_videoSizeCrop.TabIndex = 18;
        this.label_videoSizeCrop.Text = "Crop";
        this.label_videoSizeCrop.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // radioButton_840_472_16_9
        // 
        this.radioButton_840_472_16_9.AutoSize = true;
        this.radioButton_840_472_16_9.Location = new System.Drawing.Point(194, 162);
        this.radioButton_840_472_16_9.Name = "radioButton_840_472_16_9";
        this.radioButton_840_472_16_9.Size = new System.Drawing.Size(72, 17);
        this.radioButton_840_472_16_9.TabIndex = 21;
        this.radioButton_840_472_16_9.TabStop = true;
        this.radioButton_840_472_16_9.Text = "840x472";
        this.radioButton_840_472_16_9.UseVisualStyleBackColor = true;
        // 
        // radioButton_720_404_16_9
        // 
        this.radioButton_720_404_16_9.AutoSize = true;
        this.radioButton_720_404_16_9.Location = new System.Drawing.Point(194, 139);
        this.radioButton_720_404_16_9.Name = "radioButton_720_404_16_9";
        this.radioButton_720_404_16_9.Size = new System.Drawing.Size(72, 17);
        this.radioButton_720_404_16_9.TabIndex = 20;
        this.radioButton_720_404_16_9.TabStop = true;
        this.radioButton_720_404_16_9.Text = "720x404";
        this.radioButton_720_404_16_9.UseVisualStyleBackColor = true;
        // 
        // radioButton_640_360_16_9
        // 
        this.radioButton_640_360_16_9.AutoSize = true;
        this.radioButton_640_360_16_9.Location = new System.Drawing.Point(194, 116);
        this.radioButton_640_360_16_9.Name = "radioButton_640_360_16_9";
        this.radioButton_640_360_16_9.Size = new System.Drawing.Size(72, 17);
        this.radioButton_640_360_16_9.TabIndex = 19;
        this.radioButton_640_360_16_9.TabStop = true;
        this.radioButton_640_360_16_9.Text = "640x360";
        this.radioButton_640_360_16_9.UseVisualStyleBackColor = true;
        // 
        // radioButton_480_270_16_9
        // 
        this.radioButton_480_270_16_9.AutoSize = true;
        this.radioButton_480_270_16_9.Location = new System.Drawing.Point(194, 93);
        this.radioButton_480_270_16_9.Name = "radioButton_480_270_16_9";
        this.radioButton_480_270_16_9.Size = new System.Drawing.Size(72, 17);
        this.radioButton_480_270_16_9.TabIndex = 18;
        this.radioButton_480_270_16_9.TabStop = true;
        this.radioButton_480_270_16_9.Text = "480x270";
        this.radioButton_480_270_16_9.UseVisualStyleBackColor = true;
        // 
        // radioButton_320_180_16_9
        // 
        this.radioButton_320_180_16_9.AutoSize = true;
        this.radioButton_320_180_16_9.Location = new System.Drawing.Point(194, 70);
        this.radioButton_320_180_16_9.Name = "radioButton_320_180_16_9";
        this.radioButton_320_180_16_9.Size = new System.Drawing.Size(72, 17);
        this.radioButton_320_180_16_9.TabIndex = 17;
        this.radioButton_320_180_16_9.TabStop = true;
        this.radioButton_320_180_16_9.Text = "320x180";
        this.radioButton_320_180_16_9.UseVisualStyleBackColor = true;
        // 
        // radioButton_160_90_16_9
        // 
        this.radioButton_160_90_16_9.AutoSize = true;
        this.radioButton_160_90_16_9.Location = new System.Drawing.Point(194, 47);
        this.radioButton_160_90_16_9.Name = "radioButton_160_90_16_9";
        this.radioButton_160_90_16_9.Size = new System.Drawing.Size(66, 17);
        this.radioButton_160_90_16_9.TabIndex = 16;
        this.radioButton_160_90_16_9.TabStop = true;
        this.radioButton_160_90_16_9.Text = "160x90";
        this.radioButton_160_90_16_9.UseVisualStyleBackColor = true;
        // 
        // radioButton_720_480_3_2
        // 
        this.radioButton_720_480_3_2.AutoSize = true;
        this.radioButton_720_480_3_2.Location = new System.Drawing.Point(99, 162);
        this.radioButton_720_480_3_2.Name = "radioButton_720_480_3_2";
        this.radioButton_720_480_3_2.Size = new System.Drawing.Size(72, 17);
        this.radioButton_720_480_3_2.TabIndex = 13;
        this.radioButton_720_480_3_2.TabStop = true;
        this.radioButton_720_480_3_2.Text = "720x480";
        this.radioButton_720_480_3_2.UseVisualStyleBackColor = true;
        // 
        // radioButton_600_400_3_2
        // 
        this.radioButton_600_400_3_2.AutoSize = true;
        this.radioButton_600_400_3_2.Location = new System.Drawing.Point(99, 139);
        this.radioButton_600_400_3_2.Name = "radioButton_600_400_3_2";
        this.radioButton_600_400_3_2.Size = new System.Drawing.Size(72, 17);
        this.radioButton_600_400_3_2.TabIndex = 12;
        this.radioButton_600_400_3_2.TabStop = true;
        this.radioButton_600_400_3_2.Text = "600x400";
        this.radioButton_600_400_3_2.UseVisualStyleBackColor = true;
        // 
        // radioButton_480_320_3_2
        // 
        this.radioButton_480_320_3_2.AutoSize = true;
        this.radioButton_480_320_3_2.Location = new System.Drawing.Point(99, 116);
        this.radioButton_480_320_3_2.Name = "radioButton_480_320_3_2";
        this.radioButton_480_320_3_2.Size = new System.Drawing.Size(72, 17);
        this.radioButton_480_320_3_2.TabIndex = 11;
        this.radioButton_480_320_3_2.TabStop = true;
        this.radioButton_480_320_3_2.Text = "480x320";
        this.radioButton_480_320_3_2.UseVisualStyleBackColor = true;
        // 
        // radioButton_360_240_3_2
        // 
        this.radioButton_360_240_3_2.AutoSize = true;
        this.radioButton_360_240_3_2.Location = new System.Drawing.Point(99, 93);
        this.radioButton_360_240_3_2.Name = "radioButton_360_240_3_2";
        this.radioButton_360_240_3_2.Size = new System.Drawing.Size(72, 17);
        this.radioButton_360_240_3_2.TabIndex = 10;
        this.radioButton_360_240_3_2.TabStop = true;
        this.radioButton_360_240_3_2.Text = "360x240";
        this.radioButton_360_240_3_2.UseVisualStyleBackColor = true;
        // 
        // radioButton_270_180_3_2
        // 
        this.radioButton_270_180_3_2.AutoSize = true;
        this.radioButton_270_180_3_2.Location = new System.Drawing.Point(99, 70);
        this.radioButton_270_180_3_2.Name = "radioButton_270_180_3_2";
        this.radioButton_270_180_3_2.Size = new System.Drawing.Size(72, 17);
        this.radioButton_270_180_3_2.TabIndex = 9;
        this.radioButton_270_180_3_2.TabStop = true;
        this.radioButton_270_180_3_2.Text = "270x180";
        this.radioButton_270_180_3_2.UseVisualStyleBackColor = true;
        // 
        // radioButton_180_120_3_2
        // 
        this.radioButton_180_120_3_2.AutoSize = true;
        this.radioButton_180_120_3_2.Location = new System.Drawing.Point(99, 47);
        this.radioButton_180_120_3_2.Name = "radioButton_180_120_3_2";
        this.radioButton_180_120_3_2.Size = new System.Drawing.Size(72, 17);
        this.radioButton_180_120_3_2.TabIndex = 8;
        this.radioButton_180_120_3_2.TabStop = true;
        this.radioButton_180_120_3_2.Text = "180x120";
        this.radioButton_180_120_3_2.UseVisualStyleBackColor = true;
        // 
        // radioButton_768_576_4_3
        // 
        this.radioButton_768_576_4_3.AutoSize = true;
        this.radioButton_768_576_4_3.Location = new System.Drawing.Point(6, 162);
        this.radioButton_768_576_4_3.Name = "radioButton_768_576_4_3";
        this.radioButton_768_576_4_3.Size = new System.Drawing.Size(72, 17);
        this.radioButton_768_576_4_3.TabIndex = 5;
        this.radioButton_768_576_4_3.TabStop = true;
        this.radioButton_768_576_4_3.Text = "768x576";
        this.radioButton_768_576_4_3.UseVisualStyleBackColor = true;
        // 
        // radioButton_640_480_4_3
        // 
        this.radioButton_640_480_4_3.AutoSize = true;
        this.radioButton_640_480_4_3.Checked = true;
        this.radioButton_640_480_4_3.Location = new System.Drawing.Point(6, 139);
        this.radioButton_640_480_4_3.Name = "radioButton_640_480_4_3";
        this.radioButton_640_480_4_3.Size = new System.Drawing.Size(72, 17);
        this.radioButton_640_480_4_3.TabIndex = 4;
        this.radioButton_640_480_4_3.TabStop = true;
        this.radioButton_640_480_4_3.Text = "640x480";
        this.radioButton_640_480_4_3.UseVisualStyleBackColor = true;
        // 
        // radioButton_512_384_4_3
        // 
        this.radioButton_512_384_4_3.AutoSize = true;
        this.radioButton_512_384_4_3.Location = new System.Drawing.Point(6, 116);
        this.radioButton_512_384_4_3.Name = "radioButton_512_384_4_3";
        this.radioButton_512_384_4_3.Size = new System.Drawing.Size(72, 17);
        this.radioButton_512_384_4_3.TabIndex = 3;
        this.radioButton_512_384_4_3.Text = "512x384";
        this.radioButton_512_384_4_3.UseVisualStyleBackColor = true;
        // 
        // radioButton_320_240_4_3
        // 
        this.radioButton_320_240_4_3.AutoSize = true;
        this.radioButton_320_240_4_3.Location = new System.Drawing.Point(6, 93);
        this.radioButton_320_240_4_3.Name = "radioButton_320_240_4_3";
        this.radioButton_320_240_4_3.Size = new System.Drawing.Size(72, 17);
        this.radioButton_320_240_4_3.TabIndex = 2;
        this.radioButton_320_240_4_3.Text = "320x240";
        this.radioButton_320_240_4_3.UseVisualStyleBackColor = true;
        // 
        // radioButton_240_180_4_3
        // 
        this.radioButton_240_180_4_3.AutoSize = true;
        this.radioButton_240_180_4_3.Location = new System.Drawing.Point(6, 70);
        this.radioButton_240_180_4_3.Name = "radioButton_240_180_4_3";
        this.radioButton_240_180_4_3.Size = new System.Drawing.Size(72, 17);
        this.radioButton_240_180_4_3.TabIndex = 1;
        this.radioButton_240_180_4_3.Text = "240x180";
        this.radioButton_240_180_4_3.UseVisualStyleBackColor = true;
        // 
        // radioButton_160_120_4_3
        // 
        this.radioButton_160_120_4_3.AutoSize = true;
        this.radioButton_160_120_4_3.Location = new System.Drawing.Point(6, 47);
        this.radioButton_160_120_4_3.Name = "radioButton_160_120_4_3";
        this.radioButton_160_120_4_3.Size = new System.Drawing.Size(72, 17);
        this.radioButton_160_120_4_3.TabIndex = 0;
        this.radioButton_160_120_4_3.Text = "160x120";
        this.radioButton_160_120_4_3.UseVisualStyleBackColor = true;
        // 
        // groupBox_frameRate
        // 
        this.groupBox_frameRate.Controls.Add(this.radioButton_frameRate_29_97);
        this.groupBox_frameRate.Controls.Add(this.radioButton_frameRate_24);
        this.groupBox_frameRate.Controls.Add(this.radioButton_frameRate_20);
        this.groupBox_frameRate.Controls.Add(this.radioButton_frameRate_15);
        this.groupBox_frameRate.Controls.Add(this.radioButton_frameRate_10);
        this.groupBox_frameRate.Controls.Add(this.radioButton_frameRate_5);
        this.groupBox_frameRate.Location = new System.Drawing.Point(306, 35);
        this.groupBox_frameRate.Name = "groupBox_frameRate";
        this.groupBox_frameRate.Size = new System.Drawing.Size(116, 170);
        this.groupBox_frameRate.TabIndex = 5;
        this.groupBox_frameRate.TabStop = false;
        this.groupBox_frameRate.Text = "Frame Rate (FPS)";
        // 
        // radioButton_frameRate_29_97
        // 
        this.radioButton_frameRate_29_97.AutoSize = true;
        this.radioButton_frameRate_29_97.Checked = true;
        this.radioButton_frameRate_29_97.Location = new System.Drawing.Point(22, 139);
        this.radioButton_frameRate_29_97.Name = "radioButton_frameRate_29_97";
        this.radioButton_frameRate_29_97.Size = new System.Drawing.Size(60, 17);
        this.radioButton_frameRate_29_97.TabIndex = 5;
        this.radioButton_frameRate_29_97.TabStop = true;
        this.radioButton_frameRate_29_97.Text = "29.97 FPS";
        this.radioButton_frameRate_29_97.UseVisualStyleBackColor = true;
        // 
        // radioButton_frameRate_24
        // 
        this.radioButton_frameRate_24.AutoSize = true;
        this.radioButton_frameRate_24.Location = new System.Drawing.Point(22, 116);
        this.radioButton_frameRate_24.Name = "radioButton_frameRate_24";
        this.radioButton_frameRate_24.Size = new System.Drawing.Size(60, 17);
        this.radioButton_frameRate_24.TabIndex = 4;
        this.radioButton_frameRate_24.Text = "24 FPS";
        this.radioButton_frameRate_24.UseVisualStyleBackColor = true;
        // 
        // radioButton_frameRate_20
        // 
        this.radioButton_frameRate_20.AutoSize = true;
        this.radioButton_frameRate_20.Location = new System.Drawing.Point(22, 93);
        this.radioButton_frameRate_20.Name = "radioButton_frameRate_20";
        this.radioButton_frameRate_20.Size = new System.Drawing.Size(60, 17);
        this.radioButton_frameRate_20.TabIndex = 3;
        this.radioButton_frameRate_20.Text = "20 FPS";
        this.radioButton_frameRate_20.UseVisualStyleBackColor = true;
        // 
        // radioButton_frameRate_15
        // 
        this.radioButton_frameRate_15.AutoSize = true;
        this.radioButton_frameRate_15.Location = new System.Drawing.Point(22, 70);
        this.radioButton_frameRate_15.Name = "radioButton_frameRate_15";
        this.radioButton_frameRate_15.Size = new System.Drawing.Size(60, 17);
        this.radioButton_frameRate_15.TabIndex = 2;
        this.radioButton_frameRate_15.Text = "15 FPS";
        this.radioButton_frameRate_15.UseVisualStyleBackColor = true;
        // 
        // radioButton_frameRate_10
        // 
        this.radioButton_frameRate_10.AutoSize = true;
        this.radioButton_frameRate_10.Location = new System.Drawing.Point(22, 47);
        this.radioButton_frameRate_10.Name = "radioButton_frameRate_10";
        this.radioButton_frameRate_10.Size = new System.Drawing.Size(60, 17);
        this.radioButton_frameRate_10.TabIndex = 1;
        this.radioButton_frameRate_10.Text = "10 FPS";
        this.radioButton_frameRate_10.UseVisualStyleBackColor = true;
        // 
        // radioButton_frameRate_5
        // 
        this.radioButton_frameRate_5.AutoSize = true;
        this.radioButton_frameRate_5.Location = new System.Drawing.Point(22, 24);
        this.radioButton_frameRate_5.Name = "radioButton_frameRate_5";
        this.radioButton_frameRate_5.Size = new System.Drawing.Size(54, 17);
        this.radioButton_frameRate_5.TabIndex = 0;
        this.radioButton_frameRate_5.Text = "5 FPS";
        this.radioButton_frameRate_5.UseVisualStyleBackColor = true;
        // 
        // checkBox_saveWavSeparately
        // 
        this.checkBox_saveWavSeparately.Location = new System.Drawing.Point(440, 251);
        this.checkBox_saveWavSeparately.Name = "checkBox_saveWavSeparately";
        this.checkBox_saveWavSeparately.Size = new System.Drawing.Size(156, 32);
        this.checkBox_saveWavSeparately.TabIndex = 8;
        this.checkBox_saveWavSeparately.Text = "Save WAV separately as well as embedded.";
        this.toolTip1.SetToolTip(this.checkBox_saveWavSeparately, "If checked, an uncompressed WAVE will be saved alongside the .AVI, as well as bei" +
                "ng embedded inside it.");
        this.checkBox_saveWavSeparately.UseVisualStyleBackColor = true;
        this.checkBox_saveWavSeparately.Visible = false;
        // 
        // checkBox_saveXsfSeparately
        // 
        this.checkBox_saveXsfSeparately.Location = new System.Drawing.Point(266, 251);
        this.checkBox_saveXsfSeparately.Name = "checkBox_saveXsfSeparately";
        this.checkBox_saveXsfSeparately.Size = new System.Drawing.Size(156, 32);
        this.checkBox_saveXsfSeparately.TabIndex = 9;
        this.checkBox_saveXsfSeparately.Text = "Save XSF file as well as embedded.";
        this.toolTip1.SetToolTip(this.checkBox_saveXsfSeparately, "If checked, the original XSF will be saved alongside the .AVI, as well as being e" +
                "mbedded inside it.");
        this.checkBox_saveXsfSeparately.UseVisualStyleBackColor = true;
        // 
        // groupBox_sampleRate
        // 
        this.groupBox_sampleRate.Controls.Add(this.radioButton_sampleRate_48000);
        this.groupBox_sampleRate.Controls.Add(this.radioButton_sampleRate_44100);
        this.groupBox_sampleRate.Controls.Add(this.radioButton_sampleRate_22050);
        this.groupBox_sampleRate.Controls.Add(this.radioButton_sampleRate_11025);
        this.groupBox_sampleRate.Controls.Add(this.radioButton_sampleRate_8000);
        this.groupBox_sampleRate.Location = new System.Drawing.Point(440, 64);
        this.groupBox_sampleRate.Name = "groupBox_sampleRate";
        this.groupBox_sampleRate.Size = new System.Drawing.Size(84, 141);
        this.groupBox_sampleRate.TabIndex = 6;
        this.groupBox_sampleRate.TabStop = false;
        this.groupBox_sampleRate.Text = "Sample Rate";
        // 
        // radioButton_sampleRate_48000
        // 
        this.radioButton_sampleRate_48000.AutoSize = true;
        this.radioButton_sampleRate_48000.Location = new System.Drawing.Point(6, 115);
        this.radioButton_sampleRate_48000.Name = "radioButton_sampleRate_48000";
        this.radioButton_sampleRate_48000.Size = new System.Drawing.Size(59, 17);
        this.radioButton_sampleRate_48000.TabIndex = 4;
        this.radioButton_sampleRate_48000.Text = "48000";
        this.radioButton_sampleRate_48000.UseVisualStyleBackColor = true;
        // 
        // radioButton_sampleRate_44100
        // 
        this.radioButton_sampleRate_44100.AutoSize = true;
        this.radioButton_sampleRate_44100.Location = new System.Drawing.Point(6, 92);
        this.radioButton_sampleRate_44100.Name = "radioButton_sampleRate_44100";
        this.radioButton_sampleRate_44100.Size = new System.Drawing.Size(59, 17);
        this.radioButton_sampleRate_44100.TabIndex = 3;
        this.radioButton_sampleRate_44100.Text = "44100";
        this.radioButton_sampleRate_44100.UseVisualStyleBackColor = true;
        // 
        // radioButton_sampleRate_22050
        // 
        this.radioButton_sampleRate_22050.AutoSize = true;
        this.radioButton_sampleRate_22050.Checked = true;
        this.radioButton_sampleRate_22050.Location = new System.Drawing.Point(6, 69);
        this.radioButton_sampleRate_22050.Name = "radioButton_sampleRate_22050";
        this.radioButton_sampleRate_22050.Size = new System.Drawing.Size(59, 17);
        this.radioButton_sampleRate_22050.TabIndex = 2;
        this.radioButton_sampleRate_22050.TabStop = true;
        this.radioButton_sampleRate_22050.Text = "22050";
        this.radioButton_sampleRate_22050.UseVisualStyleBackColor = true;
        // 
        // radioButton_sampleRate_11025
        // 
        this.radioButton_sampleRate_11025.AutoSize = true;
        this.radioButton_sampleRate_11025.Location = new System.Drawing.Point(6, 46);
        this.radioButton_sampleRate_11025.Name = "radioButton_sampleRate_11025";
        this.radioButton_sampleRate_11025.Size = new System.Drawing.Size(59, 17);
        this.radioButton_sampleRate_11025.TabIndex = 1;
        this.radioButton_sampleRate_11025.Text = "11025";
        this.radioButton_sampleRate_11025.UseVisualStyleBackColor = true;
        // 
        // radioButton_sampleRate_8000
        // 
        this.radioButton_sampleRate_8000.AutoSize = true;
        this.radioButton_sampleRate_8000.Location = new System.Drawing.Point(6, 23);
        this.radioButton_sampleRate_8000.Name = "radioButton_sampleRate_8000";
        this.radioButton_sampleRate_8000.Size = new System.Drawing.Size(53, 17);
        this.radioButton_sampleRate_8000.TabIndex = 0;
        this.radioButton_sampleRate_8000.Text = "8000";
        this.radioButton_sampleRate_8000.UseVisualStyleBackColor = true;
        // 
        // groupBox_sampleFormat
        // 
        this.groupBox_sampleFormat.Controls.Add(this.radioButton_sampleFormat_f32);
        this.groupBox_sampleFormat.Controls.Add(this.radioButton_sampleFormat_32);
        this.groupBox_sampleFormat.Controls.Add(this.radioButton_sampleFormat_16);
        this.groupBox_sampleFormat.Controls.Add(this.radioButton_sampleFormat_8);
        this.groupBox_sampleFormat.Location = new System.Drawing.Point(530, 64);
        this.groupBox_sampleFormat.Name = "groupBox_sampleFormat";
        this.groupBox_sampleFormat.Size = new System.Drawing.Size(106, 141);
        this.groupBox_sampleFormat.TabIndex = 7;
        this.groupBox_sampleFormat.TabStop = false;
        this.groupBox_sampleFormat.Text = "Sample Format";
        // 
        // radioButton_sampleFormat_f32
        // 
        this.radioButton_sampleFormat_f32.AutoSize = true;
        this.radioButton_sampleFormat_f32.Checked = true;
        this.radioButton_sampleFormat_f32.Location = new System.Drawing.Point(6, 104);
        this.radioButton_sampleFormat_f32.Name = "radioButton_sampleFormat_f32";
        this.radioButton_sampleFormat_f32.Size = new System.Drawing.Size(86, 17);
        this.radioButton_sampleFormat_f32.TabIndex = 3;
        this.radioButton_sampleFormat_f32.TabStop = true;
        this.radioButton_sampleFormat_f32.Text = "32-bit Float";
        this.radioButton_sampleFormat_f32.UseVisualStyleBackColor = true;
        // 
        // radioButton_sampleFormat_32
        // 
        this.radioButton_sampleFormat_32.AutoSize = true;
        this.radioButton_sampleFormat_32.Location = new System.Drawing.Point(6, 81);
        this.radioButton_sampleFormat_32.Name = "radioButton_sampleFormat_32";
        this.radioButton_sampleFormat_32.Size = new System.Drawing.Size(82, 17);
        this.radioButton_sampleFormat_32.TabIndex = 2;
        this.radioButton_sampleFormat_32.Text = "32-bit Int";
        this.radioButton_sampleFormat_32.UseVisualStyleBackColor = true;
        // 
        // radioButton_sampleFormat_16
        // 
        this.radioButton_sampleFormat_16.AutoSize = true;
        this.radioButton_sampleFormat_16.Location = new System.Drawing.Point(6, 58);
        this.radioButton_sampleFormat_16.Name = "radioButton_sampleFormat_16";
        this.radioButton_sampleFormat_16.Size = new System.Drawing.Size(80, 17);
        this.radioButton_sampleFormat_16.TabIndex = 1;
        this.radioButton_sampleFormat_16.Text = "16";
        this.radioButton_sampleFormat_16.UseVisualStyleBackColor = true;
        // 
        // radioButton_sampleFormat_8
        // 
        this.radioButton_sampleFormat_8.AutoSize = true;
        this.radioButton_sampleFormat_8.Location = new System.Drawing.Point(6, 35);
        this.radioButton_sampleFormat_8.Name = ResourceStrings.LoadStringResource(1183604062);
        this.radioButton_sampleFormat_8.Size = new System.Drawing.Size(76, 17);
        this.radioButton_sampleFormat_8.TabIndex = 0;
        this.radioButton_sampleFormat_8.Text = ResourceStrings.LoadStringResource(1183616120);
        this.radioButton_sampleFormat_8.UseVisualStyleBackColor = true;
        // 
        // label_warningTvAspectMismatch
        // 
        this.label_warningTvAspectMismatch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label_warningTvAspectMismatch.Location = new System.Drawing.Point(306, 214);
        this.label_warningTvAspectMismatch.Name = "label_warningTvAspectMismatch";
        this.label_warningTvAspectMismatch.Size = new System.Drawing.Size(281, 28);
        this.label_warningTvAspectMismatch.TabIndex = 10;
        this.label_warningTvAspectMismatch.Text = "DVD renderer only. Warning! If output aspect ratio does not match the video system" +
            " above, the aspect flag in the watermark/program stream will be wrong.";
        // 
        // CaptureSettingsForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(649, 291);
        this.Controls.Add(this.label_warningTvAspectMismatch);
        this.Controls.Add(this.checkBox_saveXsfSeparately);
        this.Controls.Add(this.checkBox_saveWavSeparately);
        this.Controls.Add(this.groupBox_sampleFormat);
        this.Controls.Add(this.groupBox_sampleRate);
        this.Controls.Add(this.groupBox_frameRate);
        this.Controls.Add(this.groupBox_videoSystem);
        this.Controls.Add(this.label_qualityLabel);
        this.Controls.Add(this.hScrollBar_quality);
        this.Controls.Add(this.button2);
        this.Controls.Add(this.button1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.HelpButton = true;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = ResourceStrings.LoadStringResource(1183603912);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Overall Settings";
        this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.CaptureSettingsForm_HelpButtonClicked);
        this.Load += new System.EventHandler(this.CaptureSettingsForm_Load);
        this.groupBox_videoSystem.ResumeLayout(false);
        this.groupBox_videoSystem.PerformLayout();
        this.groupBox_frameRate.ResumeLayout(false);
        this.groupBox_frameRate.PerformLayout();
        this.groupBox_sampleRate.ResumeLayout(false);
        this.groupBox_sampleRate.PerformLayout();
        this.groupBox_sampleFormat.ResumeLayout(false);
        this.groupBox_sampleFormat.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion

/// <summary>
/// Copies mainForm's stored settings into the controls. Each group falls back to a default when the
/// stored value matches no option, so every group ends up with one checked choice.
/// </summary>
public void LoadSettingsIntoControls()
{
	// Setting the overall option elements to what has been stored in the main class
	
	
	
	// overall quality	
	switch ((Core.ImageBuffer)mainForm.PreviewQuality)
	{
		// The slider positions do not follow the enum names in ascending order: AWFUL, WORST,
		// BEST, GOOD, MAX and ULTRA map to 0 through 5. The same order must be kept in
		// button1_Click and in the label switch, or a saved quality would reload as a different
		// one.
		case Core.ImageBuffer.RENDER_QUALITY_AWFUL:
			hScrollBar_quality.Value = 0;
			break;
			
		case Core.ImageBuffer.RENDER_QUALITY_WORST:
			hScrollBar_quality.Value = 1;
			break;
			
		case Core.ImageBuffer.RENDER_QUALITY_BEST:
			hScrollBar_quality.Value = 2;
			break;
			
		case Core.ImageBuffer.RENDER_QUALITY_GOOD:
			hScrollBar_quality.Value = 3;
			break;
			
		case Core.ImageBuffer.RENDER_QUALITY_MAX:
			hScrollBar_quality.Value = 4;
			break;
			
		case Core.ImageBuffer.RENDER_QUALITY_ULTRA:
			hScrollBar_quality.Value = 5;
			break;
			
		// An unrecognised stored quality shows as position 2, the same fallback button1_Click uses
		// for a slider value outside 0 to 5.
		default:
			hScrollBar_quality.Value = 2;
			break;
			
	}
	
	
	// frame rate
	if (mainForm.FrameRate <= 5.1F)
	{
		// Each threshold sits 0.1 above an option, so a stored rate picks the smallest option at
		// or above it. For example, 29.97 fails every test up to 24.1 and lands on the 29.97
		// button, 12 selects 15, and 0 or a negative rate selects 5.
		radioButton_frameRate_5.Checked = true;
	}
	else if (mainForm.FrameRate <= 10.1F)
	{
		radioButton_frameRate_10.Checked = true;
	}
	
	else if (mainForm.FrameRate <= 15.1F)
	{
		radioButton_frameRate_15.Checked = true;
		
	}
	
	else if (mainForm.FrameRate <= 20.1F)
	{
		radioButton_frameRate_20.Checked = true;
		
	}
	
	else if (mainForm.FrameRate <= 24.1F)
	{
		radioButton_frameRate_24.Checked = true;
		
	}
	
	else
	{
		// Anything above 24.1, including rates far higher than 29.97, selects the 29.97 button.
		radioButton_frameRate_29_97.Checked = true;
	}
	
	
	
	// Video system
	
	// 4:3
	if (mainForm.VideoWidth == 160 && mainForm.VideoHeight == 120)
	{
		// Width and height must both match exactly. No two options share a pair, so the order of
		// these tests does not change the result.
		radioButton_160_120_4_3.Checked = true;
	}
	
	else if (mainForm.VideoWidth == 240 && mainForm.VideoHeight == 180)
	{
		radioButton_240_180_4_3.Checked = true;
	}
	
	else if (mainForm.VideoWidth == 320 && mainForm.VideoHeight == 240)
	{
		radioButton_320_240_4_3.Checked = true;
	}
	
	else if (mainForm.VideoWidth == 512 && mainForm.VideoHeight == 384)
	{
		radioButton_512_384_4_3.Checked = true;
	}
	
	else if (mainForm.VideoWidth == 640 && mainForm.VideoHeight == 480)
	{
		radioButton_640_480_4_3.Checked = true;
	}
	
	else if (mainForm.VideoWidth == 768 && mainForm.VideoHeight == 576)
	{
		radioButton_768_576_4_3.Checked = true;
	}
	
	else if (mainForm.VideoWidth == 852 && mainForm.VideoHeight == 640)
	{
		radioButton_852_640_4_3.Checked = true;
	}
	
	else if (mainForm.VideoWidth == 1000 && mainForm.VideoHeight == 720)
	{
		radioButton_1000_720_4_3.Checked = true;
	}
	
	// 3:2
	else if (mainForm.VideoWidth == 180 && mainForm.VideoHeight == 120)
	{
		radioButton_180_120_3_2.Checked = true;
	}
	
	else if (mainForm.VideoWidth == 270 && mainForm.VideoHeight == 180)
	{
		radioButton_270_180_3_2.Checked = true;
	}
	
	else if (mainForm.VideoWidth == 360 && mainForm.VideoHeight == 240)
	{
		radioButton_360_240_3_2.Checked = true;
	}
	
	else if (mainForm.VideoWidth == 480 && mainForm.VideoHeight == 320)
	{
		radioButton_480_320_3_2.Checked = true;
	}
	
	else if (mainForm.VideoWidth == 600 && mainForm.VideoHeight == 400)
	{
		radioButton_600_400_3_2.Checked = true;
	}
	
	else if (mainForm.VideoWidth == 720 && mainForm.VideoHeight == 480)
	{
		radioButton_720_480_3_2.Checked = true;
	}
	
	else if (mainForm.VideoWidth == 840 && mainForm.VideoHeight == 560)
	{
		radioButton_840_560_3_2.Checked = true;
	}
	
	else if (mainForm.VideoWidth == 960 && mainForm.VideoHeight == 640)
	{
		radioButton_960_640_3_2.Checked = true;
	}
	
	// 16:9
	else if (mainForm.VideoWidth == 160 && mainForm.VideoHeight == 90)
	{
		radioButton_160_90_16_9.Checked = true;
	}
	
	else if (mainForm.VideoWidth == 320 && mainForm.VideoHeight == 180)
	{
		radioButton_320_180_16_9.Checked = true;
	}
	
	else if (mainForm.VideoWidth == 480 && mainForm.VideoHeight == 270)
	{
		radioButton_480_270_16_9.Checked = true;
	}
	
	else if (mainForm.VideoWidth == 640 && mainForm.VideoHeight == 360)
	{
		radioButton_640_360_16_9.Checked = true;
	}
	
	else if (mainForm.VideoWidth == 720 && mainForm.VideoHeight == 404)
	{
		radioButton_720_404_16_9.Checked = true;
	}
	
	else if (mainForm.VideoWidth == 840 && mainForm.VideoHeight == 472)
	{
		radioButton_840_472_16_9.Checked = true;
	}
	
	else if (mainForm.VideoWidth == 996 && mainForm.VideoHeight == 560)
	{
		radioButton_996_560_16_9.Checked = true;
	}
	
	else if (mainForm.VideoWidth == 1136 && mainForm.VideoHeight == 640)
	{
		radioButton_1136_640_16_9.Checked = true;
	}
	
	else
	{
		// Any size not in the list shows as 640x480, and pressing OK will then apply 640x480,
		// replacing the unlisted size.
		radioButton_640_480_4_3.Checked = true;
	}
	
	
	// sample rate
	switch (mainForm.SampleRate)
	{
		case 8000:
			radioButton_sampleRate_8000.Checked = true;
			break;
		
		case 11025:
			radioButton_sampleRate_11025.Checked = true;
			break;
			
		case 22050:
			radioButton_sampleRate_22050.Checked = true;
			break;
			
		case 44100:
			radioButton_sampleRate_44100.Checked = true;
			break;
			
		case 48000:
			radioButton_sampleRate_48000.Checked = true;
			break;
			
		// Unlisted sample rates display as 22050 Hz.
		default:
			radioButton_sampleRate_22050.Checked = true;
			break;
	}
	
	// sample format
	switch ((Core.AudioChannelMode)mainForm.SampleFormat)
	{
		case Core.AudioChannelMode.SAMPLE_FORMAT_8:
			radioButton_sampleFormat_8.Checked = true;
			break;
			
		case Core.AudioChannelMode.SAMPLE_FORMAT_16:
			radioButton_sampleFormat_16.Checked = true;
			break;
			
		case Core.AudioChannelMode.SAMPLE_FORMAT_32:
			radioButton_sampleFormat_32.Checked = true;
			break;
			
		// Float and any unrecognised format both select the 32-bit float button.
		case Core.AudioChannelMode.SAMPLE_FORMAT_FLOAT:			
		default:
			radioButton_sampleFormat_f32.Checked = true;
			break;
	}
	
	// Loaded even though the WAV box is hidden, so the stored flag is written back unchanged on
	// OK.
	checkBox_saveWavSeparately.Checked = mainForm.SaveWavSeparately;
	checkBox_saveXsfSeparately.Checked = mainForm.SaveXsfSeparately;
	// Setting Value to the number it already holds raises no ValueChanged, so the label is
	// refreshed directly here. Without this call, a stored GOOD (position 3, the designer default)
	// would leave the label at its designer text. Passing null works because the handler ignores
	// sender and e.
	hScrollBar_quality_ValueChanged(null, null);
	
	
}
 
		
		
		
		
		
		
		/// <summary>
		/// Left empty; copying values into the controls is done by LoadSettingsIntoControls.
		/// </summary>
		private void CaptureSettingsForm_Load(object sender, EventArgs e)
		{
			
		}
		
		private void CaptureSettingsForm_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			// Opens the help link whose address comes from the string resources.
			AppHelper.OpenLink(ResourceStrings.LoadStringResource(1183603937));
			// Cancelling the event stops WinForms from entering its question-mark help mode after
			// the link is opened.
			e.Cancel = true;
		}
		
		
		
		
		
		
		
		/* SLIDER BAR CONTROL */
		private void hScrollBar_quality_ValueChanged(object sender, EventArgs e)
		{
			// Displays a text each time the slider bar is moved
			label_qualityLabel.Text = "Quality: ";
			
			// Builds the label as "Quality: " plus the level name for the current position.
			// Position 5 and the fallback take their text from string resources.
			switch (hScrollBar_quality.Value)
			{
				case 0:
					label_qualityLabel.Text += "Awful Quality";
					break;
				
				case 1:
					label_qualityLabel.Text += "Worst Quality";			
					break;
				
				case 2:
					label_qualityLabel.Text += "Best Quality";
					break;
					
				case 3:
					label_qualityLabel.Text += "Good Quality";
					break;
					
				case 4:
					label_qualityLabel.Text += "Maximum Quality";
					break;
					
				case 5:
					label_qualityLabel.Text += ResourceStrings.LoadStringResource(1183613355);
					break;
					
				default:
					label_qualityLabel.Text += ResourceStrings.LoadStringResource(1183613380);
				break;
			}		
		}
		/* END SLIDER BAR CONTROL */
		
		
		
		
		
		
		
		
		
		/* OK BUTTON HANDLING */
		private void button1_Click(object sender, EventArgs e)
		{
			// Declaring some variables			
			uint temp_buffer_width, temp_buffer_height;
			
			// Finds the chosen size by testing the buttons in turn; the final else gives 640x480
			// if none is checked.
			if (radioButton_160_120_4_3.Checked)
			{
				temp_buffer_width = 160;
				temp_buffer_height = 120;
			}
			
			else if (radioButton_240_180_4_3.Checked)
			{
				temp_buffer_width = 240;
				temp_buffer_height = 180;
			}
			
			else if (radioButton_320_240_4_3.Checked)
			{
				temp_buffer_width = 320;
				temp_buffer_height = 240;
			}
			
			else if (radioButton_512_384_4_3.Checked)
			{
				temp_buffer_width = 512;
				temp_buffer_height = 384;
			}
			
			else if (radioButton_640_480_4_3.Checked)
			{
				temp_buffer_width = 640;
				temp_buffer_height = 480;
			}
			
			else if (radioButton_768_576_4_3.Checked)
			{
				temp_buffer_width = 768;
				temp_buffer_height = 576;
			}
			
			else if (radioButton_852_640_4_3.Checked)
			{
				temp_buffer_width = 852;
				temp_buffer_height = 640;
			}
			
			else if (radioButton_1000_720_4_3.Checked)
			{
				temp_buffer_width = 1000;
				temp_buffer_height = 720;
			}
			
			else if (radioButton_180_120_3_2.Checked)
			{
				temp_buffer_width = 180;
				temp_buffer_height = 120;
			}
			
			else if (radioButton_270_180_3_2.Checked)
			{
				temp_buffer_width = 270;
				temp_buffer_height = 180;
			}
			
			else if (radioButton_360_240_3_2.Checked)
			{
				temp_buffer_width = 360;
				temp_buffer_height = 240;
			}
			
			else if (radioButton_480_320_3_2.Checked)
			{
				temp_buffer_width = 480;
				temp_buffer_height = 320;
			}
			
			else if (radioButton_600_400_3_2.Checked)
			{
				temp_buffer_width = 600;
				temp_buffer_height = 400;
			}
			
			else if (radioButton_720_480_3_2.Checked)
			{
				temp_buffer_width = 720;
				temp_buffer_height = 480;
			}
			
			else if (radioButton_840_560_3_2.Checked)
			{
				temp_buffer_width = 840;
				temp_buffer_height = 560;
			}
			
			else if (radioButton_960_640_3_2.Checked)
			{
				temp_buffer_width = 960;
				temp_buffer_height = 640;
			}
			
			else if (radioButton_160_90_16_9.Checked)
			{
				temp_buffer_width = 160;
				temp_buffer_height = 90;
			}
			
			else if (radioButton_320_180_16_9.Checked)
			{
				temp_buffer_width = 320;
				temp_buffer_height = 180;
			}
			
			else if (radioButton_480_270_16_9.Checked)
			{
				temp_buffer_width = 480;
				temp_buffer_height = 270;
			}
			
			else if (radioButton_640_360_16_9.Checked)
			{
				temp_buffer_width = 640;
				temp_buffer_height = 360;
			}
			
			else if (radioButton_720_404_16_9.Checked)
			{
				temp_buffer_width = 720;
				temp_buffer_height = 404;
			}
			
			else if (radioButton_840_472_16_9.Checked)
			{
				temp_buffer_width = 840;
				temp_buffer_height = 472;
			}
			
			else if (radioButton_996_560_16_9.Checked)
			{
				temp_buffer_width = 996;
				temp_buffer_height = 560;
			}
			
			else if (radioButton_1136_640_16_9.Checked)
			{
				temp_buffer_width = 1136;
				temp_buffer_height = 640;
			}
			
			else
			{
				temp_buffer_width = 640;
				temp_buffer_height = 480;
			}			
			
			// Maps the slider position back to the quality enum in the order used by
			// LoadSettingsIntoControls. The value stored and assigned is the enum's numeric value,
			// not the slider position.
			uint temp_bufferQuality;
			
			switch (hScrollBar_quality.Value)
			{
				case 0:
					temp_bufferQuality = (uint)Core.ImageBuffer.RENDER_QUALITY_AWFUL;
					break;
				
				case 1:
					temp_bufferQuality = (uint)Core.ImageBuffer.RENDER_QUALITY_WORST;			
					break;
				
				case 2:
					temp_bufferQuality = (uint)Core.ImageBuffer.RENDER_QUALITY_BEST;
					break;
					
				case 3:
					temp_bufferQuality = (uint)Core.ImageBuffer.RENDER_QUALITY_GOOD;
					break;
					
				case 4:
					temp_bufferQuality = (uint)Core.ImageBuffer.RENDER_QUALITY_MAX;
					break;
					
				case 5:
					temp_bufferQuality = (uint)Core.ImageBuffer.RENDER_QUALITY_ULTRA;
					break;
					
				default:
				temp_bufferQuality = (uint)Core.ImageBuffer.RENDER_QUALITY_BEST;
				break;
			}			
			
			
			float temp_frameRate;
			
			if (radioButton_frameRate_5.Checked)
			{
				temp_frameRate = 5F;
			}
			
			else if (radioButton_frameRate_10.Checked)
			{
				temp_frameRate = 10F;
			}
			
			else if (radioButton_frameRate_15.Checked)
			{
				temp_frameRate = 15F;
			}
			
			else if (radioButton_frameRate_20.Checked)
			{
				temp_frameRate = 20F;
			}
			
			else if (radioButton_frameRate_24.Checked)
			{
				temp_frameRate = 24F;
			}
			
			else
			{
				// This last else also covers the case where no frame-rate button is checked.
				temp_frameRate = 29.97F;
			}
			
			
			// Starts at 22050 so the value is defined even if no rate button is checked; the tests
			// below overwrite it.
			uint temp_sampleRate = 22050;
			
			
			if (radioButton_sampleRate_8000.Checked)
			{
				temp_sampleRate = 8000;
			}
			
			else if (radioButton_sampleRate_11025.Checked)
			{
				temp_sampleRate = 11025;
			}
			
			else if (radioButton_sampleRate_22050.Checked)
			{
				temp_sampleRate = 22050;
			}
			
			else if (radioButton_sampleRate_44100.Checked)
			{
				temp_sampleRate = 44100;
			}
			
			else if (radioButton_sampleRate_48000.Checked)
			{
				temp_sampleRate = 48000;
			}
			
			
			// Same pattern as the sample rate: float unless one of the buttons says otherwise.
			Core.AudioChannelMode temp_sampleFormat = Core.AudioChannelMode.SAMPLE_FORMAT_FLOAT;
			
			if (radioButton_sampleFormat_8.Checked)
			{
				temp_sampleFormat = Core.AudioChannelMode.SAMPLE_FORMAT_8;
			}
			
			else if (radioButton_sampleFormat_16.Checked)
			{
				temp_sampleFormat = Core.AudioChannelMode.SAMPLE_FORMAT_16;
			}
			
			else if (radioButton_sampleFormat_32.Checked)
			{
				temp_sampleFormat = Core.AudioChannelMode.SAMPLE_FORMAT_32;
			}
			
			else if (radioButton_sampleFormat_f32.Checked)
			{
				temp_sampleFormat = Core.AudioChannelMode.SAMPLE_FORMAT_FLOAT;
			}
			
			
			// Read once and used for both the registry and mainForm, so both receive the same
			// values.
			bool save_wav_separately_local = checkBox_saveWavSeparately.Checked;
			bool save_xsf_separately_local = checkBox_saveXsfSeparately.Checked;
			
			
			// The registry writes come first, so the values are persisted even if assigning to
			// mainForm or ResizeCanvas later throws.
			AppHelper.WriteRegistryInt("QualitySaveState", (int)temp_bufferQuality);
			
			// Frame rate is stored in hundredths to keep it an integer. For example, 29.97F * 100
			// is about 2996.9998, which Convert.ToInt32 rounds to 2997, and 24 is stored as 2400.
			AppHelper.WriteRegistryInt("FrameRateSavedState", Convert.ToInt32(temp_frameRate * 100));
			AppHelper.WriteRegistryInt("VideoSystemWidth", (int)temp_buffer_width);
			AppHelper.WriteRegistryInt("VideoSystemHeight", (int)temp_buffer_height);
			
			AppHelper.WriteRegistryInt("SampleRateSavedState", (int)temp_sampleRate);
			AppHelper.WriteRegistryInt("SampleFormatSavedState", (int)temp_sampleFormat);
			
			// Booleans are stored as 1 or 0.
			if (save_wav_separately_local)
			{
				AppHelper.WriteRegistryInt("SaveWavSeparately", 1);
			}
			
			else
			{
				AppHelper.WriteRegistryInt("SaveWavSeparately", 0);
			}
			
			if (save_xsf_separately_local)
			{
				AppHelper.WriteRegistryInt("SaveXsfSeparately", 1);
			}
			
			else
			{
				AppHelper.WriteRegistryInt("SaveXsfSeparately", 0);
			}
			
			// Only rate, quality, audio settings and the two flags are assigned directly; the
			// video size reaches mainForm solely through ResizeCanvas below.
			mainForm.FrameRate = temp_frameRate;
			mainForm.PreviewQuality = temp_bufferQuality;
			
			mainForm.SampleRate = temp_sampleRate;
			mainForm.SampleFormat = (uint)temp_sampleFormat;
			
			mainForm.SaveWavSeparately = save_wav_separately_local;
			mainForm.SaveXsfSeparately = save_xsf_separately_local;
		
			// Shows the wait cursor while ResizeCanvas runs on the UI thread; the default cursor
			// is restored after it returns.
			Cursor.Current = Cursors.WaitCursor;

			mainForm.ResizeCanvas(temp_buffer_width, temp_buffer_height);
			
			Cursor.Current = Cursors.Default;
			
			// Hiding rather than closing keeps this instance and its controls for the next
			// showing, and the OK result tells the caller the settings were applied.
			this.DialogResult = DialogResult.OK;			
			this.Hide();
		}
		/* OK BUTTON HANDLING */
		
		
		
		
		/* CANCEL BUTTON HANDLING */
		private void button2_Click(object sender, EventArgs e)
		{
			// Cancel writes nothing to the registry or mainForm. Edited controls keep their state
			// until LoadSettingsIntoControls is called again.
			this.DialogResult = DialogResult.Cancel;
			
			this.Hide();
		}
		/* END CANCEL BUTTON HANDLING */		
		
}
