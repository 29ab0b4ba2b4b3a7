using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public sealed class ShapeDialog : Form
{
    private bool initializing;
    private MainForm mainForm;
    private ShapeParamStruct shapeParams;
    private uint shapeId = uint.MaxValue;
    private Label colorLabel;
    private PictureBox picColor;
    private Label lineWidthLabel;
    private NumericUpDown nudLineWidth;
    private CheckBox chkFill;

    public ShapeDialog(MainForm mainForm, DeviceHostForm hostForm)
    {
        this.mainForm = mainForm;
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        colorLabel = new Label();
        picColor = new PictureBox();
        lineWidthLabel = new Label();
        nudLineWidth = new NumericUpDown();
        chkFill = new CheckBox();
        ((ISupportInitialize)picColor).BeginInit();
        ((ISupportInitialize)nudLineWidth).BeginInit();
        SuspendLayout();
        colorLabel.Location = new Point(5, 9);
        colorLabel.Size = new Size(44, 15);
        colorLabel.Text = "Colour";
        colorLabel.TextAlign = ContentAlignment.TopRight;
        picColor.BackColor = Color.White;
        picColor.BorderStyle = BorderStyle.FixedSingle;
        picColor.Cursor = Cursors.Hand;
        picColor.Location = new Point(55, 7);
        picColor.Size = new Size(32, 18);
        picColor.TabStop = false;
        picColor.Click += new EventHandler(picColor_Click);
        lineWidthLabel.Location = new Point(95, 9);
        lineWidthLabel.Size = new Size(64, 15);
        lineWidthLabel.Text = "Line width";
        lineWidthLabel.TextAlign = ContentAlignment.TopRight;
        nudLineWidth.Location = new Point(162, 6);
        nudLineWidth.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
        nudLineWidth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        nudLineWidth.Size = new Size(40, 20);
        nudLineWidth.TabIndex = 0;
        nudLineWidth.Value = new decimal(new int[] { 1, 0, 0, 0 });
        nudLineWidth.ValueChanged += new EventHandler(nudLineWidth_ValueChanged);
        chkFill.AutoSize = true;
        chkFill.Location = new Point(208, 8);
        chkFill.Size = new Size(45, 17);
        chkFill.TabIndex = 1;
        chkFill.Text = "Fill";
        chkFill.UseVisualStyleBackColor = true;
        chkFill.CheckedChanged += new EventHandler(chkFill_CheckedChanged);
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(258, 32);
        ControlBox = false;
        Controls.Add(chkFill);
        Controls.Add(nudLineWidth);
        Controls.Add(lineWidthLabel);
        Controls.Add(picColor);
        Controls.Add(colorLabel);
        FormBorderStyle = FormBorderStyle.None;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.Manual;
        Text = "Shape";
        ((ISupportInitialize)picColor).EndInit();
        ((ISupportInitialize)nudLineWidth).EndInit();
        ResumeLayout(false);
    }

    public void LoadShape(uint shapeId)
    {
        this.shapeId = shapeId;
        IntPtr paramsPtr = Core.BreakpointApi.GetElementParams(shapeId);
        if (paramsPtr == IntPtr.Zero)
        {
            Core.ErrorReporter.ReportLastError();
            return;
        }
        shapeParams = (ShapeParamStruct)Marshal.PtrToStructure(paramsPtr, typeof(ShapeParamStruct));
        initializing = true;
        picColor.BackColor = Color.FromArgb((int)shapeParams.Color | -16777216);
        Core.SetNumericValue(nudLineWidth, shapeParams.LineWidth);
        chkFill.Checked = shapeParams.Fill != 0;
        initializing = false;
    }

    private void SaveShape()
    {
        if (initializing)
        {
            return;
        }
        Core.BusyState.SaveUndoState();
        mainForm.SetModified(true);
        IntPtr paramsPtr = Core.StructToHGlobal(shapeParams);
        Core.BreakpointApi.SetElementParams(shapeId, paramsPtr);
        Marshal.FreeHGlobal(paramsPtr);
        mainForm.RefreshView();
    }

    private void picColor_Click(object sender, EventArgs e)
    {
        Core.ColorPicker.Color = picColor.BackColor;
        if (Core.ColorPicker.ShowDialog() == DialogResult.OK)
        {
            picColor.BackColor = Core.ColorPicker.Color;
            shapeParams.Color = (uint)(Core.ColorPicker.Color.ToArgb() & 0x00FFFFFF);
            SaveShape();
        }
    }

    private void nudLineWidth_ValueChanged(object sender, EventArgs e)
    {
        shapeParams.LineWidth = (byte)nudLineWidth.Value;
        SaveShape();
    }

    private void chkFill_CheckedChanged(object sender, EventArgs e)
    {
        shapeParams.Fill = (byte)(chkFill.Checked ? 1 : 0);
        SaveShape();
    }

    [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Unicode)]
    public struct ShapeParamStruct
    {
        public uint Color;
        public byte LineWidth;
        public byte Fill;
        public ushort Reserved;
    }
}
