/*
 * Lists the channels of kind 4 and shows one row per lap for the chosen channel. A sorted combo
 * box holds one fixed item meaning none, followed by each such channel's name. The list box below
 * shows, for each lap, the difference between consecutive ResolveValue results, formatted by
 * Core.ValueFormatter.FormatTime. selectedChannel holds the choice, with 0xff meaning none, and
 * the updating flag stops the event handlers from reacting while code fills the controls. Picking
 * a row stops Core.PlaybackEngine and moves MainForm.CurrentTime to that row's start.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public sealed class ValueTableForm : Form {
    private System.ComponentModel.IContainer components;
    private Label label;
    private Button syncButton;
    private ComboBox comboBox;
    private ListBox listBox;
    private MainForm uiHost;
    /// <summary>
    /// True while code fills the controls; both SelectedIndexChanged handlers return at once while
    /// it is set.
    /// </summary>
    private bool updating;
    /// <summary>
    /// 0xff means no channel; in that state UpdateLabelColor paints the label red.
    /// </summary>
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
        syncButton = new System.Windows.Forms.Button();
        comboBox = new System.Windows.Forms.ComboBox();
        listBox = new System.Windows.Forms.ListBox();
        SuspendLayout();
        label.Location = new System.Drawing.Point(2, 9);
        label.Name = ResourceStrings.LoadStringResource(1183636357);
        label.Size = new System.Drawing.Size(39, 17);
        label.TabIndex = 6;
        label.Text = ResourceStrings.LoadStringResource(1183625680);
        label.TextAlign = System.Drawing.ContentAlignment.TopRight;
        syncButton.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
        syncButton.Location = new System.Drawing.Point(205, 5);
        syncButton.Name = ResourceStrings.LoadStringResource(1183636098);
        syncButton.Size = new System.Drawing.Size(49, 23);
        syncButton.TabIndex = 8;
        syncButton.Text = ResourceStrings.LoadStringResource(1183636113);
        syncButton.UseVisualStyleBackColor = true;
        syncButton.Click += new System.EventHandler(OnSyncClick);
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
        Controls.Add(syncButton);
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
        Load += new System.EventHandler(OnFormLoad);
        Resize += new System.EventHandler(OnFormResize);
        ResumeLayout(false);
    }

    private void OnFormLoad(object sender, EventArgs e) {
        OnFormResize(null, null);
    }

    /// <summary>
    /// Stretches the list box with equal left and right margins and a ScaleHeight(4) gap at the
    /// bottom; with the 259-wide client and Left 5, the width is 249. OnFormLoad calls this with
    /// null arguments, which it never reads.
    /// </summary>
    private void OnFormResize(object sender, EventArgs e) {
        listBox.Width = ClientRectangle.Width - (listBox.Left * 2);
        listBox.Height = ClientRectangle.Height - (listBox.Top + uiHost.ScaleHeight(4));
    }

    /// <summary>
    /// Falls back to the first channel of kind 4 when given 0xff or a channel of another kind; if
    /// no such channel exists, the given value is kept.
    /// </summary>
    public void SelectChannel(uint channel) {
        selectedChannel = channel;
        if ((selectedChannel == 0xff) || (Core.DeviceTable.GetChannelKind(selectedChannel) != 4)) {
            uint count = Core.DeviceTable.GetChannelCount();
            for (uint i = 0; i < count; i++) {
                uint kind = Core.DeviceTable.GetChannelKind(i);
                if (kind == 4) {
                    selectedChannel = i;
                    break;
                }
            }
        }

        RefreshChannels();
    }

    /// <summary>
    /// Rebuilds the combo box from the channel table: the fixed item first, then the name of each
    /// channel of kind 4, recording the name that matches selectedChannel. updating stays true
    /// until the end, so setting SelectedItem here does not run OnSelectionChanged.
    /// </summary>
    public void RefreshChannels() {
        updating = true;
        comboBox.Items.Clear();
        comboBox.Items.Add(ResourceStrings.LoadStringResource(1183627446));

        IntPtr ptr;

        Core.DeviceTable.ChannelInfo info;
        uint channel;

        string name;
        string currentMenuText = string.Empty;
        for (channel = 0; channel < Core.DeviceTable.GetChannelCount(); channel += 1) {
            ptr = Core.DeviceTable.GetChannelInfo(channel);
            if (!(ptr == IntPtr.Zero)) {
                info = (Core.DeviceTable.ChannelInfo) Marshal.PtrToStructure(ptr, typeof(Core.DeviceTable.ChannelInfo));
                if (info.Kind == 4) {
                    name = Core.CharsToString(info.Name);
                    comboBox.Items.Add(name);
                    if (channel == selectedChannel) {
                        currentMenuText = name;
                    }
                }
            }
        }

        // For 0xff the fixed first item is selected instead of a channel name.
        if (selectedChannel == 0xff) {
            currentMenuText = ResourceStrings.LoadStringResource(1183627446);
        }

        comboBox.SelectedItem = currentMenuText;
        UpdateLabelColor();
        RefreshValues();
        updating = false;
    }

    private void UpdateLabelColor() {
        if (selectedChannel == 0xff) {
            label.ForeColor = Color.Red;
        } else {
            label.ForeColor = SystemColors.ControlText;
        }
    }

    /// <summary>
    /// Saves and restores updating rather than clearing it, so a call from RefreshChannels leaves
    /// the flag set until that caller finishes.
    /// </summary>
    public void RefreshValues() {
        bool wasUpdating = updating;
        updating = true;
        listBox.Items.Clear();
        if ((selectedChannel != 0xff) && (Core.DeviceTable.GetChannelKind(selectedChannel) == 4)) {
            // ResolveValue with 7 gives the lap count, truncated to int; with 8 and index k it
            // gives a value, and row k shows value(k+1) minus the previous row's value (0 for row
            // 0). A count of 2 produces rows for laps 0 and 1, then a closing row for lap 2.
            int numberOfLaps = (int) Core.FieldResolver.ResolveValue(selectedChannel, 0f, 1, 7);
            int lap = 0;
            float lastTime = 0f;
            while (lap <= (numberOfLaps + 1)) {
                string lapText;
                // The prefix resource is chosen by whether lap has one digit, two digits or more.
                if (lap < 10) {
                    lapText = ResourceStrings.LoadStringResource(1183582309) + Convert.ToString(lap);
                } else if (lap < 100) {
                    lapText = ResourceStrings.LoadStringResource(1183582314) + Convert.ToString(lap);
                } else {
                    lapText = Convert.ToString(lap);
                }

                // Reaching the count adds a closing row without a value and ends the loop, so for
                // any count of -1 or more exactly one closing row is added.
                if (lap >= numberOfLaps) {
                    listBox.Items.Add(ResourceStrings.LoadStringResource(1183582322) + lapText + ResourceStrings.LoadStringResource(1183582329));
                    break;
                }

                float lapEnd = (float) Core.FieldResolver.ResolveValue(selectedChannel, (lap + 1), 1, 8);
                listBox.Items.Add(ResourceStrings.LoadStringResource(1183582322) + lapText + ResourceStrings.LoadStringResource(1183583132) + Core.ValueFormatter.FormatTime(lapEnd - lastTime) + ResourceStrings.LoadStringResource(1183587700));
                lastTime = lapEnd;
                lap++;
            }
        }

        updating = wasUpdating;
    }

    private void OnSelectionChanged(object sender, EventArgs e) {
        if (updating) {
            return;
        }

        if (comboBox.SelectedItem != null) {
            // FindChannel's result is cast to byte, keeping only its low 8 bits, so the stored
            // value lies in 0..255.
            selectedChannel = (byte) Core.DeviceTable.FindChannel(comboBox.SelectedItem.ToString());
        } else {
            selectedChannel = 0xff;
        }

        UpdateLabelColor();
        RefreshValues();
    }

    private void OnSyncClick(object sender, EventArgs e) {
        uiHost.ShowSyncDialog(selectedChannel);
    }

    private void OnListBoxSelectionChanged(object sender, EventArgs e) {
        if (updating) {
            return;
        }

        if (listBox.SelectedItem == null) {
            return;
        }

        // Row i is queried at index i, one less than the index that gave row i its end value.
        float time = (float) Core.FieldResolver.ResolveValue(selectedChannel, listBox.SelectedIndex, 1, 8);
        IntPtr ptr = Core.DeviceTable.GetChannelInfo(selectedChannel);
        if (ptr == IntPtr.Zero) {
            return;
        }

        Core.DeviceTable.ChannelInfo info = (Core.DeviceTable.ChannelInfo) Marshal.PtrToStructure(ptr, typeof(Core.DeviceTable.ChannelInfo));
        // Converts by subtracting DataOffset, adding StartOffset and clamping at 0; for example,
        // 12 with DataOffset 5 and StartOffset 2 gives 9.
        time = (time - info.DataOffset) + info.StartOffset;
        if (time < 0f) {
            time = 0f;
        }

        // Playback is stopped before CurrentTime is set and the view is redrawn.
        Core.PlaybackEngine.Stop();
        uiHost.CurrentTime = time;
        uiHost.RefreshView();
    }

    /// <summary>
    /// F5 in the combo box, or in the list box through OnKeyDown2, rebuilds the channel list, which
    /// also refreshes the values.
    /// </summary>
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
