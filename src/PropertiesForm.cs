using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public sealed class PropertiesForm : Form
{
    private Label nameLabel;
    private Label kindLabel;
    private Label fieldsLabel;
    private Label startLabel;
    private TextBox startBox;
    private Button okButton;
    private Button cancelButton;
    private uint source;
    private Core.DeviceTable.ChannelInfo info;

    public PropertiesForm()
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        nameLabel = new Label();
        kindLabel = new Label();
        fieldsLabel = new Label();
        startLabel = new Label();
        startBox = new TextBox();
        okButton = new Button();
        cancelButton = new Button();
        SuspendLayout();
        nameLabel.Location = new Point(12, 9);
        nameLabel.Size = new Size(300, 17);
        kindLabel.Location = new Point(12, 29);
        kindLabel.Size = new Size(300, 17);
        fieldsLabel.Location = new Point(12, 49);
        fieldsLabel.Size = new Size(300, 17);
        startLabel.Location = new Point(12, 75);
        startLabel.Size = new Size(150, 17);
        startLabel.Text = "Starts in the project at:";
        startBox.Location = new Point(170, 72);
        startBox.Size = new Size(142, 20);
        startBox.TabIndex = 0;
        okButton.DialogResult = DialogResult.OK;
        okButton.Location = new Point(156, 102);
        okButton.Size = new Size(75, 23);
        okButton.TabIndex = 1;
        okButton.Text = "OK";
        okButton.UseVisualStyleBackColor = true;
        okButton.Click += new EventHandler(OnOkClick);
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.Location = new Point(237, 102);
        cancelButton.Size = new Size(75, 23);
        cancelButton.TabIndex = 2;
        cancelButton.Text = "Cancel";
        cancelButton.UseVisualStyleBackColor = true;
        AcceptButton = okButton;
        CancelButton = cancelButton;
        ClientSize = new Size(324, 137);
        Controls.Add(cancelButton);
        Controls.Add(okButton);
        Controls.Add(startBox);
        Controls.Add(startLabel);
        Controls.Add(fieldsLabel);
        Controls.Add(kindLabel);
        Controls.Add(nameLabel);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Input properties";
        ResumeLayout(false);
    }

    public void LoadChannel(uint source)
    {
        this.source = source;
        info = (Core.DeviceTable.ChannelInfo)Marshal.PtrToStructure(Core.DeviceTable.GetChannelInfo(source), typeof(Core.DeviceTable.ChannelInfo));
        nameLabel.Text = "Name: " + Core.CharsToString(info.Name);
        kindLabel.Text = "Type: " + Core.DeviceTable.KindNames[info.Kind];
        fieldsLabel.Text = "Fields: " + info.ArraySize;
        startBox.Text = Core.ValueFormatter.FormatTime(info.StartOffset);
        ActiveControl = startBox;
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        if (startBox.Text != Core.ValueFormatter.FormatTime(info.StartOffset))
            info.StartOffset = Core.ValueFormatter.ParseTime(startBox.Text);
        Core.DeviceTable.SetChannelInfo(source, ref info);
    }
}
