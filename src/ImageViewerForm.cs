using System.Windows.Forms;
using static Core;
using System;
using System.Drawing;

public sealed partial class ImageViewerForm : Form {
	#region Declarations
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.PictureBox playPictureBox;
	private System.Windows.Forms.Button backButton;
	private System.Windows.Forms.Button fwdButton;
	private System.Windows.Forms.Button stopButton;
	private System.Windows.Forms.Button saveButton;
	private System.Windows.Forms.Button playButton;

	private System.Windows.Forms.ToolTip toolTip1;

	private System.Windows.Forms.OpenFileDialog openModelDialog;
	private System.Windows.Forms.SaveFileDialog saveObjectDialog;
	private System.Windows.Forms.CheckBox toggleShadowsCheckBox;
	private System.Windows.Forms.Label playTimeLabel;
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
		stopButton = new Button();
		fwdButton = new Button();
		playTimeLabel = new Label();
		saveButton = new Button();
		toolTip1 = new ToolTip(components);
		saveObjectDialog = new SaveFileDialog();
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
		stopButton.Location = new Point(110, 320);
		stopButton.Size = new Size(60, 23);
		stopButton.TabIndex = 2;
		stopButton.Text = "Stop";
		stopButton.UseVisualStyleBackColor = true;
		stopButton.Click += new System.EventHandler(stopButton_Click);
		fwdButton.Location = new Point(174, 320);
		fwdButton.Size = new Size(30, 23);
		fwdButton.TabIndex = 3;
		fwdButton.Text = ">";
		toolTip1.SetToolTip(fwdButton, "Forward one frame");
		fwdButton.UseVisualStyleBackColor = true;
		fwdButton.Click += new System.EventHandler(fwdButton_Click);
		playTimeLabel.Location = new Point(212, 325);
		playTimeLabel.Size = new Size(110, 17);
		saveButton.Location = new Point(337, 320);
		saveButton.Size = new Size(75, 23);
		saveButton.TabIndex = 4;
		saveButton.Text = "Save...";
		toolTip1.SetToolTip(saveButton, "Save this object at this time as an image or its values");
		saveButton.UseVisualStyleBackColor = true;
		saveButton.Click += new System.EventHandler(saveButton_Click);
		saveObjectDialog.DefaultExt = ResourceStrings.LoadStringResource(1183627607);
		saveObjectDialog.Filter = ResourceStrings.LoadStringResource(1183590808);
		playTimer.Interval = 33;
		playTimer.Tick += new System.EventHandler(playTimer_Tick);
		ClientSize = new Size(424, 355);
		Controls.Add(saveButton);
		Controls.Add(playTimeLabel);
		Controls.Add(fwdButton);
		Controls.Add(stopButton);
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
		playTimeLabel.Text = ValueFormatter.FormatTime(time);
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

	private void stopButton_Click(object sender, System.EventArgs e) {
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

	private void saveButton_Click(object sender, System.EventArgs e) {
		playTimer.Stop();
		if (saveObjectDialog.ShowDialog(this) == DialogResult.OK && BreakpointApi.Export(entry, time, saveObjectDialog.FileName) != 0) {
			ErrorReporter.ReportLastError();
		}
	}

	private void ImageViewerForm_FormClosed(object sender, FormClosedEventArgs e) {
		playTimer.Stop();
		Preview.Release(previewId);
	}
}
