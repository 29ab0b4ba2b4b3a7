using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public sealed class MacroForm : Form
{
    private bool initializing;
    private MainForm mainForm;
    private uint entryId = uint.MaxValue;
    private Label leftLabel;
    private NumericUpDown leftBox;
    private Label topLabel;
    private NumericUpDown topBox;
    private Label widthLabel;
    private NumericUpDown widthBox;
    private Label heightLabel;
    private NumericUpDown heightBox;

    public MacroForm(MainForm mainForm)
    {
        this.mainForm = mainForm;
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        leftLabel = new Label();
        leftBox = new NumericUpDown();
        topLabel = new Label();
        topBox = new NumericUpDown();
        widthLabel = new Label();
        widthBox = new NumericUpDown();
        heightLabel = new Label();
        heightBox = new NumericUpDown();
        ((ISupportInitialize)leftBox).BeginInit();
        ((ISupportInitialize)topBox).BeginInit();
        ((ISupportInitialize)widthBox).BeginInit();
        ((ISupportInitialize)heightBox).BeginInit();
        SuspendLayout();
        leftLabel.Location = new Point(5, 8);
        leftLabel.Size = new Size(55, 15);
        leftLabel.Text = "Left %";
        leftLabel.TextAlign = ContentAlignment.TopRight;
        leftBox.DecimalPlaces = 2;
        leftBox.Location = new Point(63, 6);
        leftBox.Size = new Size(60, 20);
        leftBox.TabIndex = 0;
        leftBox.ValueChanged += new EventHandler(OnValueChanged);
        topLabel.Location = new Point(130, 8);
        topLabel.Size = new Size(55, 15);
        topLabel.Text = "Top %";
        topLabel.TextAlign = ContentAlignment.TopRight;
        topBox.DecimalPlaces = 2;
        topBox.Location = new Point(188, 6);
        topBox.Size = new Size(60, 20);
        topBox.TabIndex = 1;
        topBox.ValueChanged += new EventHandler(OnValueChanged);
        widthLabel.Location = new Point(5, 34);
        widthLabel.Size = new Size(55, 15);
        widthLabel.Text = "Width %";
        widthLabel.TextAlign = ContentAlignment.TopRight;
        widthBox.DecimalPlaces = 2;
        widthBox.Minimum = 1;
        widthBox.Location = new Point(63, 32);
        widthBox.Size = new Size(60, 20);
        widthBox.TabIndex = 2;
        widthBox.ValueChanged += new EventHandler(OnValueChanged);
        heightLabel.Location = new Point(130, 34);
        heightLabel.Size = new Size(55, 15);
        heightLabel.Text = "Height %";
        heightLabel.TextAlign = ContentAlignment.TopRight;
        heightBox.DecimalPlaces = 2;
        heightBox.Minimum = 1;
        heightBox.Location = new Point(188, 32);
        heightBox.Size = new Size(60, 20);
        heightBox.TabIndex = 3;
        heightBox.ValueChanged += new EventHandler(OnValueChanged);
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(258, 58);
        ControlBox = false;
        Controls.Add(heightBox);
        Controls.Add(heightLabel);
        Controls.Add(widthBox);
        Controls.Add(widthLabel);
        Controls.Add(topBox);
        Controls.Add(topLabel);
        Controls.Add(leftBox);
        Controls.Add(leftLabel);
        FormBorderStyle = FormBorderStyle.None;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.Manual;
        Text = "Layout";
        ((ISupportInitialize)leftBox).EndInit();
        ((ISupportInitialize)topBox).EndInit();
        ((ISupportInitialize)widthBox).EndInit();
        ((ISupportInitialize)heightBox).EndInit();
        ResumeLayout(false);
    }

    public void LoadSettings(uint entryId)
    {
        this.entryId = entryId;
        IntPtr infoPtr = Core.BreakpointApi.GetDeviceInfo(entryId);
        if (infoPtr == IntPtr.Zero)
        {
            Core.ErrorReporter.ReportLastError();
            return;
        }
        Core.BreakpointApi.DeviceInfo info = (Core.BreakpointApi.DeviceInfo)Marshal.PtrToStructure(infoPtr, typeof(Core.BreakpointApi.DeviceInfo));
        initializing = true;
        Core.SetNumericValue(leftBox, (decimal)info.fLeft);
        Core.SetNumericValue(topBox, (decimal)info.fTop);
        Core.SetNumericValue(widthBox, (decimal)info.fWidth);
        Core.SetNumericValue(heightBox, (decimal)info.fHeight);
        initializing = false;
    }

    private void OnValueChanged(object sender, EventArgs e)
    {
        if (initializing)
        {
            return;
        }
        Core.BusyState.SaveUndoState();
        mainForm.SetModified(true);
        Core.BreakpointApi.DeviceInfo info = MainForm.GetInfo(entryId);
        // only the box changed: the others may show a stored value clamped to their range
        if (sender == leftBox)
            info.fLeft = (float)leftBox.Value;
        if (sender == topBox)
            info.fTop = (float)topBox.Value;
        if (sender == widthBox)
            info.fWidth = (float)widthBox.Value;
        if (sender == heightBox)
            info.fHeight = (float)heightBox.Value;
        Core.BreakpointApi.SetEntry(entryId, ref info);
        mainForm.RefreshView();
    }
}
