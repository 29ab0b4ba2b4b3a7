using System;
using System.Drawing;
using System.Windows.Forms;

public sealed class CommandForm : Form
{
    private ListBox kindList;
    private Button okButton;
    private Button cancelButton;
    private byte source;
    public uint ResultCode = uint.MaxValue;

    public CommandForm(MainForm parent)
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        kindList = new ListBox();
        okButton = new Button();
        cancelButton = new Button();
        SuspendLayout();
        kindList.FormattingEnabled = true;
        kindList.Location = new Point(12, 12);
        kindList.Size = new Size(200, 238);
        kindList.TabIndex = 0;
        kindList.DoubleClick += new EventHandler(OnOkClick);
        okButton.Location = new Point(56, 258);
        okButton.Size = new Size(75, 23);
        okButton.TabIndex = 1;
        okButton.Text = "OK";
        okButton.UseVisualStyleBackColor = true;
        okButton.Click += new EventHandler(OnOkClick);
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.Location = new Point(137, 258);
        cancelButton.Size = new Size(75, 23);
        cancelButton.TabIndex = 2;
        cancelButton.Text = "Cancel";
        cancelButton.UseVisualStyleBackColor = true;
        AcceptButton = okButton;
        CancelButton = cancelButton;
        ClientSize = new Size(224, 293);
        Controls.Add(cancelButton);
        Controls.Add(okButton);
        Controls.Add(kindList);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Add object";
        ResumeLayout(false);
    }

    public void PopulateEntries(byte source)
    {
        this.source = source;
        ResultCode = uint.MaxValue;
        kindList.Items.Clear();
        int count = Core.getNumRaces();
        for (uint k = 1; k <= count; k++)
            kindList.Items.Add(Core.BreakpointApi.GetKindName(k));
        kindList.SelectedIndex = 0;
        ActiveControl = kindList;
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        ResultCode = Core.BreakpointApi.Add((uint)kindList.SelectedIndex + 1, source);
        if (ResultCode == uint.MaxValue)
            Core.ErrorReporter.ReportLastError();
        DialogResult = DialogResult.OK;
    }
}
