using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public sealed class EditorDialog : Form
{
    private Label sourceLabel;
    private ComboBox sourceBox;
    private Label fieldLabel;
    private ComboBox fieldBox;
    private Button okButton;
    private Button cancelButton;
    private uint entry = uint.MaxValue;
    private Core.BreakpointApi.DeviceInfo info;
    private Core.BreakpointApi.SettingsRecord2 settings;

    public EditorDialog(MainForm mainForm)
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        sourceLabel = new Label();
        sourceBox = new ComboBox();
        fieldLabel = new Label();
        fieldBox = new ComboBox();
        okButton = new Button();
        cancelButton = new Button();
        SuspendLayout();
        sourceLabel.Location = new Point(12, 15);
        sourceLabel.Size = new Size(60, 17);
        sourceLabel.Text = "Input:";
        sourceBox.DropDownStyle = ComboBoxStyle.DropDownList;
        sourceBox.Location = new Point(75, 12);
        sourceBox.Size = new Size(237, 21);
        sourceBox.TabIndex = 0;
        sourceBox.SelectedIndexChanged += new EventHandler(OnSourceChanged);
        fieldLabel.Location = new Point(12, 42);
        fieldLabel.Size = new Size(60, 17);
        fieldLabel.Text = "Value:";
        fieldBox.DropDownStyle = ComboBoxStyle.DropDownList;
        fieldBox.Location = new Point(75, 39);
        fieldBox.Size = new Size(237, 21);
        fieldBox.TabIndex = 1;
        okButton.DialogResult = DialogResult.OK;
        okButton.Location = new Point(156, 72);
        okButton.Size = new Size(75, 23);
        okButton.TabIndex = 2;
        okButton.Text = "OK";
        okButton.UseVisualStyleBackColor = true;
        okButton.Click += new EventHandler(OnOkClick);
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.Location = new Point(237, 72);
        cancelButton.Size = new Size(75, 23);
        cancelButton.TabIndex = 3;
        cancelButton.Text = "Cancel";
        cancelButton.UseVisualStyleBackColor = true;
        AcceptButton = okButton;
        CancelButton = cancelButton;
        ClientSize = new Size(324, 107);
        Controls.Add(cancelButton);
        Controls.Add(okButton);
        Controls.Add(fieldBox);
        Controls.Add(fieldLabel);
        Controls.Add(sourceBox);
        Controls.Add(sourceLabel);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Change variables";
        ResumeLayout(false);
    }

    public void LoadRecord(uint entry)
    {
        this.entry = entry;
        info = MainForm.GetInfo(entry);
        settings = (Core.BreakpointApi.SettingsRecord2)Marshal.PtrToStructure(Core.BreakpointApi.GetElementParams(entry), typeof(Core.BreakpointApi.SettingsRecord2));
        sourceBox.Items.Clear();
        sourceBox.Items.Add(ResourceStrings.LoadStringResource(1183627446));
        for (uint i = 0; i < Core.DeviceTable.GetChannelCount(); i++)
            sourceBox.Items.Add(Core.DeviceTable.GetName(i));
        sourceBox.SelectedIndex = info.ChannelIndex == 255 ? 0 : info.ChannelIndex + 1;
        if (settings.fieldName[0] == '\0')
            fieldBox.SelectedIndex = 0;
        else
            fieldBox.SelectedItem = Core.CharsToString(settings.fieldName);
    }

    // Lists the fields of the chosen input.
    private void OnSourceChanged(object sender, EventArgs e)
    {
        fieldBox.Items.Clear();
        fieldBox.Items.Add(ResourceStrings.LoadStringResource(1183627446));
        if (sourceBox.SelectedIndex > 0)
        {
            for (uint index = 0; index < 128; index++)
            {
                string name = Core.FieldResolver.GetFieldName((uint)sourceBox.SelectedIndex - 1, index, 1);
                if (Core.ErrorReporter.GetLastErrorCode() < 0)
                    break;
                if (!string.IsNullOrEmpty(name))
                    fieldBox.Items.Add(name);
            }
        }
        fieldBox.SelectedIndex = 0;
    }

    private void OnOkClick(object sender, EventArgs e)
    {
        info.ChannelIndex = (byte)(sourceBox.SelectedIndex > 0 ? sourceBox.SelectedIndex - 1 : 255);
        Core.BreakpointApi.SetEntry(entry, ref info);
        Core.StringToChars(fieldBox.SelectedIndex > 0 ? fieldBox.SelectedItem.ToString() : "", ref settings.fieldName);
        IntPtr block = Core.StructToHGlobal(settings);
        Core.BreakpointApi.SetElementParams(entry, block);
        Marshal.FreeHGlobal(block);
    }
}
