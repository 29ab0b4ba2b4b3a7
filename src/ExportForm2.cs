using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Threading;
using System.Media;
using static Core;
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

public sealed partial class ExportForm2 : Form {
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.ComboBox resolutionComboBox;
	private System.Windows.Forms.ComboBox aspectRatioComboBox;
	private System.Windows.Forms.Label resolutionLabel;
	private System.Windows.Forms.Label aspectRatioLabel;
	private System.Windows.Forms.Label renderModeLabel;
	private System.Windows.Forms.ComboBox normalsComboBox;
	private System.Windows.Forms.Label texcoordsLabel;
	private System.Windows.Forms.ComboBox texcoordsComboBox;
	private System.Windows.Forms.Label colorModeLabel;
	private System.Windows.Forms.ComboBox colorModeComboBox;
	private System.Windows.Forms.Label qualityLabel;
	private System.Windows.Forms.NumericUpDown qualityNumberControl;
	private System.Windows.Forms.ToolTip toolTip1;

	private System.Windows.Forms.GroupBox appearanceGroupBox;
	private System.Windows.Forms.RadioButton barycentricModeRadioButton;
	private System.Windows.Forms.RadioButton textureModeRadioButton;
	private System.Windows.Forms.GroupBox environmentGroupBox;
	private System.Windows.Forms.ComboBox environmentMapComboBox;
	private System.Windows.Forms.Label environmentMapLabel;
	private System.Windows.Forms.GroupBox cameraGroupBox;
	private System.Windows.Forms.NumericUpDown cameraHeightControl;
	private System.Windows.Forms.NumericUpDown cameraDistanceControl;
	private System.Windows.Forms.Label cameraDistanceLabel;
	private System.Windows.Forms.HScrollBar cameraViewAngleScrollBar;
	private System.Windows.Forms.Label viewAngleLabel;
	private System.Windows.Forms.Label cameraHeightLabel;
	private System.Windows.Forms.Label cameraLookAtLabel;
	private System.Windows.Forms.Label cameraLookFromLabel;
	private System.Windows.Forms.Button okButton;
	private System.Windows.Forms.Button cancelButton;
	private System.Windows.Forms.SaveFileDialog saveVideoDialog;
	private System.Windows.Forms.Label renderModLabel;
	private System.Windows.Forms.Label mode5;
	private System.Windows.Forms.Label mode2;
	private System.Windows.Forms.Label mode3;
	private System.Windows.Forms.Label mode4;
	private System.Windows.Forms.GroupBox effectsGroupBox;
	private System.Windows.Forms.CheckBox openWhenDoneCheckBox;
	private System.Windows.Forms.RadioButton bloomThresholdModeBox;
	private System.Windows.Forms.RadioButton bloomFactorModeBox;
	private System.Windows.Forms.TextBox bloomFactorBox;
	private System.Windows.Forms.CheckBox vignetteCheckBox;
	private System.Windows.Forms.TextBox vignetteFactorBox;
	private System.Windows.Forms.CheckBox chromeCheckBox;
	private System.Windows.Forms.RadioButton chromeThresholdRadioButton;
	private ImageBuffer imageBuffer;
	private uint resXLast;
	private uint resYLast;
	private uint resXFinal;
	private uint resYFinal;
	private uint maxX;
	private uint maxY;
	private uint renderModeLast;
	private AudioChannelMode channelModeLast;
	private uint lastValueA;
	private uint lastValueB;
	private bool showImgOpts;
	private float cameraHeightLast;
	private bool eventControl;
	private MainForm env;

	private uint stepSize = 1u;

	public ExportForm2(MainForm env, bool bShowImgOpt) {
		this.env = env;
		InitializeComponent();
		showImgOpts = bShowImgOpt;
	}

