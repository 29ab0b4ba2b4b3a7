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
	private System.Windows.Forms.Label detailLabel;
	private System.Windows.Forms.NumericUpDown detailNumberControl;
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
	private System.Windows.Forms.SaveFileDialog saveAreaScreenshotDialog;
	private System.Windows.Forms.Label renderModLabel;
	private System.Windows.Forms.Label mode5;
	private System.Windows.Forms.Label mode2;
	private System.Windows.Forms.Label mode3;
	private System.Windows.Forms.Label mode4;
	private System.Windows.Forms.GroupBox effectsGroupBox;
	private System.Windows.Forms.CheckBox bloomCheckBox;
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
		detailLabel = new Label();
		detailNumberControl = new NumericUpDown();
		bloomCheckBox = new CheckBox();
		okButton = new Button();
		cancelButton = new Button();
		saveAreaScreenshotDialog = new SaveFileDialog();
		((System.ComponentModel.ISupportInitialize)detailNumberControl).BeginInit();
		SuspendLayout();
		resolutionLabel.Location = new Point(12, 15);
		resolutionLabel.Size = new Size(90, 17);
		resolutionLabel.Text = "Video size:";
		resolutionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		resolutionComboBox.Location = new Point(105, 12);
		resolutionComboBox.Size = new Size(155, 21);
		resolutionComboBox.TabIndex = 0;
		detailLabel.Location = new Point(12, 41);
		detailLabel.Size = new Size(90, 17);
		detailLabel.Text = "Quality (0-5):";
		detailNumberControl.Location = new Point(105, 39);
		detailNumberControl.Maximum = 5;
		detailNumberControl.Size = new Size(50, 20);
		detailNumberControl.TabIndex = 1;
		bloomCheckBox.Location = new Point(12, 65);
		bloomCheckBox.Size = new Size(248, 20);
		bloomCheckBox.TabIndex = 2;
		bloomCheckBox.Text = "Open the video when done";
		bloomCheckBox.UseVisualStyleBackColor = true;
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
		saveAreaScreenshotDialog.DefaultExt = "avi";
		AcceptButton = okButton;
		CancelButton = cancelButton;
		ClientSize = new Size(272, 130);
		Controls.Add(cancelButton);
		Controls.Add(okButton);
		Controls.Add(bloomCheckBox);
		Controls.Add(detailNumberControl);
		Controls.Add(detailLabel);
		Controls.Add(resolutionComboBox);
		Controls.Add(resolutionLabel);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		Text = "Render video";
		((System.ComponentModel.ISupportInitialize)detailNumberControl).EndInit();
		ResumeLayout(false);
	}

	// Sizes are "width x height": the project's own first, then common presets.
	public void Prepare() {
		resolutionComboBox.Items.Add(env.SelectionEnd + " x " + env.SelectionStart + " (project)");
		resolutionComboBox.Items.AddRange(new object[] { "640 x 480", "720 x 480", "1280 x 720", "1920 x 1080" });
		resolutionComboBox.SelectedIndex = 0;
		detailNumberControl.Value = (uint)ImageBuffer.RENDER_QUALITY_ULTRA;
		saveAreaScreenshotDialog.Filter = showImgOpts ? "AVI video (*.avi)|*.avi|PNG image sequence (*.png)|*.png" : "AVI video (*.avi)|*.avi";
		saveAreaScreenshotDialog.InitialDirectory = AppHelper.FindExistingFolder(ResourceStrings.LoadStringResource(1183613872));
	}

	private void okButton_Click(object sender, System.EventArgs e) {
		if (saveAreaScreenshotDialog.ShowDialog(this) != DialogResult.OK) {
			return;
		}
		AppHelper.StoreRegistryString(ResourceStrings.LoadStringResource(1183613872), Path.GetDirectoryName(saveAreaScreenshotDialog.FileName));
		string[] size = resolutionComboBox.Text.Split(' ');
		resXFinal = uint.Parse(size[0]);
		resYFinal = uint.Parse(size[2]);
		Cursor = Cursors.WaitCursor;
		int result = Core.PlaybackEngine.ExportVideo(saveAreaScreenshotDialog.FileName, resXFinal, resYFinal, env.FrameRate, (uint)detailNumberControl.Value, env.Channels, env.SampleRate, showImgOpts && saveAreaScreenshotDialog.FilterIndex == 2, bloomCheckBox.Checked);
		Cursor = Cursors.Default;
		if (result != 0) {
			ErrorReporter.ReportLastError();
		}
		if (result >= 0) {
			DialogResult = DialogResult.OK;
		}
	}
}

