using System.Windows.Forms;
using static Core;
using System;
using System.Drawing;
using System.Runtime.InteropServices;

public sealed partial class SliderForm : Form {
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.GroupBox scalingGroupBox;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.HScrollBar scaleScrollBar;
	private System.Windows.Forms.Label percentLabel;
	private System.Windows.Forms.Label finalResLabel;
	private System.Windows.Forms.CheckBox antialisingCheckBox;
	private System.Windows.Forms.NumericUpDown antialisingSamplesNumericUpDown;
	private System.Windows.Forms.ToolTip toolTip1;

	private int lastScaleValue;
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
		scaleScrollBar = new HScrollBar();
		percentLabel = new Label();
		finalResLabel = new Label();
		scalingGroupBox.SuspendLayout();
		SuspendLayout();
		scalingGroupBox.Controls.Add(finalResLabel);
		scalingGroupBox.Controls.Add(percentLabel);
		scalingGroupBox.Controls.Add(scaleScrollBar);
		scalingGroupBox.Location = new Point(3, 0);
		scalingGroupBox.Size = new Size(252, 62);
		scalingGroupBox.Text = "Scale";
		scaleScrollBar.LargeChange = 10;
		scaleScrollBar.Location = new Point(8, 18);
		scaleScrollBar.Maximum = 209;
		scaleScrollBar.Minimum = 1;
		scaleScrollBar.Size = new Size(180, 17);
		scaleScrollBar.Value = 100;
		scaleScrollBar.ValueChanged += new System.EventHandler(scaleScrollBar_ValueChanged);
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
		scaleScrollBar.Value = entryType == 10 ? Math.Max(1, Math.Min(200, (int)Math.Round(info.fWidth))) : 100;
		loading = false;
		lastScaleValue = scaleScrollBar.Value;
		ShowValues(info);
	}

	private void ShowValues(BreakpointApi.DeviceInfo info) {
		percentLabel.Text = scaleScrollBar.Value + " %";
		finalResLabel.Text = entryType == 10 ? (int)(info.fWidth * env.VideoWidth / 100) + " x " + (int)(info.fHeight * env.VideoHeight / 100) + " pixels" : "";
	}

	private static void ScaleBox(ref BreakpointApi.DeviceInfo info, float factor, float centerX, float centerY) {
		info.fLeft = centerX + (info.fLeft - centerX) * factor;
		info.fTop = centerY + (info.fTop - centerY) * factor;
		info.fWidth *= factor;
		info.fHeight *= factor;
	}

	private void scaleScrollBar_ValueChanged(object sender, System.EventArgs e) {
		if (loading) {
			return;
		}
		BusyState.SaveUndoState();
		env.SetModified(true);
		BreakpointApi.DeviceInfo info = MainForm.GetInfo(entry);
		float centerX = info.fLeft + info.fWidth / 2;
		float centerY = info.fTop + info.fHeight / 2;
		if (entryType == 10) {
			ScaleBox(ref info, scaleScrollBar.Value / info.fWidth, centerX, centerY);
			BreakpointApi.SetEntry(entry, ref info);
		} else {
			float factor = (float)scaleScrollBar.Value / lastScaleValue;
			for (uint i = 0; i < BreakpointApi.Count(); i++) {
				BreakpointApi.DeviceInfo child = MainForm.GetInfo(i);
				if (child.Parent == entry) {
					ScaleBox(ref child, factor, centerX, centerY);
					BreakpointApi.SetEntry(i, ref child);
				}
			}
		}
		lastScaleValue = scaleScrollBar.Value;
		ShowValues(info);
		env.RefreshView();
		if (entryType == 10) {
			((DeviceHostForm)MdiParent).RefreshPanels();
		}
	}
}