	protected override void Dispose( bool disposing ) {
		if ( disposing ) {
			if ( components != null ) {
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	private void InitializeComponent() {
		components = new System.ComponentModel.Container();
		resolutionLabel = new Label();
		resolutionComboBox = new ComboBox();
		qualityLabel = new Label();
		qualityNumberControl = new NumericUpDown();
		openWhenDoneCheckBox = new CheckBox();
		okButton = new Button();
		cancelButton = new Button();
		saveVideoDialog = new SaveFileDialog();
		((System.ComponentModel.ISupportInitialize)qualityNumberControl).BeginInit();
		SuspendLayout();
		resolutionLabel.Location = new Point(12, 15);
		resolutionLabel.Size = new Size(90, 17);
		resolutionLabel.Text = "Video size:";
		resolutionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		resolutionComboBox.Location = new Point(105, 12);
		resolutionComboBox.Size = new Size(155, 21);
		resolutionComboBox.TabIndex = 0;
		qualityLabel.Location = new Point(12, 41);
		qualityLabel.Size = new Size(90, 17);
		qualityLabel.Text = "Quality (0-5):";
		qualityNumberControl.Location = new Point(105, 39);
		qualityNumberControl.Maximum = 5;
		qualityNumberControl.Size = new Size(50, 20);
		qualityNumberControl.TabIndex = 1;
		openWhenDoneCheckBox.Location = new Point(12, 65);
		openWhenDoneCheckBox.Size = new Size(248, 20);
		openWhenDoneCheckBox.TabIndex = 2;
		openWhenDoneCheckBox.Text = "Open the video when done";
		openWhenDoneCheckBox.UseVisualStyleBackColor = true;
		okButton.Location = new Point(104, 95);
		okButton.Size = new Size(75, 23);
		okButton.TabIndex = 3;
		okButton.Text = "Render...";
		okButton.UseVisualStyleBackColor = true;
		okButton.Click += new System.EventHandler(okButton_Click);
		cancelButton.DialogResult = DialogResult.Cancel;
		cancelButton.Location = new Point(185, 95);
		cancelButton.Size = new Size(75, 23);
		cancelButton.TabIndex = 4;
		cancelButton.Text = "Cancel";
		cancelButton.UseVisualStyleBackColor = true;
		saveVideoDialog.DefaultExt = "avi";
		AcceptButton = okButton;
		CancelButton = cancelButton;
		ClientSize = new Size(272, 130);
		Controls.Add(cancelButton);
		Controls.Add(okButton);
		Controls.Add(openWhenDoneCheckBox);
		Controls.Add(qualityNumberControl);
		Controls.Add(qualityLabel);
		Controls.Add(resolutionComboBox);
		Controls.Add(resolutionLabel);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		Text = "Render video";
		((System.ComponentModel.ISupportInitialize)qualityNumberControl).EndInit();
		ResumeLayout(false);
	}

	// Sizes are "width x height": the project's own first, then common presets.
	public void Prepare() {
		resolutionComboBox.Items.Add(env.VideoWidth + " x " + env.VideoHeight + " (project)");
		resolutionComboBox.Items.AddRange(new object[] { "640 x 480", "720 x 480", "1280 x 720", "1920 x 1080" });
		resolutionComboBox.SelectedIndex = 0;
		qualityNumberControl.Value = (uint)ImageBuffer.RENDER_QUALITY_ULTRA;
		saveVideoDialog.Filter = showImgOpts ? "AVI video (*.avi)|*.avi|PNG image sequence (*.png)|*.png" : "AVI video (*.avi)|*.avi";
		saveVideoDialog.InitialDirectory = AppHelper.FindExistingFolder(ResourceStrings.LoadStringResource(1183613872));
	}

	private void okButton_Click(object sender, System.EventArgs e) {
		if (saveVideoDialog.ShowDialog(this) != DialogResult.OK) {
			return;
		}
		AppHelper.StoreRegistryString(ResourceStrings.LoadStringResource(1183613872), Path.GetDirectoryName(saveVideoDialog.FileName));
		string[] size = resolutionComboBox.Text.Split(' ');
		resXFinal = uint.Parse(size[0]);
		resYFinal = uint.Parse(size[2]);
		Cursor = Cursors.WaitCursor;
		int result = Core.PlaybackEngine.ExportVideo(saveVideoDialog.FileName, resXFinal, resYFinal, env.FrameRate, (uint)qualityNumberControl.Value, env.SampleFormat, env.SampleRate, showImgOpts && saveVideoDialog.FilterIndex == 2, openWhenDoneCheckBox.Checked);
		Cursor = Cursors.Default;
		if (result != 0) {
			ErrorReporter.ReportLastError();
		}
		if (result >= 0) {
			DialogResult = DialogResult.OK;
		}
	}
}
