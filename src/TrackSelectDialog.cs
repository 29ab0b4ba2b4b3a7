using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public sealed class TrackSelectDialog : Form
{
    private Label nameLabel;
    private Label startLabel;
    private TextBox startBox;
    private Label offsetLabel;
    private TextBox offsetBox;
    private Label nowLabel;
    private Button syncButton;
    private Button okButton;
    private Button cancelButton;
    private MainForm uiHost;
    private uint source;
    private float now;
    private Core.DeviceTable.ChannelInfo info;

    public TrackSelectDialog(MainForm parent)
    {
        InitializeComponent();
        uiHost = parent;
    }

    private void InitializeComponent()
    {
        nameLabel = new Label();
        startLabel = new Label();
        startBox = new TextBox();
        offsetLabel = new Label();
        offsetBox = new TextBox();
        nowLabel = new Label();
        syncButton = new Button();
        okButton = new Button();
        cancelButton = new Button();
        SuspendLayout();
        nameLabel.Location = new Point(12, 9);
        nameLabel.Size = new Size(300, 17);
        startLabel.Location = new Point(12, 35);
        startLabel.Size = new Size(150, 17);
        startLabel.Text = "Starts in the project at:";
        startBox.Location = new Point(170, 32);
        startBox.Size = new Size(142, 20);
        startBox.TabIndex = 0;
        startBox.Leave += new EventHandler(OnApply);
        offsetLabel.Location = new Point(12, 61);
        offsetLabel.Size = new Size(150, 17);
        offsetLabel.Text = "Data time at its start:";
        offsetBox.Location = new Point(170, 58);
        offsetBox.Size = new Size(142, 20);
        offsetBox.TabIndex = 1;
        offsetBox.Leave += new EventHandler(OnApply);
        nowLabel.Location = new Point(12, 87);
        nowLabel.Size = new Size(300, 17);
        syncButton.Location = new Point(12, 112);
        syncButton.Size = new Size(100, 23);
        syncButton.TabIndex = 2;
        syncButton.Text = "Start here";
        syncButton.UseVisualStyleBackColor = true;
        syncButton.Click += new EventHandler(OnSyncClick);
        okButton.DialogResult = DialogResult.OK;
        okButton.Location = new Point(156, 112);
        okButton.Size = new Size(75, 23);
        okButton.TabIndex = 3;
        okButton.Text = "OK";
        okButton.UseVisualStyleBackColor = true;
        okButton.Click += new EventHandler(OnApply);
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.Location = new Point(237, 112);
        cancelButton.Size = new Size(75, 23);
        cancelButton.TabIndex = 4;
        cancelButton.Text = "Cancel";
        cancelButton.UseVisualStyleBackColor = true;
        AcceptButton = okButton;
        CancelButton = cancelButton;
        ClientSize = new Size(324, 147);
        Controls.Add(cancelButton);
        Controls.Add(okButton);
        Controls.Add(syncButton);
        Controls.Add(nowLabel);
        Controls.Add(offsetBox);
        Controls.Add(offsetLabel);
        Controls.Add(startBox);
        Controls.Add(startLabel);
        Controls.Add(nameLabel);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Synchronise input";
        ResumeLayout(false);
    }

    public void SetTrack(uint source, float now)
    {
        this.source = source;
        this.now = now;
        info = (Core.DeviceTable.ChannelInfo)Marshal.PtrToStructure(Core.DeviceTable.GetChannelInfo(source), typeof(Core.DeviceTable.ChannelInfo));
        nameLabel.Text = Core.CharsToString(info.Name);
        ShowValues();
        ActiveControl = startBox;
    }

    private void ShowValues()
    {
        startBox.Text = Core.ValueFormatter.FormatTime(info.StartOffset);
        offsetBox.Text = Core.ValueFormatter.FormatTime(info.DataOffset);
        nowLabel.Text = "Data time at " + Core.ValueFormatter.FormatTime(now) + ": " + Core.ValueFormatter.FormatTime(now - info.StartOffset + info.DataOffset);
    }

    private void Store()
    {
        Core.DeviceTable.SetChannelInfo(source, ref info);
        ShowValues();
        uiHost.RefreshView();
    }

    private void OnApply(object sender, EventArgs e)
    {
        if (startBox.Text != Core.ValueFormatter.FormatTime(info.StartOffset))
            info.StartOffset = Core.ValueFormatter.ParseTime(startBox.Text);
        if (offsetBox.Text != Core.ValueFormatter.FormatTime(info.DataOffset))
            info.DataOffset = Core.ValueFormatter.ParseTime(offsetBox.Text);
        Store();
    }

    private void OnSyncClick(object sender, EventArgs e)
    {
        info.StartOffset = now;
        Store();
    }
}