public sealed partial class SliderForm : Form {
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.GroupBox scalingGroupBox;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.HScrollBar RenderArea_ScrollBar;
	private System.Windows.Forms.Label percentLabel;
	private System.Windows.Forms.Label finalResLabel;
	private System.Windows.Forms.CheckBox antialisingCheckBox;
	private System.Windows.Forms.NumericUpDown antialisingSamplesNumericUpDown;
	private System.Windows.Forms.ToolTip toolTip1;

	private int lastControlValue;
	private bool overMax;

	private MainForm env;

	private uint resX = uint.MaxValue;

	public SliderForm( MainForm env ) {
		this.env = env;
		InitializeComponent();
	}

	protected override void Dispose( bool disposing ) {
		if ( disposing ) {
			if ( components != null ) {
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	private uint entry = uint.MaxValue;
	private int entryType;
	private bool loading;

	private void InitializeComponent() {
		scalingGroupBox = new GroupBox();
		RenderArea_ScrollBar = new HScrollBar();
		percentLabel = new Label();
		finalResLabel = new Label();
		scalingGroupBox.SuspendLayout();
		SuspendLayout();
		scalingGroupBox.Controls.Add(finalResLabel);
		scalingGroupBox.Controls.Add(percentLabel);
		scalingGroupBox.Controls.Add(RenderArea_ScrollBar);
		scalingGroupBox.Location = new Point(3, 0);
		scalingGroupBox.Size = new Size(252, 62);
		scalingGroupBox.Text = "Scale";
		RenderArea_ScrollBar.LargeChange = 10;
		RenderArea_ScrollBar.Location = new Point(8, 18);
		RenderArea_ScrollBar.Maximum = 209;
		RenderArea_ScrollBar.Minimum = 1;
		RenderArea_ScrollBar.Size = new Size(180, 17);
		RenderArea_ScrollBar.Value = 100;
		RenderArea_ScrollBar.ValueChanged += new System.EventHandler(RenderArea_ScrollBar_ValueChanged);
		percentLabel.Location = new Point(192, 20);
		percentLabel.Size = new Size(55, 15);
		finalResLabel.Location = new Point(8, 40);
		finalResLabel.Size = new Size(238, 15);
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(258, 66);
		ControlBox = false;
		Controls.Add(scalingGroupBox);
		FormBorderStyle = FormBorderStyle.None;
		MaximizeBox = false;
		MinimizeBox = false;
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.Manual;
		Text = "Scale";
		scalingGroupBox.ResumeLayout(false);
		ResumeLayout(false);
	}

	// Type 10: the scroll bar is the width in percent of the frame; Type 11 (group): a relative scale, starting at 100.
	public void LoadSlider(uint entry) {
		this.entry = entry;
		IntPtr ptr = BreakpointApi.GetDeviceInfo(entry);
		if (ptr == IntPtr.Zero) {
			ErrorReporter.ReportLastError();
			return;
		}
		BreakpointApi.DeviceInfo info = (BreakpointApi.DeviceInfo)Marshal.PtrToStructure(ptr, typeof(BreakpointApi.DeviceInfo));
		entryType = info.Type;
		loading = true;
		RenderArea_ScrollBar.Value = entryType == 10 ? Math.Max(1, Math.Min(200, (int)Math.Round(info.fWidth))) : 100;
		loading = false;
		lastControlValue = RenderArea_ScrollBar.Value;
		ShowValues(info);
	}

	private void ShowValues(BreakpointApi.DeviceInfo info) {
		percentLabel.Text = RenderArea_ScrollBar.Value + " %";
		finalResLabel.Text = entryType == 10 ? (int)(info.fWidth * env.SelectionEnd / 100) + " x " + (int)(info.fHeight * env.SelectionStart / 100) + " pixels" : "";
	}

	private static void ScaleBox(ref BreakpointApi.DeviceInfo info, float factor, float centerX, float centerY) {
		info.fLeft = centerX + (info.fLeft - centerX) * factor;
		info.fTop = centerY + (info.fTop - centerY) * factor;
		info.fWidth *= factor;
		info.fHeight *= factor;
	}

	private void RenderArea_ScrollBar_ValueChanged(object sender, System.EventArgs e) {
		if (loading) {
			return;
		}
		BusyState.SaveUndoState();
		env.SetModified(true);
		BreakpointApi.DeviceInfo info = MainForm.GetInfo(entry);
		float centerX = info.fLeft + info.fWidth / 2;
		float centerY = info.fTop + info.fHeight / 2;
		if (entryType == 10) {
			ScaleBox(ref info, RenderArea_ScrollBar.Value / info.fWidth, centerX, centerY);
			BreakpointApi.SetEntry(entry, ref info);
		} else {
			float factor = (float)RenderArea_ScrollBar.Value / lastControlValue;
			for (uint i = 0; i < BreakpointApi.Count(); i++) {
				BreakpointApi.DeviceInfo child = MainForm.GetInfo(i);
				if (child.Parent == entry) {
					ScaleBox(ref child, factor, centerX, centerY);
					BreakpointApi.SetEntry(i, ref child);
				}
			}
		}
		lastControlValue = RenderArea_ScrollBar.Value;
		ShowValues(info);
		env.RefreshView();
		if (entryType == 10) {
			((DeviceHostForm)MdiParent).RefreshPanels();
		}
	}
}

public sealed partial class ImageViewerForm : Form {
	#region Declarations
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.PictureBox playPictureBox;
	private System.Windows.Forms.Button backButton;
	private System.Windows.Forms.Button fwdButton;
	private System.Windows.Forms.Button stopButton1;
	private System.Windows.Forms.Button renderButton;
	private System.Windows.Forms.Button playButton;

	private System.Windows.Forms.ToolTip toolTip1;

	private System.Windows.Forms.OpenFileDialog openModelDialog;
	private System.Windows.Forms.SaveFileDialog saveMovieDialog;
	private System.Windows.Forms.CheckBox toggleShadowsCheckBox;
	private System.Windows.Forms.Label playFPS;
	private System.Windows.Forms.Timer playTimer;
	private System.Windows.Forms.CheckBox omitShadowCheckBox;
	private uint resX = uint.MaxValue;
	private uint resY = uint.MaxValue;
	private bool eventControl = true;
	private bool finishedRender;
	private bool pendingUpdate;

	#endregion

	public ImageViewerForm() {
		InitializeComponent();
		
		SetStyle(ControlStyles.UserPaint, true);
		SetStyle(ControlStyles.AllPaintingInWmPaint, true);
	}

	protected override void Dispose( bool disposing ) {
		if ( disposing ) {
			if ( components != null ) {
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	private const float FrameStep = 1f / 30f;
	private uint entry = uint.MaxValue;
	private uint previewId = uint.MaxValue;
	private float time, length;

	private void InitializeComponent() {
		components = new System.ComponentModel.Container();
		playPictureBox = new PictureBox();
		backButton = new Button();
		playButton = new Button();
		stopButton1 = new Button();
		fwdButton = new Button();
		playFPS = new Label();
		renderButton = new Button();
		toolTip1 = new ToolTip(components);
		saveMovieDialog = new SaveFileDialog();
		playTimer = new System.Windows.Forms.Timer(components);
		((System.ComponentModel.ISupportInitialize)playPictureBox).BeginInit();
		SuspendLayout();
		playPictureBox.BackColor = Color.Black;
		playPictureBox.Location = new Point(12, 12);
		playPictureBox.Size = new Size(400, 300);
		playPictureBox.TabStop = false;
		backButton.Location = new Point(12, 320);
		backButton.Size = new Size(30, 23);
		backButton.TabIndex = 0;
		backButton.Text = "<";
		toolTip1.SetToolTip(backButton, "Back one frame");
		backButton.UseVisualStyleBackColor = true;
		backButton.Click += new System.EventHandler(backButton_Click);
		playButton.Location = new Point(46, 320);
		playButton.Size = new Size(60, 23);
		playButton.TabIndex = 1;
		playButton.Text = "Play";
		playButton.UseVisualStyleBackColor = true;
		playButton.Click += new System.EventHandler(playButton_Click);
		stopButton1.Location = new Point(110, 320);
		stopButton1.Size = new Size(60, 23);
		stopButton1.TabIndex = 2;
		stopButton1.Text = "Stop";
		stopButton1.UseVisualStyleBackColor = true;
		stopButton1.Click += new System.EventHandler(stopButton1_Click);
		fwdButton.Location = new Point(174, 320);
		fwdButton.Size = new Size(30, 23);
		fwdButton.TabIndex = 3;
		fwdButton.Text = ">";
		toolTip1.SetToolTip(fwdButton, "Forward one frame");
		fwdButton.UseVisualStyleBackColor = true;
		fwdButton.Click += new System.EventHandler(fwdButton_Click);
		playFPS.Location = new Point(212, 325);
		playFPS.Size = new Size(110, 17);
		renderButton.Location = new Point(337, 320);
		renderButton.Size = new Size(75, 23);
		renderButton.TabIndex = 4;
		renderButton.Text = "Save...";
		toolTip1.SetToolTip(renderButton, "Save this object at this time as an image or its values");
		renderButton.UseVisualStyleBackColor = true;
		renderButton.Click += new System.EventHandler(renderButton_Click);
		saveMovieDialog.DefaultExt = ResourceStrings.LoadStringResource(1183627607);
		saveMovieDialog.Filter = ResourceStrings.LoadStringResource(1183590808);
		playTimer.Interval = 33;
		playTimer.Tick += new System.EventHandler(playTimer_Tick);
		ClientSize = new Size(424, 355);
		Controls.Add(renderButton);
		Controls.Add(playFPS);
		Controls.Add(fwdButton);
		Controls.Add(stopButton1);
		Controls.Add(playButton);
		Controls.Add(backButton);
		Controls.Add(playPictureBox);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		FormClosed += new FormClosedEventHandler(ImageViewerForm_FormClosed);
		((System.ComponentModel.ISupportInitialize)playPictureBox).EndInit();
		ResumeLayout(false);
	}

	public void LoadEntry(uint entry) {
		this.entry = entry;
		Text = BreakpointApi.GetDataDesc(entry);
		time = PlaybackEngine.GetPosition();
		length = BusyState.GetTiming(0);
		previewId = Preview.CreateForEntry(playPictureBox.Handle, (uint)playPictureBox.Width, (uint)playPictureBox.Height, entry);
		if (previewId == uint.MaxValue) {
			ErrorReporter.ReportLastError();
			return;
		}
		ShowFrame();
	}

	private void ShowFrame() {
		Preview.SetTime(previewId, time);
		Preview.Draw(previewId);
		playFPS.Text = ValueFormatter.FormatTime(time);
	}

	private void playTimer_Tick(object sender, System.EventArgs e) {
		time += FrameStep;
		if (time > length) {
			time = 0;
		}
		ShowFrame();
	}

	private void playButton_Click(object sender, System.EventArgs e) {
		playTimer.Start();
	}

	private void stopButton1_Click(object sender, System.EventArgs e) {
		playTimer.Stop();
	}

	private void backButton_Click(object sender, System.EventArgs e) {
		playTimer.Stop();
		time = Math.Max(0, time - FrameStep);
		ShowFrame();
	}

	private void fwdButton_Click(object sender, System.EventArgs e) {
		playTimer.Stop();
		time = Math.Min(length, time + FrameStep);
		ShowFrame();
	}

	private void renderButton_Click(object sender, System.EventArgs e) {
		playTimer.Stop();
		if (saveMovieDialog.ShowDialog(this) == DialogResult.OK && BreakpointApi.Export(entry, time, saveMovieDialog.FileName) != 0) {
			ErrorReporter.ReportLastError();
		}
	}

	private void ImageViewerForm_FormClosed(object sender, FormClosedEventArgs e) {
		playTimer.Stop();
		Preview.Release(previewId);
	}
}
