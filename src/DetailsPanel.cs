using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public sealed class DetailsPanel : Form
{
    private System.ComponentModel.IContainer components;
    private ComboBox sourceCombo;
    private ListView fieldList;
    private ColumnHeader nameColumn;
    private ColumnHeader valueColumn;
    private Timer refreshTimer;
    private MainForm uiHost;
    private uint source = 0xff;
    private bool updating;

    public DetailsPanel(MainForm parent)
    {
        InitializeComponent();
        uiHost = parent;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        sourceCombo = new ComboBox();
        fieldList = new ListView();
        nameColumn = new ColumnHeader();
        valueColumn = new ColumnHeader();
        refreshTimer = new Timer(components);
        SuspendLayout();
        sourceCombo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        sourceCombo.DropDownStyle = ComboBoxStyle.DropDownList;
        sourceCombo.Location = new Point(5, 5);
        sourceCombo.Size = new Size(250, 21);
        sourceCombo.TabIndex = 0;
        sourceCombo.SelectedIndexChanged += new EventHandler(OnSourceChanged);
        nameColumn.Text = "Field";
        nameColumn.Width = 130;
        valueColumn.Text = "Value";
        valueColumn.Width = 95;
        fieldList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        fieldList.Columns.AddRange(new ColumnHeader[] { nameColumn, valueColumn });
        fieldList.FullRowSelect = true;
        fieldList.Location = new Point(5, 32);
        fieldList.Size = new Size(250, 250);
        fieldList.TabIndex = 1;
        fieldList.View = View.Details;
        refreshTimer.Enabled = true;
        refreshTimer.Interval = 250;
        refreshTimer.Tick += new EventHandler(OnRefreshTick);
        ClientSize = new Size(260, 287);
        Controls.Add(fieldList);
        Controls.Add(sourceCombo);
        FormBorderStyle = FormBorderStyle.SizableToolWindow;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.Manual;
        Text = "Input values";
        ResumeLayout(false);
    }

    public void LoadChannel(uint source)
    {
        if (source == 0xff)
            source = 0;
        this.source = source;
        updating = true;
        sourceCombo.Items.Clear();
        uint count = Core.DeviceTable.GetChannelCount();
        for (uint i = 0; i < count; i++)
            sourceCombo.Items.Add(Core.DeviceTable.GetName(i));
        sourceCombo.SelectedItem = Core.DeviceTable.GetName(source);
        updating = false;
        fieldList.Items.Clear();
        IntPtr ptr = Core.DeviceTable.GetChannelInfo(source);
        if (ptr == IntPtr.Zero)
            return;
        Core.DeviceTable.ChannelInfo info = (Core.DeviceTable.ChannelInfo)Marshal.PtrToStructure(ptr, typeof(Core.DeviceTable.ChannelInfo));
        for (uint i = 0; i < info.ArraySize; i++)
            fieldList.Items.Add(Core.FieldResolver.GetFieldName(source, i, 1)).SubItems.Add(string.Empty);
        OnRefreshTick(null, null);
    }

    private void OnSourceChanged(object sender, EventArgs e)
    {
        if (!updating)
            LoadChannel((uint)sourceCombo.SelectedIndex);
    }

    private void OnRefreshTick(object sender, EventArgs e)
    {
        if (!Visible)
            return;
        IntPtr ptr = Core.DeviceTable.GetChannelInfo(source);
        if (ptr == IntPtr.Zero)
            return;
        Core.DeviceTable.ChannelInfo info = (Core.DeviceTable.ChannelInfo)Marshal.PtrToStructure(ptr, typeof(Core.DeviceTable.ChannelInfo));
        float time = uiHost.CurrentTime - info.StartOffset + info.DataOffset;
        for (int i = 0; i < fieldList.Items.Count; i++)
            fieldList.Items[i].SubItems[1].Text = Core.FieldResolver.ResolveValue(source, time, (uint)i, 0).ToString("0.###");
    }
}
