/*
 * A borderless editor form for one entry of the breakpoint core. LoadRecord copies the entry's
 * DeviceInfo out of native memory, fills the controls, shows or hides control rows by entry kind,
 * and sets the form height. User edits pass through _CommitChanges, which takes an undo snapshot
 * and marks the project modified before _UpdateVariableFromControls writes the struct back with
 * SetEntry. The shared _blockChanges flag keeps control events from committing while code itself
 * is filling controls. The key list holds the entry's time segments and drives the owner's
 * CurrentTime. The format list imports and exports format files from a per-kind data folder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using EntryKind = Core.BreakpointApi.EntryKind;
using DeviceInfo = Core.BreakpointApi.DeviceInfo;
using ChannelInfo = Core.DeviceTable.ChannelInfo;

/// <summary>
/// Runs as a frameless panel with no control box, taskbar entry or icon, positioned manually, so
/// the owning code places it and reads formHeight to size it.
/// </summary>
public sealed class RecordEditorForm
:   Form
{
    #region Stored refs to the Controls
    /// <summary>
    /// Owns toolTip1 and is released in Dispose.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private Label _nameLabel;
    private Label _valueLabel;
    private Label _typeLabel;
    private ComboBox _valueCombo;
    private TextBox _nameEdit;
    private ToolTip toolTip1;
    private CheckBox _enableCheck;
    private Button _setButton;
    private Label _kindLabel;
    private Label _formatLabel;
    private OpenFileDialog openFileDialog1;
    private SaveFileDialog saveFileDialog1;
    private Button _saveFormatButton;
    private ComboBox _formatCombo;
    private Label _keyLabel;
    private ComboBox _keyCombo;
    private Button _addKeyButton;
    private Button _deleteKeyButton;
    private Button _imageButton;
    #endregion

    #region Internal State
    /// <summary>
    /// While true, every control event handler returns before committing, so programmatic changes
    /// to Checked, Text or SelectedItem are not written back to the entry.
    /// </summary>
    bool _blockChanges;
    /// <summary>
    /// Reset to Blank on each load and only replaced by info.Kind when the entry is found.
    /// </summary>
    EntryKind _currentKind;
    MainForm _owner;
    DeviceHostForm _host;
    /// <summary>
    /// The height LoadRecord picks for the visible rows; it is public so the owner can lay out
    /// around this form.
    /// </summary>
    public int formHeight;
    /// <summary>
    /// Passed to ImportFormat. LoadRecord sets it to 1 for TrackMap, DataPlot, VideoClip and
    /// StillImage, and to 0 for every other kind.
    /// </summary>
    uint _formatFlags;
    /// <summary>
    /// uint.MaxValue means no entry is loaded; GetDeviceInfo failures for this value are not
    /// reported as errors.
    /// </summary>
    uint _currentEntry = uint.MaxValue;
    /// <summary>
    /// uint.MaxValue stands for the first segment, the one before key 0, which appears as row 0 of
    /// the key list.
    /// </summary>
    uint _currentKey = uint.MaxValue;
    /// <summary>
    /// Subfolder name handed to AppHelper.GetDataFolder for scanning, importing and exporting
    /// formats; chosen per kind in LoadRecord.
    /// </summary>
    string _formatFolder = string.Empty;
    /// <summary>
    /// The entry's stored format name as last read by _FillFormatList; it preselects the format
    /// list and seeds the file dialogs' default name.
    /// </summary>
    string _formatName = string.Empty;
    #endregion

    /// <summary>
    /// Only stores the two collaborators; nothing is loaded until LoadRecord is called.
    /// </summary>
    public RecordEditorForm(MainForm owner, DeviceHostForm host)
    {
        _owner = owner;
        _host = host;
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. Control names, texts, fonts and tooltips come from ResourceStrings. The
    /// name box commits on Leave and on Return/Enter/F5. The enable box, value list and format list
    /// commit through their change events. The enable box's handler is attached after Checked is
    /// set, so construction does not fire it.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this._nameLabel = new System.Windows.Forms.Label();
        this._valueLabel = new System.Windows.Forms.Label();
        this._typeLabel = new System.Windows.Forms.Label();
        this._valueCombo = new System.Windows.Forms.ComboBox();
        this._nameEdit = new System.Windows.Forms.TextBox();
        this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
        this._enableCheck = new System.Windows.Forms.CheckBox();
        this._setButton = new System.Windows.Forms.Button();
        this._saveFormatButton = new System.Windows.Forms.Button();
        this._formatCombo = new System.Windows.Forms.ComboBox();
        this._keyLabel = new System.Windows.Forms.Label();
        this._keyCombo = new System.Windows.Forms.ComboBox();
        this._addKeyButton = new System.Windows.Forms.Button();
        this._deleteKeyButton = new System.Windows.Forms.Button();
        this._kindLabel = new System.Windows.Forms.Label();
        this._formatLabel = new System.Windows.Forms.Label();
        this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
        this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
        this._imageButton = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // _nameLabel
        // 
        this._nameLabel.Location = new System.Drawing.Point(4, 59);
        this._nameLabel.Name = ResourceStrings.LoadStringResource(1183635571);
        this._nameLabel.Size = new System.Drawing.Size(38, 16);
        this._nameLabel.TabIndex = 0;
        this._nameLabel.Text = ResourceStrings.LoadStringResource(1183628451);
        this._nameLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // _valueLabel
        // 
        this._valueLabel.Location = new System.Drawing.Point(4, 111);
        this._valueLabel.Name = ResourceStrings.LoadStringResource(1183636357);
        this._valueLabel.Size = new System.Drawing.Size(38, 16);
        this._valueLabel.TabIndex = 3;
        this._valueLabel.Text = ResourceStrings.LoadStringResource(1183625680);
        this._valueLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // _typeLabel
        // 
        this._typeLabel.Location = new System.Drawing.Point(4, 34);
        this._typeLabel.Name = ResourceStrings.LoadStringResource(1183636368);
        this._typeLabel.Size = new System.Drawing.Size(38, 16);
        this._typeLabel.TabIndex = 2;
        this._typeLabel.Text = ResourceStrings.LoadStringResource(1183625080);
        this._typeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // _valueCombo
        // 
        this._valueCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this._valueCombo.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this._valueCombo.FormattingEnabled = true;
        this._valueCombo.Items.AddRange(new object[] {
        ResourceStrings.LoadStringResource(1183627446)});
        this._valueCombo.Location = new System.Drawing.Point(48, 108);
        this._valueCombo.Name = ResourceStrings.LoadStringResource(1183636399);
        this._valueCombo.Size = new System.Drawing.Size(152, 21);
        this._valueCombo.Sorted = true;
        this._valueCombo.TabIndex = 4;
        this.toolTip1.SetToolTip(this._valueCombo, ResourceStrings.LoadStringResource(1183636410));
        this._valueCombo.SelectedIndexChanged += new System.EventHandler(this._valueCombo_SelectedIndexChanged);
        // 
        // _nameEdit
        // 
        this._nameEdit.Location = new System.Drawing.Point(48, 55);
        this._nameEdit.MaxLength = 64;
        this._nameEdit.Name = ResourceStrings.LoadStringResource(1183636457);
        this._nameEdit.Size = new System.Drawing.Size(175, 20);
        this._nameEdit.TabIndex = 1;
        this._nameEdit.Text = ResourceStrings.LoadStringResource(1183636475);
        this.toolTip1.SetToolTip(this._nameEdit, ResourceStrings.LoadStringResource(1183636254));
        this._nameEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this._EditSetValue);
        this._nameEdit.Leave += new System.EventHandler(this._LostFocusSetValue);
        // 
        // _enableCheck
        // 
        this._enableCheck.AutoSize = true;
        this._enableCheck.Checked = true;
        this._enableCheck.CheckState = System.Windows.Forms.CheckState.Checked;
        this._enableCheck.Location = new System.Drawing.Point(176, 33);
        this._enableCheck.Name = ResourceStrings.LoadStringResource(1183636285);
        this._enableCheck.Size = new System.Drawing.Size(56, 17);
        this._enableCheck.TabIndex = 0;
        this._enableCheck.Text = ResourceStrings.LoadStringResource(1183636301);
        this.toolTip1.SetToolTip(this._enableCheck, ResourceStrings.LoadStringResource(1183636318));
        this._enableCheck.UseVisualStyleBackColor = true;
        this._enableCheck.CheckedChanged += new System.EventHandler(this._CheckChangedEnableChanged);
        // 
        // _setButton
        // 
        this._setButton.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this._setButton.Location = new System.Drawing.Point(206, 107);
        this._setButton.Name = ResourceStrings.LoadStringResource(1183636098);
        this._setButton.Size = new System.Drawing.Size(49, 23);
        this._setButton.TabIndex = 5;
        this._setButton.Text = ResourceStrings.LoadStringResource(1183636113);
        this.toolTip1.SetToolTip(this._setButton, ResourceStrings.LoadStringResource(1183636133));
        this._setButton.UseVisualStyleBackColor = true;
        this._setButton.Click += new System.EventHandler(this._ManualSetClicked);
        // 
        // _saveFormatButton
        // 
        this._saveFormatButton.Location = new System.Drawing.Point(206, 80);
        this._saveFormatButton.Name = ResourceStrings.LoadStringResource(1183623038);
        this._saveFormatButton.Size = new System.Drawing.Size(49, 23);
        this._saveFormatButton.TabIndex = 9;
        this._saveFormatButton.Text = ResourceStrings.LoadStringResource(1183614968);
        this.toolTip1.SetToolTip(this._saveFormatButton, ResourceStrings.LoadStringResource(1183622795));
        this._saveFormatButton.UseVisualStyleBackColor = true;
        this._saveFormatButton.Click += new System.EventHandler(this._SaveFormatClicked);
        // 
        // _formatCombo
        // 
        this._formatCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this._formatCombo.FormattingEnabled = true;
        this._formatCombo.Location = new System.Drawing.Point(48, 81);
        this._formatCombo.Name = ResourceStrings.LoadStringResource(1183636173);
        this._formatCombo.Size = new System.Drawing.Size(152, 21);
        this._formatCombo.TabIndex = 11;
        this.toolTip1.SetToolTip(this._formatCombo, ResourceStrings.LoadStringResource(1183636188));
        this._formatCombo.SelectedIndexChanged += new System.EventHandler(this._FormatSelectionChanged);
        // 
        // _keyLabel
        // 
        this._keyLabel.Cursor = System.Windows.Forms.Cursors.Hand;
        this._keyLabel.Location = new System.Drawing.Point(4, 9);
        this._keyLabel.Name = ResourceStrings.LoadStringResource(1183635969);
        this._keyLabel.Size = new System.Drawing.Size(38, 16);
        this._keyLabel.TabIndex = 12;
        this._keyLabel.Text = ResourceStrings.LoadStringResource(1183635998);
        this._keyLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        this.toolTip1.SetToolTip(this._keyLabel, ResourceStrings.LoadStringResource(1183636002));
        this._keyLabel.Click += new System.EventHandler(this._KeyLabelClicked);
        // 
        // _keyCombo
        // 
        this._keyCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this._keyCombo.FormattingEnabled = true;
        this._keyCombo.Location = new System.Drawing.Point(48, 6);
        this._keyCombo.Name = ResourceStrings.LoadStringResource(1183636055);
        this._keyCombo.Size = new System.Drawing.Size(140, 21);
        this._keyCombo.TabIndex = 13;
        this.toolTip1.SetToolTip(this._keyCombo, ResourceStrings.LoadStringResource(1183636068));
        this._keyCombo.SelectedIndexChanged += new System.EventHandler(this._KeySelectionChanged);
        // 
        // _addKeyButton
        // 
        this._addKeyButton.Location = new System.Drawing.Point(194, 5);
        this._addKeyButton.Name = ResourceStrings.LoadStringResource(1183636881);
        this._addKeyButton.Size = new System.Drawing.Size(38, 23);
        this._addKeyButton.TabIndex = 14;
        this._addKeyButton.Text = ResourceStrings.LoadStringResource(1183636909);
        this.toolTip1.SetToolTip(this._addKeyButton, ResourceStrings.LoadStringResource(1183636915));
        this._addKeyButton.UseVisualStyleBackColor = true;
        this._addKeyButton.Click += new System.EventHandler(this._AddKeyClicked);
        // 
        // _deleteKeyButton
        // 
        this._deleteKeyButton.Font = new System.Drawing.Font(ResourceStrings.LoadStringResource(1183619837), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this._deleteKeyButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this._deleteKeyButton.Location = new System.Drawing.Point(236, 6);
        this._deleteKeyButton.Name = ResourceStrings.LoadStringResource(1183636969);
        this._deleteKeyButton.Size = new System.Drawing.Size(19, 21);
        this._deleteKeyButton.TabIndex = 15;
        this._deleteKeyButton.Text = ResourceStrings.LoadStringResource(1183636736);
        this.toolTip1.SetToolTip(this._deleteKeyButton, ResourceStrings.LoadStringResource(1183636744));
        this._deleteKeyButton.UseVisualStyleBackColor = true;
        this._deleteKeyButton.Click += new System.EventHandler(this._DeleteKeyClicked);
        // 
        // _kindLabel
        // 
        this._kindLabel.Location = new System.Drawing.Point(45, 34);
        this._kindLabel.Name = ResourceStrings.LoadStringResource(1183636815);
        this._kindLabel.Size = new System.Drawing.Size(125, 16);
        this._kindLabel.TabIndex = 6;
        this._kindLabel.Text = ResourceStrings.LoadStringResource(1183619245);
        // 
        // _formatLabel
        // 
        this._formatLabel.Location = new System.Drawing.Point(7, 85);
        this._formatLabel.Name = ResourceStrings.LoadStringResource(1183635847);
        this._formatLabel.Size = new System.Drawing.Size(35, 16);
        this._formatLabel.TabIndex = 7;
        this._formatLabel.Text = ResourceStrings.LoadStringResource(1183635862);
        this._formatLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // _imageButton
        // 
        this._imageButton.Image = ImageResources.GetBitmapOne();
        this._imageButton.Location = new System.Drawing.Point(229, 50);
        this._imageButton.Name = ResourceStrings.LoadStringResource(1183622852);
        this._imageButton.Size = new System.Drawing.Size(25, 25);
        this._imageButton.TabIndex = 16;
        this.toolTip1.SetToolTip(this._imageButton, ResourceStrings.LoadStringResource(1183622903));
        this._imageButton.UseVisualStyleBackColor = true;
        this._imageButton.Click += new System.EventHandler(this._ImageButtonClicked);
        // 
        // RecordEditorForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(258, 133);
        this.ControlBox = false;
        this.Controls.Add(this._imageButton);
        this.Controls.Add(this._deleteKeyButton);
        this.Controls.Add(this._addKeyButton);
        this.Controls.Add(this._keyCombo);
        this.Controls.Add(this._keyLabel);
        this.Controls.Add(this._formatCombo);
        this.Controls.Add(this._saveFormatButton);
        this.Controls.Add(this._formatLabel);
        this.Controls.Add(this._kindLabel);
        this.Controls.Add(this._setButton);
        this.Controls.Add(this._enableCheck);
        this.Controls.Add(this._nameEdit);
        this.Controls.Add(this._valueCombo);
        this.Controls.Add(this._typeLabel);
        this.Controls.Add(this._valueLabel);
        this.Controls.Add(this._nameLabel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = ResourceStrings.LoadStringResource(1183636817);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = ResourceStrings.LoadStringResource(1183636841);
        this.Load += new System.EventHandler(this.RecordEditorForm_Load);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #region LoadRecord
    /// <summary>
    /// Shows the given entry in the editor and adapts the visible controls to its kind
    /// </summary>
    public void LoadRecord(uint entry)
    {
        // When the same entry is reloaded, the format list keeps its items
        // (_FillFormatList(true)); a different entry triggers a fresh folder scan.
        bool sameEntry = false;
        if (entry == _currentEntry)
            sameEntry = true;

        _currentEntry = entry;
        _currentKind = EntryKind.Blank;

        bool found = true;
        DeviceInfo info;
        // Returns a pointer to a native DeviceInfo that is copied into a managed struct below;
        // IntPtr.Zero means the entry could not be read.
        IntPtr ptr = Core.BreakpointApi.GetDeviceInfo(_currentEntry);
        if (ptr == IntPtr.Zero)
        {
            found = false;
            if (_currentEntry != uint.MaxValue)
                Core.ErrorReporter.ReportLastError();
            // Leaves a zeroed struct so that the later reads of info.ChannelIndex still have a
            // value.
            info = default(DeviceInfo);
        }
        else
        {
            info = (DeviceInfo)Marshal.PtrToStructure(ptr, typeof(DeviceInfo));
        }

        // Raised before any control is touched and cleared only at the end of LoadRecord, so no
        // field assignment below causes a write back.
        _blockChanges = true;

        bool showImage = false;

        if (!found)
        {
            _enableCheck.Checked = false;
            _nameEdit.Text = string.Empty;
            _kindLabel.Text = ResourceStrings.LoadStringResource(1183619245);
        }
        else
        {
            // Enabled is numeric, so any positive value counts as enabled.
            if (info.Enabled > 0)
                _enableCheck.Checked = true;
            else
                _enableCheck.Checked = false;

            _nameEdit.Text = Core.CharsToString(info.Name);
            _formatFolder = ResourceStrings.LoadStringResource(1183635525);
            _formatFlags = 0;
            _currentKind = info.Kind;
            _kindLabel.Text = Core.BreakpointApi.GetKindName((uint)info.Kind);

            // Picks the format folder, the import flags and whether the image button shows. Kinds
            // not listed, including Blank, fall to default and show the button. Container,
            // Caption, LapTimer, LapList and SplitTimer keep the defaults and hide it.
            switch (_currentKind)
            {
                case EntryKind.Container:
                case EntryKind.Caption:
                case EntryKind.LapTimer:
                case EntryKind.LapList:
                case EntryKind.SplitTimer:
                    break;
                case EntryKind.TrackMap:
                    _formatFolder = ResourceStrings.LoadStringResource(1183636859);
                    _formatFlags = 1;
                    showImage = true;
                    break;
                case EntryKind.GaugeDial:
                    _formatFolder = ResourceStrings.LoadStringResource(1183636629);
                    showImage = true;
                    break;
                case EntryKind.DataPlot:
                    _formatFlags = 1;
                    break;
                case EntryKind.VideoClip:
                    _formatFlags = 1;
                    showImage = true;
                    break;
                case EntryKind.StillImage:
                    _formatFlags = 1;
                    break;
                default:
                    showImage = true;
                    break;
            }

            // Called directly only to recolor the checkbox; because _blockChanges is true, it
            // returns before committing.
            _CheckChangedEnableChanged(null, null);

            // In developer mode the kind label gets the entry index appended, followed by the
            // parent index when the parent is not uint.MaxValue.
            if (_owner.DeveloperMode)
            {
                _kindLabel.Text = _kindLabel.Text + ResourceStrings.LoadStringResource(1183636646) + entry;
                if (info.Parent != uint.MaxValue)
                    _kindLabel.Text = _kindLabel.Text + ResourceStrings.LoadStringResource(1183636653) + info.Parent;
                _kindLabel.Text += ResourceStrings.LoadStringResource(1183614339);
            }
        }

        _imageButton.Visible = showImage;

        bool keysEnabled = true;
        bool channelVisible = true;
        bool formatVisible = true;
        bool nameEnabled = true;
        bool enableEnabled = true;

        // The channel list is rebuilt on every load, so its items always match the current entry's
        // kind.
        _valueCombo.Items.Clear();

        // Containers have no channel, format, name, enable flag or segments to edit, so all of
        // those rows are hidden or disabled.
        if (found && _currentKind == EntryKind.Container)
        {
            channelVisible = false;
            keysEnabled = false;
            formatVisible = false;
            nameEnabled = false;
            enableEnabled = false;
        }
        else if (found && _currentKind != EntryKind.Blank && _currentKind != EntryKind.Container
            && _currentKind != EntryKind.VideoClip && _currentKind != EntryKind.StillImage)
        {
            // Every found kind except Blank, Container, VideoClip and StillImage binds a channel.
            // The list starts with the no-channel item, followed by the matching channels.
            _valueCombo.Items.Add(ResourceStrings.LoadStringResource(1183627446));

            string selectedName = string.Empty;
            // Only top-level channels (Parent 255) whose Kind suits the entry kind are offered.
            // TrackMap takes kinds 1, 3 and 5. DataPlot takes 1, 2, 5 and 6. Any other kind takes
            // kind 4 or any channel with ArraySize of at least 1.
            for (uint i = 0; i < Core.DeviceTable.GetChannelCount(); i++)
            {
                IntPtr channelPtr = Core.DeviceTable.GetChannelInfo(i);
                if (channelPtr == IntPtr.Zero)
                    continue;

                ChannelInfo channel = (ChannelInfo)Marshal.PtrToStructure(channelPtr, typeof(ChannelInfo));
                if (channel.Parent != 255)
                    continue;

                bool usable;
                if (_currentKind == EntryKind.TrackMap)
                    usable = channel.Kind == 1 || channel.Kind == 5 || channel.Kind == 3;
                else if (_currentKind == EntryKind.DataPlot)
                    usable = channel.Kind == 1 || channel.Kind == 5 || channel.Kind == 2 || channel.Kind == 6;
                else
                    usable = channel.Kind == 4 || channel.ArraySize >= 1;

                if (!usable)
                    continue;

                string channelName = Core.CharsToString(channel.Name);
                _valueCombo.Items.Add(channelName);
                // The loop index is the channel's table index, which is what info.ChannelIndex
                // stores.
                if (i == info.ChannelIndex)
                    selectedName = channelName;
            }

            // ChannelIndex 255 means no channel is bound, so the no-channel item is selected
            // instead.
            if (info.ChannelIndex == 255)
                selectedName = ResourceStrings.LoadStringResource(1183627446);

            _valueCombo.SelectedItem = selectedName;
        }
        else
        {
            // This branch covers a missing entry, Blank, VideoClip and StillImage. Segments are
            // disabled only when the entry is missing, and formats are hidden only when it is
            // missing or Blank, so VideoClip and StillImage keep both.
            channelVisible = false;
            if (!found)
                keysEnabled = false;
            if (!found || _currentKind == EntryKind.Blank)
                formatVisible = false;
        }

        _keyLabel.Enabled = _keyCombo.Enabled = _addKeyButton.Enabled = _deleteKeyButton.Enabled = keysEnabled;
        _valueCombo.Visible = channelVisible;
        _setButton.Visible = channelVisible;
        _valueLabel.Visible = channelVisible;

        // The set button is enabled only when a channel is bound and that channel's kind is
        // neither 5 nor 6; _UpdateVariableFromControls repeats the same rule after a write.
        _setButton.Enabled = false;
        if (info.ChannelIndex != 255)
        {
            uint channelType = Core.DeviceTable.GetChannelKind(info.ChannelIndex);
            if (channelType != 5 && channelType != 6)
                _setButton.Enabled = true;
        }

        _nameEdit.Enabled = nameEnabled;
        _enableCheck.Enabled = enableEnabled;
        _formatCombo.Visible = formatVisible;
        _saveFormatButton.Visible = formatVisible;
        _formatLabel.Visible = formatVisible;

        // Cuts the form below the last visible row. With the designer layout, the value list's Top
        // is 108 and its Height is 21, so a visible channel row gives 129 plus ScaleHeight(4).
        // With no border, Height equals the client height.
        if (channelVisible)
            formHeight = _valueCombo.Top + _valueCombo.Height + _owner.ScaleHeight(4);
        else if (formatVisible)
            formHeight = _valueCombo.Top;
        else
            formHeight = _formatCombo.Top;

        this.Height = formHeight;

        // These helpers read the entry again themselves and restore _blockChanges to the value
        // they found, so the flag stays raised until the next line.
        _UpdateChannelLabelColor();
        _FillFormatList(sameEntry);
        FillRowList(false);

        _blockChanges = false;
    }
    #endregion

    #region FillRowList
    /// <summary>
    /// Fills the list of time segments and selects the one at the current time.
    /// With checkOnly set the list stays and only a changed selection is passed on.
    /// </summary>
    public void FillRowList(bool checkOnly)
    {
        // The caller's flag is restored at the end because LoadRecord calls this with the flag
        // raised, while other callers may not.
        bool wasBlocked = _blockChanges;
        _blockChanges = true;

        // N keys give N+1 rows. The loop starts at -1 for the first segment, whose start time is
        // read with key uint.MaxValue, so combo row r corresponds to key r-1.
        uint keyCount = Core.EntryLookup.GetKeyCount(_currentEntry);
        uint selectedKey = uint.MaxValue;

        if (!checkOnly)
            _keyCombo.Items.Clear();

        string selectedText = string.Empty;
        string rowText = string.Empty;

        for (int i = -1; i < keyCount; i++)
        {
            float time;
            if (i < 0)
                time = Core.EntryLookup.GetKeyTime(_currentEntry, uint.MaxValue);
            else
                time = Core.EntryLookup.GetKeyTime(_currentEntry, (uint)i);

            string startText = Core.ValueFormatter.FormatTime(time);
            string endText;
            // Each row ends where the next key starts; the last row gets a fixed open-end text.
            // With keys at 10 and 20, the rows are start–10, 10–20 and 20–end.
            if (i + 1 < keyCount)
            {
                if (i < 0)
                    endText = Core.ValueFormatter.FormatTime(Core.EntryLookup.GetKeyTime(_currentEntry, 0u));
                else
                    endText = Core.ValueFormatter.FormatTime(Core.EntryLookup.GetKeyTime(_currentEntry, (uint)(i + 1)));
            }
            else
            {
                endText = ResourceStrings.LoadStringResource(1183636659);
            }

            rowText = startText + ResourceStrings.LoadStringResource(1183636665) + endText;

            if (!checkOnly)
                _keyCombo.Items.Add(rowText);

            // The last row whose start is at or before CurrentTime wins, and row -1 always
            // qualifies, so some row is always chosen. With keys at 10 and 20 and a current time
            // of 15, key 0 is selected.
            if (time <= _owner.CurrentTime || i < 0)
            {
                selectedText = rowText;
                if (i < 0)
                    selectedKey = uint.MaxValue;
                else
                    selectedKey = (uint)i;
            }
        }

        // In check mode the list is left alone and _currentKey is not changed; only when the
        // segment under the current time differs from it is the host asked to select the entry
        // again.
        if (checkOnly)
        {
            _blockChanges = wasBlocked;
            if (_currentKey != selectedKey)
                _host.SelectDevice(_currentEntry);
            return;
        }

        // _currentKey follows the time only on a full rebuild.
        _currentKey = selectedKey;
        _keyCombo.SelectedItem = selectedText;
        _blockChanges = wasBlocked;
    }
    #endregion

    #region Saving
    /// <summary>
    /// Marks the project as changed and stores the controls into the entry
    /// </summary>
    private void _CommitChanges()
    {
        // Does nothing during programmatic updates. The undo snapshot is taken before the write so
        // that undo returns to the values before this edit.
        if (_blockChanges) return;

        Core.BusyState.SaveUndoState();
        _owner.SetModified(true);
        _UpdateVariableFromControls();
    }

    /// <summary>
    /// Updates the current entry from the controls (name, enabled, channel)
    /// </summary>
    private void _UpdateVariableFromControls()
    {
        if (_blockChanges) return;

        IntPtr ptr = Core.BreakpointApi.GetDeviceInfo(_currentEntry);
        if (ptr == IntPtr.Zero)
        {
            if (_currentEntry != uint.MaxValue)
                Core.ErrorReporter.ReportLastError();
            return;
        }

        DeviceInfo info = (DeviceInfo)Marshal.PtrToStructure(ptr, typeof(DeviceInfo));

        // The entry is renamed only when the text differs. The entry list is then reloaded and the
        // name read back, so the box shows the name as the core stored it.
        if (Core.CharsToString(info.Name) != _nameEdit.Text)
        {
            if (Core.BreakpointApi.SetEntryName(_currentEntry, _nameEdit.Text) != 0)
                Core.ErrorReporter.ReportLastError();

            _owner.ReloadEntryList(_currentEntry);
            ptr = Core.BreakpointApi.GetDeviceInfo(_currentEntry);
            info = (DeviceInfo)Marshal.PtrToStructure(ptr, typeof(DeviceInfo));
            _nameEdit.Text = Core.CharsToString(info.Name);
        }

        // Enabled is always written as exactly 1 or 0.
        if (_enableCheck.Checked)
            info.Enabled = 1;
        else
            info.Enabled = 0;

        EntryKind kind = info.Kind;
        // The channel is written only for kinds that show the channel list. FindChannel's result
        // is narrowed to a byte to fit ChannelIndex.
        if (kind != EntryKind.Blank && kind != EntryKind.VideoClip && kind != EntryKind.StillImage)
        {
            if (_valueCombo.SelectedItem != null)
                info.ChannelIndex = (byte)Core.DeviceTable.FindChannel(_valueCombo.SelectedItem.ToString());

            _UpdateChannelLabelColor();
            _FillFormatList(true);
        }

        // The whole struct goes back to the core, so fields this form does not edit are written
        // back exactly as they were read.
        Core.BreakpointApi.SetEntry(_currentEntry, ref info);

        _setButton.Enabled = false;
        if (info.ChannelIndex != 255)
        {
            uint channelType = Core.DeviceTable.GetChannelKind(info.ChannelIndex);
            if (channelType != 5 && channelType != 6)
                _setButton.Enabled = true;
        }

        _owner.RefreshView();
    }
    #endregion

    #region Helpers
    /// <summary>
    /// Colors the channel label red when no channel is bound
    /// </summary>
    private void _UpdateChannelLabelColor()
    {
        IntPtr ptr = Core.BreakpointApi.GetDeviceInfo(_currentEntry);
        if (ptr == IntPtr.Zero)
        {
            if (_currentEntry != uint.MaxValue)
                Core.ErrorReporter.ReportLastError();
            return;
        }

        // A ChannelIndex of 255 (no channel bound) turns the value label red; any other index uses
        // the normal text color.
        if (((DeviceInfo)Marshal.PtrToStructure(ptr, typeof(DeviceInfo))).ChannelIndex == 255)
        {
            _valueLabel.ForeColor = System.Drawing.Color.Red;
            return;
        }

        _valueLabel.ForeColor = System.Drawing.SystemColors.ControlText;
    }

    /// <summary>
    /// Fills the format list from the data folder and selects the entry's format
    /// </summary>
    private void _FillFormatList(bool keepItems)
    {
        IntPtr ptr = Core.BreakpointApi.GetDeviceInfo(_currentEntry);
        if (ptr == IntPtr.Zero)
        {
            if (_currentEntry != uint.MaxValue)
                Core.ErrorReporter.ReportLastError();
            return;
        }

        DeviceInfo info = (DeviceInfo)Marshal.PtrToStructure(ptr, typeof(DeviceInfo));

        bool wasBlocked = _blockChanges;
        _blockChanges = true;

        // On a rebuild, the first item is the browse item, the same resource that
        // _FormatSelectionChanged tests for. The core then scans the data folder for this entry
        // and its results are read by index until an empty name, at most 256, with extensions
        // stripped.
        if (!keepItems)
        {
            _formatCombo.Items.Clear();
            _formatCombo.Items.Add(ResourceStrings.LoadStringResource(1183636687));
            Core.BreakpointApi.ScanFormatFiles(_currentEntry, AppHelper.GetDataFolder(_formatFolder));

            for (uint i = 0; i < 256u; i++)
            {
                string file = Core.BreakpointApi.GetFormatFile(i);
                if (file == null || file.Length == 0)
                    break;

                file = System.IO.Path.GetFileNameWithoutExtension(file);
                _formatCombo.Items.Add(file);
            }
        }

        // The selection always follows the entry's stored format name, even when the items were
        // kept.
        _formatName = Core.CharsToString(info.FormatName);
        _formatCombo.SelectedItem = _formatName;
        _blockChanges = wasBlocked;
    }
    #endregion

    private void RecordEditorForm_Load(object sender, EventArgs e)
    {
    }

    private void _LostFocusSetValue(object sender, EventArgs e)
    {
        _CommitChanges();
    }

    private void _EditSetValue(object sender, KeyEventArgs e)
    {
        // Keys.Return and Keys.Enter share one value. Suppressing the key press keeps the
        // keystroke from reaching the text box after the commit.
        if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Enter || e.KeyCode == Keys.F5)
        {
            _CommitChanges();
            e.SuppressKeyPress = true;
        }
    }

    #region EnableCheck
    /// <summary>
    /// The checkbox is recolored on every change, red when unchecked. Only user changes commit and
    /// then reload the owner's entry list.
    /// </summary>
    private void _CheckChangedEnableChanged(object sender, EventArgs e)
    {
        if( _enableCheck.Checked )
            _enableCheck.ForeColor = System.Drawing.SystemColors.ControlText;
        else
            _enableCheck.ForeColor = System.Drawing.Color.Red;

        if( _blockChanges ) return;

        _CommitChanges();
        _owner.ReloadEntryList(uint.MaxValue);
    }
    #endregion

    #region Format selection switcher
    private void _FormatSelectionChanged( object sender, EventArgs e )
    {
        if (_blockChanges)
            return;

        string path = string.Empty;
        if (_formatCombo.SelectedItem != null)
            path = _formatCombo.SelectedItem.ToString();

        // Picking the browse item opens a file dialog seeded with the current format name. Any
        // other item is resolved to its file in the data folder by adding the format extension
        // back.
        if (path == ResourceStrings.LoadStringResource(1183636687))
        {
            this.openFileDialog1.Title = ResourceStrings.LoadStringResource(1183635680);
            this.openFileDialog1.Filter = ResourceStrings.LoadStringResource(1183635469);
            this.openFileDialog1.FilterIndex = 0;
            if (_formatName.Length > 0)
                this.openFileDialog1.FileName = _formatName + ResourceStrings.LoadStringResource(1183635518);
            else
                this.openFileDialog1.FileName = string.Empty;
            this.openFileDialog1.Multiselect = false;
            this.openFileDialog1.CheckFileExists = true;
            this.openFileDialog1.InitialDirectory = AppHelper.GetDataFolder(_formatFolder);

            // Cancelling or choosing no file leaves the entry untouched.
            if (this.openFileDialog1.ShowDialog() == DialogResult.Cancel || this.openFileDialog1.FileName.Length == 0)
                return;

            path = this.openFileDialog1.FileName;
        }
        else
        {
            path = System.IO.Path.Combine(AppHelper.GetDataFolder(_formatFolder), path + ResourceStrings.LoadStringResource(1183635518));
        }

        // The modified flag and undo snapshot come before ImportFormat, so the import can be
        // undone.
        _owner.SetModified(true);
        Core.BusyState.SaveUndoState();

        Cursor.Current = Cursors.WaitCursor;
        int result = Core.BreakpointApi.ImportFormat(_currentEntry, path, _formatFlags);
        Cursor.Current = Cursors.Default;

        // A failed import is reported, but the controls are still written back and the panels
        // refreshed.
        if (result != 0)
            Core.ErrorReporter.ReportLastError();

        _UpdateVariableFromControls();
        _host.RefreshPanels();
    }
    #endregion

    #region Save format
    private void _SaveFormatClicked(object sender, EventArgs e)
    {
        this.saveFileDialog1.Title = ResourceStrings.LoadStringResource(1183635542);
        this.saveFileDialog1.Filter = ResourceStrings.LoadStringResource(1183635469);
        this.saveFileDialog1.FilterIndex = 0;
        if (_formatName.Length > 0)
            this.saveFileDialog1.FileName = _formatName + ResourceStrings.LoadStringResource(1183635518);
        else
            this.saveFileDialog1.FileName = string.Empty;
        // Uses the same filter and extension as the import path, so exported files reappear in the
        // list when saved in the data folder.
        this.saveFileDialog1.DefaultExt = ResourceStrings.LoadStringResource(1183635518);
        this.saveFileDialog1.InitialDirectory = AppHelper.GetDataFolder(_formatFolder);

        if (this.saveFileDialog1.ShowDialog() == DialogResult.Cancel || this.saveFileDialog1.FileName.Length == 0)
            return;

        int result = Core.BreakpointApi.ExportFormat(_currentEntry, this.saveFileDialog1.FileName);
        if (result != 0)
            Core.ErrorReporter.ReportLastError();

        // A full rescan, so a newly saved file shows up at once.
        _FillFormatList(false);
    }
    #endregion

    #region Value selection changed -> update
    private void _valueCombo_SelectedIndexChanged( object sender, EventArgs e )
    {
        // Ignored during programmatic refills; otherwise the chosen channel is written and the
        // panels redrawn.
        if (_blockChanges)
            return;

        _CommitChanges();
        _host.RefreshPanels();
    }
    #endregion

    private void _ManualSetClicked(object sender, EventArgs e)
    {
        // The channel is read from the stored entry, not from the value list, so the dialog opens
        // for the last committed channel.
        IntPtr ptr = Core.BreakpointApi.GetDeviceInfo(_currentEntry);
        if (ptr == IntPtr.Zero)
        {
            if (_currentEntry != uint.MaxValue)
                Core.ErrorReporter.ReportLastError();
            return;
        }

        DeviceInfo info = (DeviceInfo)Marshal.PtrToStructure(ptr, typeof(DeviceInfo));
        _owner.ShowSyncDialog((uint)info.ChannelIndex);
        _host.RefreshPanels();
    }

    #region Time segments
    private void _AddKeyClicked( object sender, EventArgs e )
    {
        // Playback is stopped and the time synced first, so the prompt is prefilled with the exact
        // current time.
        Core.PlaybackEngine.Stop();
        _owner.SyncPlaybackTime();

        bool cancel = false;
        string input = _owner.PromptInput(ResourceStrings.LoadStringResource(1183636701), ResourceStrings.LoadStringResource(1183636520),
            ResourceStrings.LoadStringResource(1183636559), Core.ValueFormatter.FormatTime(_owner.CurrentTime), Dialogs.InputMode.Time, ref cancel);

        if (cancel)
            return;

        float time = Core.ValueFormatter.ParseTime(input);
        // A new key must start after the first segment's start. If the first segment starts at 0,
        // an input of 0 is refused.
        if (time <= Core.EntryLookup.GetKeyTime(_currentEntry, uint.MaxValue))
        {
            MessageBox.Show(ResourceStrings.LoadStringResource(1183636581), ResourceStrings.LoadStringResource(1183637420),
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }

        _owner.SetModified(true);
        Core.BusyState.SaveUndoState();

        uint key = Core.EntryLookup.AddKey(_currentEntry, time);
        // The last error is reported after every AddKey. A returned uint.MaxValue means no key was
        // added, and the form is left as it was.
        Core.ErrorReporter.ReportLastError();
        if (key == uint.MaxValue)
            return;

        // On success the current time jumps to the new key and the form is fully reloaded, which
        // rebuilds the segment list.
        _currentKey = key;
        _owner.CurrentTime = Core.EntryLookup.GetKeyTime(_currentEntry, _currentKey);
        _UpdateVariableFromControls();
        LoadRecord(_currentEntry);
    }

    private void _DeleteKeyClicked( object sender, EventArgs e )
    {
        // The first segment (key uint.MaxValue) cannot be removed.
        if (_currentKey == uint.MaxValue)
        {
            MessageBox.Show(ResourceStrings.LoadStringResource(1183637443), ResourceStrings.LoadStringResource(1183637503),
                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }

        Core.PlaybackEngine.Stop();
        _owner.SyncPlaybackTime();

        // Nothing changes unless the user confirms; after removal the host selects the entry
        // again.
        DialogResult answer = MessageBox.Show(ResourceStrings.LoadStringResource(1183637265), ResourceStrings.LoadStringResource(1183637347),
            MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        if (answer != DialogResult.Yes)
            return;

        _owner.SetModified(true);
        Core.BusyState.SaveUndoState();

        if (Core.EntryLookup.RemoveKey(_currentEntry, _currentKey) != 0)
            Core.ErrorReporter.ReportLastError();

        _UpdateVariableFromControls();
        _host.SelectDevice(_currentEntry);
    }

    /// <summary>
    /// Selects the time segment chosen in the list and moves the current time to it
    /// </summary>
    private void _KeySelectionChanged( object sender, EventArgs e )
    {
        if( _blockChanges )
            return;

        _owner.SyncPlaybackTime();

        // Row 0 maps to uint.MaxValue and row r to key r-1, the inverse of FillRowList's mapping.
        // Re-selecting the same segment returns without moving the time.
        uint key = _keyCombo.SelectedIndex > 0 ? (uint)(_keyCombo.SelectedIndex - 1) : uint.MaxValue;

        if (_currentKey == key)
            return;

        _currentKey = key;
        Core.PlaybackEngine.Stop();
        _owner.CurrentTime = Core.EntryLookup.GetKeyTime(_currentEntry, _currentKey);
        _UpdateVariableFromControls();
        _host.SelectDevice(_currentEntry);
    }

    private void _KeyLabelClicked( object sender, EventArgs e )
    {
        // Entry and key are captured before the dialog so the time lookup afterwards uses the pair
        // the dialog edited.
        uint entry = _currentEntry;
        uint key = _currentKey;

        Core.PlaybackEngine.Stop();
        // The modified flag and undo snapshot are set before the dialog opens, so both happen even
        // if it is cancelled.
        _owner.SetModified(true);
        Core.BusyState.SaveUndoState();

        EditAmountForm form = new EditAmountForm();
        AddOwnedForm(form);
        form.Open(entry, key);

        DialogResult result = form.ShowDialog();
        if (result == DialogResult.OK)
        {
            if (form.ValueChanged)
            {
                // When the dialog reports an overwrite, the owner's time is synced; otherwise the
                // time jumps to the edited key's start.
                if (form.Overwritten)
                    _owner.SyncPlaybackTime();
                else
                    _owner.CurrentTime = Core.EntryLookup.GetKeyTime(entry, key);
            }

            _owner.RefreshView();

            uint reloadEntry = _currentEntry;
            // Clearing _currentEntry makes LoadRecord treat the reload as a new entry, so the
            // format list is rescanned.
            _currentEntry = uint.MaxValue;
            LoadRecord(reloadEntry);
        }
        // The dialog is disposed whether or not it returned OK.
        form.Dispose();
    }
    #endregion

    #region Image view
    private void _ImageButtonClicked( object sender, EventArgs e )
    {
        // Below license level 3, the viewer opens only for TrackMap, GaugeDial, DataPlot,
        // VideoClip and StillImage; other kinds get a message instead.
        if ((uint)Core.AccessChecker.GetLicenseLevel() < 3u
            && _currentKind != EntryKind.TrackMap
            && _currentKind != EntryKind.GaugeDial
            && _currentKind != EntryKind.DataPlot
            && _currentKind != EntryKind.VideoClip
            && _currentKind != EntryKind.StillImage)
        {
            MessageBox.Show(ResourceStrings.LoadStringResource(1183637122), _owner.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
        }

        // Pending control edits are committed before the modal viewer opens, and the entry is
        // written back again after it closes.
        Core.PlaybackEngine.Stop();
        _CommitChanges();
        Core.BusyState.SaveUndoState();

        ImageViewerForm viewer = new ImageViewerForm();
        viewer.LoadEntry(_currentEntry);
        viewer.ShowDialog();
        viewer.Dispose();

        _owner.SetModified(true);
        _UpdateVariableFromControls();
    }
    #endregion
}
