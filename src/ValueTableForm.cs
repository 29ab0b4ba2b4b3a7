using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public sealed class ValueTableForm : Form {
    private System.ComponentModel.IContainer components;
    private Label label;
    private Button button;
    private ComboBox comboBox;
    private ListBox listBox;
    private MainForm uiHost;
    private bool updating;
    public uint selectedChannel = 0xff;

    public ValueTableForm(MainForm parent) {
        uiHost = parent;
        InitializeComponent();
    }
    protected override void Dispose(bool disposing) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent() {
        label = new System.Windows.Forms.Label();
        button = new System.Windows.Forms.Button();
        comboBox = new System.Windows.Forms.ComboBox();
        listBox = new System.Windows.Forms.ListBox();
        SuspendLayout();
        label.Location = new System.Drawing.Point(2, 9);
        label.Name = ResourceStrings.LoadStringResource(1183636357);
        label.Size = new System.Drawing.Size(39, 17);
        label.TabIndex = 6;
        label.Text = ResourceStrings.LoadStringResource(1183625680);
        label.TextAlign = System.Drawing.ContentAlignment.TopRight;
        button.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
        button.Location = new System.Drawing.Point(205, 5);
        button.Name = ResourceStrings.LoadStringResource(1183636098);
        button.Size = new System.Drawing.Size(49, 23);
        button.TabIndex = 8;
        button.Text = ResourceStrings.LoadStringResource(1183636113);
        button.UseVisualStyleBackColor = true;
        button.Click += new System.EventHandler(OnButtonClick);
        comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        comboBox.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
        comboBox.FormattingEnabled = true;
        comboBox.Items.AddRange(new object[] {ResourceStrings.LoadStringResource(1183627446)});
        comboBox.Location = new System.Drawing.Point(47, 6);
        comboBox.Name = ResourceStrings.LoadStringResource(1183636399);
        comboBox.Size = new System.Drawing.Size(152, 21);
        comboBox.Sorted = true;
        comboBox.TabIndex = 7;
        comboBox.SelectedIndexChanged += new System.EventHandler(OnSelectionChanged);
        comboBox.KeyDown += new System.Windows.Forms.KeyEventHandler(OnKeyDown);
        listBox.FormattingEnabled = true;
        listBox.Location = new System.Drawing.Point(5, 33);
        listBox.Name = ResourceStrings.LoadStringResource(1183582259);
        listBox.Size = new System.Drawing.Size(249, 212);
        listBox.TabIndex = 9;
        listBox.SelectedIndexChanged += new System.EventHandler(OnListBoxSelectionChanged);
        listBox.KeyDown += new System.Windows.Forms.KeyEventHandler(OnKeyDown2);
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(259, 248);
        Controls.Add(listBox);
        Controls.Add(button);
        Controls.Add(comboBox);
        Controls.Add(label);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
        MaximizeBox = false;
        MinimizeBox = false;
        MinimumSize = new System.Drawing.Size(275, 200);
        Name = ResourceStrings.LoadStringResource(1183582277);
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        Text = ResourceStrings.LoadStringResource(1183582290);
        Load += new System.EventHandler(OnFormShown);
        Resize += new System.EventHandler(resizeFormStuff);
        ResumeLayout(false);
    }

    private void OnFormShown(object sender, EventArgs e) {
        resizeFormStuff(null, null);
    }

    private void resizeFormStuff(object sender, EventArgs e) {
        listBox.Width = ClientRectangle.Width - (listBox.Left * 2);
        listBox.Height = ClientRectangle.Height - (listBox.Top + uiHost.ScaleHeight(4));
    }

    public void SelectChannel(uint entry) {
        selectedChannel = entry;
        if ((selectedChannel == 0xff) || (Core.DeviceTable.GetChannelKind(selectedChannel) != 4)) {
            uint num = Core.DeviceTable.GetChannelCount();
            for (uint i = 0; i < num; i++) {
                uint num4 = Core.DeviceTable.GetChannelKind(i);
                if (num4 == 4) {
                    selectedChannel = i;
                    break;
                }
            }
        }

        RefreshChannels();
    }

    public void RefreshChannels() {
        updating = true;
        comboBox.Items.Clear();
        comboBox.Items.Add(ResourceStrings.LoadStringResource(1183627446));

        IntPtr ptr;

        Core.DeviceTable.ChannelInfo container;
        uint num;

        string str2;
        string currentMenuText = string.Empty;
        for (num = 0; num < Core.DeviceTable.GetChannelCount(); num += 1) {
            ptr = Core.DeviceTable.GetChannelInfo(num);
            if (!(ptr == IntPtr.Zero)) {
                container = (Core.DeviceTable.ChannelInfo) Marshal.PtrToStructure(ptr, typeof(Core.DeviceTable.ChannelInfo));
                if (container.Kind == 4) {
                    str2 = Core.CharsToString(container.Name);
                    comboBox.Items.Add(str2);
                    if (num == selectedChannel) {
                        currentMenuText = str2;
                    }
                }
            }
        }

        if (selectedChannel == 0xff) {
            currentMenuText = ResourceStrings.LoadStringResource(1183627446);
        }

        comboBox.SelectedItem = currentMenuText;
        UpdateGUIsub();
        RefreshValues();
        updating = false;
    }

    private void UpdateGUIsub() {
        if (selectedChannel == 0xff) {
            label.ForeColor = Color.Red;
        } else {
            label.ForeColor = SystemColors.ControlText;
        }
    }

    public void RefreshValues() {
        bool wasUpdating = updating;
        updating = true;
        listBox.Items.Clear();
        if ((selectedChannel != 0xff) && (Core.DeviceTable.GetChannelKind(selectedChannel) == 4)) {
            int numberOfLaps = (int) Core.FieldResolver.ResolveValue(selectedChannel, 0f, 1, 7);
            int num3 = 0;
            float lastTime = 0f;
            while (num3 <= (numberOfLaps + 1)) {
                string str;
                if (num3 < 10) {
                    str = ResourceStrings.LoadStringResource(1183582309) + Convert.ToString(num3);
                } else if (num3 < 100) {
                    str = ResourceStrings.LoadStringResource(1183582314) + Convert.ToString(num3);
                } else {
                    str = Convert.ToString(num3);
                }

                if (num3 >= numberOfLaps) {
                    listBox.Items.Add(ResourceStrings.LoadStringResource(1183582322) + str + ResourceStrings.LoadStringResource(1183582329));
                    break;
                }

                float num7 = (float) Core.FieldResolver.ResolveValue(selectedChannel, (num3 + 1), 1, 8);
                listBox.Items.Add(ResourceStrings.LoadStringResource(1183582322) + str + ResourceStrings.LoadStringResource(1183583132) + Core.ValueFormatter.FormatTime(num7 - lastTime) + ResourceStrings.LoadStringResource(1183587700));
                lastTime = num7;
                num3++;
            }
        }

        updating = wasUpdating;
    }

    private void OnSelectionChanged(object sender, EventArgs e) {
        if (updating) {
            return;
        }

        if (comboBox.SelectedItem != null) {
            selectedChannel = (byte) Core.DeviceTable.FindChannel(comboBox.SelectedItem.ToString());
        } else {
            selectedChannel = 0xff;
        }

        UpdateGUIsub();
        RefreshValues();
    }

    private void OnButtonClick(object sender, EventArgs e) {
        uiHost.ShowSyncDialog(selectedChannel);
    }

    private void OnListBoxSelectionChanged(object sender, EventArgs e) {
        if (updating) {
            return;
        }

        if (listBox.SelectedItem == null) {
            return;
        }

        float num2 = (float) Core.FieldResolver.ResolveValue(selectedChannel, listBox.SelectedIndex, 1, 8);
        IntPtr ptr = Core.DeviceTable.GetChannelInfo(selectedChannel);
        if (ptr == IntPtr.Zero) {
            return;
        }

        Core.DeviceTable.ChannelInfo container = (Core.DeviceTable.ChannelInfo) Marshal.PtrToStructure(ptr, typeof(Core.DeviceTable.ChannelInfo));
        num2 = (num2 - container.DataOffset) + container.StartOffset;
        if (num2 < 0f) {
            num2 = 0f;
        }

        Core.PlaybackEngine.Stop();
        uiHost.CurrentTime = num2;
        uiHost.RefreshView();
    }

    void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
        if (e.KeyCode == Keys.F5) {
            RefreshChannels();
        }
    }

    void OnKeyDown2(object sender, System.Windows.Forms.KeyEventArgs e) {
        if (e.KeyCode == Keys.F5) {
            RefreshChannels();
        }
    }
}
