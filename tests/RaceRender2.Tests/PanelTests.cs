using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;
using Api = Core.BreakpointApi;

public class PanelTests
{
    // Every object's DeviceInfo and parameter block, as bytes.
    static string State()
    {
        string state = "";
        for (uint entry = 0; entry < Api.Count(); entry++)
        {
            byte[] bytes = new byte[Marshal.SizeOf(typeof(Api.DeviceInfo)) + 1024];
            Marshal.Copy(Api.GetDeviceInfo(entry), bytes, 0, Marshal.SizeOf(typeof(Api.DeviceInfo)));
            IntPtr block = Api.GetElementParams(entry);
            if (block != IntPtr.Zero)
                Marshal.Copy(block, bytes, Marshal.SizeOf(typeof(Api.DeviceInfo)), 1024);
            state += Convert.ToBase64String(bytes);
        }
        return state;
    }

    [Fact]
    public void EachPanelWritesItsObjectAndChangesThePreviewUndoableAndSaved()
    {
        // kind, and a change in its panel (the track map is the one the GPS log added)
        var cases = new (uint kind, Action change)[]
        {
            (1, () => Ui.Get<HScrollBar>(Objects.Panel<SliderForm>(), "scaleScrollBar").Value = 50),
            (3, () => Ui.Get<HScrollBar>(Objects.Panel<SliderForm>(), "scaleScrollBar").Value = 50),    // the group's children
            (4, () => Ui.Get<NumericUpDown>(Objects.Panel<MacroForm>(), "leftBox").Value = 5),
            (5, () => Ui.Get<CheckBox>(Objects.Panel<ShapeDialog>(), "chkFill").Checked = true),
            (7, () => { Ui.Get<TextBox>(Objects.Panel<EntryEditorForm>(), "EditText").Text = "Hello"; Ui.Handle(Objects.Panel<EntryEditorForm>(), "EditText_Leave"); }),
            (8, () => Ui.Get<NumericUpDown>(Objects.Panel<ImageParamDialog>(), "nudMinInput").Value = 80),
            (9, () => Ui.Get<ComboBox>(Objects.Panel<SettingsForm2>(), "playerComboBox").SelectedItem = "Lateral G"),
            (10, () => Ui.Get<NumericUpDown>(Objects.Panel<SettingsForm>(), "lineWidthNumeric").Value = 8),
            (11, () => Ui.Get<NumericUpDown>(Objects.Panel<EntryEditorForm>(), "NumLabelFontSize").Value = 60),
            (12, () => Ui.Get<NumericUpDown>(Objects.Panel<TimeGraphSettingsForm>(), "nudThickness").Value = 9),
            (13, () => Ui.Get<CheckBox>(Objects.Panel<TrackMapForm>(), "checkBoxMapColor").Checked = false),
            (14, () => Ui.Get<NumericUpDown>(Objects.Panel<GForceSettingsForm>(), "numericRangeY").Value = 4),
            (15, () => Ui.Get<ComboBox>(Objects.Panel<EntryEditorForm>(), "ComboAttachTo").SelectedItem = "Speed"),
        };
        foreach (var c in cases)
        {
            MainForm main = Objects.Start(Objects.Gps());
            try
            {
                uint entry = c.kind == 3 ? Objects.Group(main) : c.kind == 13 ? 1 : Objects.Add(main, c.kind, true);
                main.CurrentTime = 5;
                Objects.Select(main, entry);
                Ui.Handle(main, "ShowDetails");
                string before = Objects.Frame(main), state = State();
                c.change();
                string after = Objects.Frame(main), changed = State();
                Assert.True(before != after && state != changed, "kind " + c.kind);
                Objects.Undo(main);
                Assert.Equal(state, State());
                Assert.Equal(before, Objects.Frame(main));
                c.change();
                Assert.Equal(after, Objects.Frame(main));
                Objects.SaveAndOpen(main);
                Assert.Equal(changed, State());
            }
            finally { Ui.Close(main); }
        }
    }

    // The bar meter's check boxes, by the preview's pixels along the bar (at 10, 30, 45 and 80% of its length, 1 the
    // bar's colour): at 6 s the value is 40 of 0..100, and the highest so far is 80 (at 4 s; 100 comes at 10 s).
    [Fact]
    public void BarMeterOptionsDrawWhatTheirLabelsSay()
    {
        MainForm main = Objects.Start(Ui.Temp("peak.csv", "Time,Speed\n0,0\n4,80\n8,0\n10,100\n"));
        try
        {
            uint bar = Objects.Add(main, 10, true);
            Action<string, bool> tick = (option, on) => Ui.Get<CheckBox>(Objects.Panel<SettingsForm>(), option).Checked = on;
            Func<float, string> drawn = time =>
            {
                main.CurrentTime = time;
                Objects.Frame(main);
                Bitmap picture = (Bitmap)Ui.Get<PictureBox>(main, "canvasBox").Image;
                Api.DeviceInfo box = Objects.Info(bar);
                return string.Concat(new[] { 10, 30, 45, 80 }.Select(p => picture.GetPixel((int)((box.fLeft + box.fWidth * p / 100) * picture.Width / 100),
                    (int)((box.fTop + box.fHeight / 2) * picture.Height / 100))).Select(c => c.G - c.R > 60 ? 1 : 0));
            };
            Assert.Equal("1100", drawn(6));
            tick("sharpnessCheckBox", true);    // Reverse: from the other end
            Assert.Equal("0001", drawn(6));
            tick("sharpnessCheckBox", false);
            tick("dominantBlendCheckBox", true);    // Centered: from the middle (50) to 40
            Assert.Equal("0010", drawn(6));
            tick("dominantBlendCheckBox", false);
            tick("previsionCheckBox", true);    // Peak: a line at 80
            Assert.Equal("1101", drawn(6));
            tick("previsionCheckBox", false);
            tick("overlayCheckBox", true);    // Blink: while past the marker (12), on and off every 0.25 s
            Assert.Equal("1100", drawn(6));
            Assert.Equal("0000", drawn(6.25f));
            Ui.Get<NumericUpDown>(Objects.Panel<SettingsForm>(), "circleRadiusNumeric").Value = 50;
            Assert.Equal("1100", drawn(6.25f));
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void RecordPanelFollowsTheListAndEditsNameInputAndEnable()
    {
        MainForm main = Objects.Start();
        try
        {
            Objects.Add(main, 7);    // the properties window opens on the new object
            Assert.Equal("Text", Ui.Get<TextBox>(Objects.Panel<RecordEditorForm>(), "_nameEdit").Text);
            Objects.Select(main, 0);
            Assert.Equal("Digital value", Ui.Get<TextBox>(Objects.Panel<RecordEditorForm>(), "_nameEdit").Text);
            Assert.Equal("Speed", Ui.Get<TextBox>(Objects.Panel<EntryEditorForm>(), "EditText").Text);
            string shown = Objects.Frame(main);

            Ui.Get<TextBox>(Objects.Panel<RecordEditorForm>(), "_nameEdit").Text = "Speedo";
            Ui.Handle(Objects.Panel<RecordEditorForm>(), "_LostFocusSetValue");
            Assert.Equal(new[] { "Text", "Speedo" }, Objects.Names(main));
            Ui.Get<ComboBox>(Objects.Panel<RecordEditorForm>(), "_valueCombo").SelectedItem = "(none)";
            Assert.Equal(255, Objects.Info(0).ChannelIndex);
            string unbound = Objects.Frame(main);
            Assert.NotEqual(shown, unbound);
            Ui.Get<CheckBox>(Objects.Panel<RecordEditorForm>(), "_enableCheck").Checked = false;
            Assert.Equal(0, Objects.Info(0).Enabled);
            Assert.NotEqual(unbound, Objects.Frame(main));

            Objects.Undo(main);
            Assert.Equal(unbound, Objects.Frame(main));
            Assert.True(Ui.Get<CheckBox>(Objects.Panel<RecordEditorForm>(), "_enableCheck").Checked);
            Objects.Undo(main);
            Assert.Equal(shown, Objects.Frame(main));
            Assert.Equal("run", Ui.Get<ComboBox>(Objects.Panel<RecordEditorForm>(), "_valueCombo").SelectedItem);
            Objects.SaveAndOpen(main);
            Assert.Equal(new[] { "Text", "Speedo" }, Objects.Names(main));
            Assert.Equal(0, Objects.Info(0).ChannelIndex);
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void FormatPresetsAreSavedAndLoadedBack()
    {
        MainForm main = Objects.Start();
        try
        {
            string folder = AppHelper.GetDataFolder("Formats"), preset = Path.Combine(folder, "Big.rrf"), other = Ui.Output("Red.rrf");
            Directory.CreateDirectory(folder);
            File.Delete(preset);
            Objects.Select(main, 0);
            Ui.Handle(main, "ShowDetails");
            string shown = Objects.Frame(main);
            Ui.Get<NumericUpDown>(Objects.Panel<EntryEditorForm>(), "NumLabelFontSize").Value = 60;
            string big = Objects.Frame(main);
            Ui.AnswerFile(preset);
            Ui.Handle(Objects.Panel<RecordEditorForm>(), "_SaveFormatClicked");
            Assert.Contains("Big", Ui.Get<ComboBox>(Objects.Panel<RecordEditorForm>(), "_formatCombo").Items.Cast<string>());

            Ui.ClickField(main, "resetObjectButton");    // Reset
            Assert.Equal(shown, Objects.Frame(main));
            Ui.Get<ComboBox>(Objects.Panel<RecordEditorForm>(), "_formatCombo").SelectedItem = "Big";
            Assert.Equal(60, Objects.Block<Api.EntryRecord>(0).nSize);
            Assert.Equal(60, Ui.Get<NumericUpDown>(Objects.Panel<EntryEditorForm>(), "NumLabelFontSize").Value);
            Assert.Equal(big, Objects.Frame(main));
            Assert.Equal("Big", Core.CharsToString(Objects.Info(0).FormatName));
            Objects.Undo(main);
            Assert.Equal(shown, Objects.Frame(main));

            Ui.Get<RadioButton>(Objects.Panel<EntryEditorForm>(), "RBAlignLeft").Checked = true;
            Ui.AnswerFile(other);
            Ui.Handle(Objects.Panel<RecordEditorForm>(), "_SaveFormatClicked");
            Ui.ClickField(main, "resetObjectButton");
            Ui.AnswerFile(other);
            Ui.Get<ComboBox>(Objects.Panel<RecordEditorForm>(), "_formatCombo").SelectedItem = "<Browse...>";
            Assert.Equal(0, Objects.Block<Api.EntryRecord>(0).nAlignFlags & 3);
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void TimeKeysAreAddedSelectedEditedAndDeleted()
    {
        MainForm main = Objects.Start();
        try
        {
            Objects.Select(main, 0);
            Ui.Handle(main, "ShowDetails");
            main.CurrentTime = 1;
            string early = Objects.Frame(main);
            Ui.Answer(PlaybackTests.Type("00:00:04.00"));
            Ui.Handle(Objects.Panel<RecordEditorForm>(), "_AddKeyClicked");
            Assert.Equal(1u, Core.EntryLookup.GetKeyCount(0));
            Assert.Equal(4f, Core.EntryLookup.GetKeyTime(0, 0));
            ComboBox keys = Ui.Get<ComboBox>(Objects.Panel<RecordEditorForm>(), "_keyCombo");
            Assert.Equal(new[] { 2, 1 }, new[] { keys.Items.Count, keys.SelectedIndex });
            Ui.Get<NumericUpDown>(Objects.Panel<EntryEditorForm>(), "NumLabelFontSize").Value = 60;    // from 4 s on
            keys.SelectedIndex = 0;    // the start: the time goes there and the panels show that part
            Assert.Equal(0f, main.CurrentTime);
            Assert.Equal(28, Ui.Get<NumericUpDown>(Objects.Panel<EntryEditorForm>(), "NumLabelFontSize").Value);
            main.CurrentTime = 1;
            Assert.Equal(early, Objects.Frame(main));

            Ui.Answer("OK");
            Ui.Handle(Objects.Panel<RecordEditorForm>(), "_DeleteKeyClicked");
            Assert.Contains("is not a key and cannot be removed", Ui.Shown.Last());
            keys.SelectedIndex = 1;
            Ui.Answer(form => { Ui.Get<TextBox>(form, "txtTime").Text = "00:00:03.00"; Ui.Click(form, "OK"); });
            Ui.Handle(Objects.Panel<RecordEditorForm>(), "_KeyLabelClicked");    // the key's time and display options
            Assert.Equal(3f, Core.EntryLookup.GetKeyTime(0, 0));
            main.CurrentTime = 3.5f;
            string late = Objects.Frame(main);
            Ui.Answer("Yes");
            Ui.Handle(Objects.Panel<RecordEditorForm>(), "_DeleteKeyClicked");
            Assert.Equal(0u, Core.EntryLookup.GetKeyCount(0));
            Assert.Single(Ui.Get<ComboBox>(Objects.Panel<RecordEditorForm>(), "_keyCombo").Items);
            Objects.Undo(main);
            Assert.Equal(1u, Core.EntryLookup.GetKeyCount(0));
            Objects.SaveAndOpen(main);
            main.CurrentTime = 3.5f;
            Assert.Equal(late, Objects.Frame(main));
            Assert.Equal(3f, Core.EntryLookup.GetKeyTime(0, 0));
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void LicenceGatesDisableTheirControlsAndRefuse()
    {
        MainForm main = Objects.Start(Objects.Gps());
        try
        {
            Func<Form, string[], bool> disabled = (panel, names) => names.All(n => !Ui.Get<Control>(panel, n).Enabled);
            Objects.Select(main, 1);
            Ui.Handle(main, "ShowDetails");
            Assert.True(disabled(Objects.Panel<TrackMapForm>(), new[] { "numericUpDownMapLineSize", "checkBoxMapLowColor", "checkBoxMapEdgeColor",
                "numericUpDownStartSize", "numericUpDownPosSize", "checkBoxGhostColor", "checkBoxStraighten", "checkBoxZoomArea", "hScrollBarZoomArea" }));
            Assert.True(Ui.Get<CheckBox>(Objects.Panel<TrackMapForm>(), "checkBoxMapColor").Enabled);
            string title = null;
            Ui.Answer(form => { title = form.Text; form.Close(); });
            Ui.Handle(Objects.Panel<RecordEditorForm>(), "_ImageButtonClicked");    // a track map may be viewed alone
            Assert.Equal("Track map", title);

            Objects.Select(main, 0);
            Assert.True(disabled(Objects.Panel<EntryEditorForm>(), new[] { "label8", "ComboAttachType", "label1", "ComboFontName", "ChkInWorld", "ChkOnFace", "ChkInMap", "ChkOnMain" }));
            Ui.Answer("OK");
            Ui.Handle(Objects.Panel<RecordEditorForm>(), "_ImageButtonClicked");
            Assert.Contains("needs a registered edition", Ui.Shown.Last());

            Objects.Add(main, 9, true);
            Assert.True(disabled(Objects.Panel<SettingsForm2>(), new[] { "zoomColorBox", "partComboBox", "toggleCheckBox", "headingNumeric", "arcNumeric",
                "frameCheckBox", "flashCheckBox", "secondaryArcCheckBox", "pulseCheckBox", "nameCheckBox", "nameTextBox", "pulseIntervalNumeric" }));
            Assert.True(Ui.Get<ComboBox>(Objects.Panel<SettingsForm2>(), "playerComboBox").Enabled);
            string state = State();
            Ui.Answer("OK");
            Ui.Handle(Objects.Panel<SettingsForm2>(), "changeVariablesButton_Click");
            Assert.Contains("not available in Basic or Standard mode", Ui.Shown.Last());
            Assert.Equal(state, State());
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void PanelRulesNoneFieldItemsSentinelLimitsColourSwitchesAndClampedValues()
    {
        MainForm main = Objects.Start(Objects.Gps());
        try
        {
            main.CurrentTime = 5;
            Objects.Select(main, 0);
            Ui.Handle(main, "ShowDetails");
            // a field list's first item stores no field: (none), or (default) / (automatic) where the object has its own value
            ComboBox attach = Ui.Get<ComboBox>(Objects.Panel<EntryEditorForm>(), "ComboAttachTo");
            Assert.Equal("Speed", attach.SelectedItem);
            attach.SelectedItem = "(none)";
            Assert.Equal("", Core.CharsToString(Objects.Block<Api.EntryRecord>(0).szAttachParamString));
            Assert.Equal("(none)", Ui.Get<ComboBox>(Objects.Panel<EntryEditorForm>(), "ComboAttachTo").SelectedItem);
            Objects.Undo(main);
            Objects.Add(main, 15, true);
            Assert.Equal("(default)", Ui.Get<ComboBox>(Objects.Panel<EntryEditorForm>(), "ComboAttachTo").SelectedItem);
            Objects.Add(main, 17, true);
            Assert.Equal("(automatic)", Ui.Get<ComboBox>(Objects.Panel<EntryEditorForm>(), "ComboAttachTo").SelectedItem);
            uint g = Objects.Add(main, 14, true);
            Ui.Get<ComboBox>(Objects.Panel<GForceSettingsForm>(), "comboFieldX").SelectedItem = "Speed";
            Assert.Equal("Speed", Core.CharsToString(Objects.Block<GForceSettingsForm.GForceParamStruct>(g).FieldX));
            Ui.Get<ComboBox>(Objects.Panel<GForceSettingsForm>(), "comboFieldX").SelectedItem = "(none)";
            Assert.Equal("", Core.CharsToString(Objects.Block<GForceSettingsForm.GForceParamStruct>(g).FieldX));

            // colours: the top byte switches a colour off and keeps it
            Ui.Get<CheckBox>(Objects.Panel<GForceSettingsForm>(), "checkShadow").Checked = true;
            Assert.Equal(0u, Objects.Block<GForceSettingsForm.GForceParamStruct>(g).ShadowColor >> 24);
            Objects.Select(main, 1);
            Ui.Get<CheckBox>(Objects.Panel<TrackMapForm>(), "checkBoxMapColor").Checked = false;
            Assert.Equal(0xFFFFFFFFu, Objects.Block<TrackMapForm.TrackMapParamStruct>(1).MapColor);
            Ui.Get<CheckBox>(Objects.Panel<TrackMapForm>(), "checkBoxMapColor").Checked = true;
            Assert.Equal(0x00FFFFFFu, Objects.Block<TrackMapForm.TrackMapParamStruct>(1).MapColor);

            // limits: a box switches a limit on with its value; off stores the sentinel and greys the value
            Objects.Select(main, 0);
            string shown = Objects.Frame(main);
            Ui.Get<CheckBox>(Objects.Panel<EntryEditorForm>(), "ChkMinHideRange").Checked = true;
            Ui.Get<NumericUpDown>(Objects.Panel<EntryEditorForm>(), "NumMinHideRange").Value = 60;    // shown from 60 on: 50 is hidden
            Assert.Equal(60, Objects.Block<Api.EntryRecord>(0).fMinHideRange);
            Assert.NotEqual(shown, Objects.Frame(main));
            Ui.Get<CheckBox>(Objects.Panel<EntryEditorForm>(), "ChkMinHideRange").Checked = false;
            Assert.True(Objects.Block<Api.EntryRecord>(0).fMinHideRange <= -999999999);
            Assert.False(Ui.Get<NumericUpDown>(Objects.Panel<EntryEditorForm>(), "NumMinHideRange").Enabled);
            Assert.Equal(shown, Objects.Frame(main));
            Ui.Answer(form => { Core.ColorPicker.Color = Color.Red; Ui.Click(form, "OK"); });
            Ui.Handle(Objects.Panel<EntryEditorForm>(), "EditColor_Click");
            Assert.Equal(0xFFFF0000u, Objects.Block<Api.EntryRecord>(0).colColor);
            // without its background the box grows: two undo steps, the colour stays
            Api.DeviceInfo box = Objects.Info(0);
            Ui.Get<CheckBox>(Objects.Panel<EntryEditorForm>(), "ChkShowItemBackground").Checked = false;
            Assert.Equal(box.fWidth + 1.5f, Objects.Info(0).fWidth);
            Objects.Undo(main);
            Objects.Undo(main);
            Assert.Equal(box.fWidth, Objects.Info(0).fWidth);
            Assert.Equal(0xFFFF0000u, Objects.Block<Api.EntryRecord>(0).colColor);
            uint dial = Objects.Add(main, 9, true), bar = Objects.Add(main, 10, true);
            Ui.Get<CheckBox>(Objects.Panel<SettingsForm>(), "minCheckBox").Checked = true;
            Assert.Equal(0, Objects.Block<Api.SettingsRecord>(bar).Min);
            Ui.Get<CheckBox>(Objects.Panel<SettingsForm>(), "minCheckBox").Checked = false;
            Assert.True(Objects.Block<Api.SettingsRecord>(bar).Min >= 99999999.9f);
            Objects.Select(main, dial);
            Ui.Get<CheckBox>(Objects.Panel<SettingsForm2>(), "useYCheckBox").Checked = true;
            Assert.Equal(100, Objects.Block<Api.SettingsRecord2>(dial).maxValue);
            Ui.Get<CheckBox>(Objects.Panel<SettingsForm2>(), "useYCheckBox").Checked = false;
            Assert.True(Objects.Block<Api.SettingsRecord2>(dial).maxValue <= -1e8f);
            Assert.False(Ui.Get<NumericUpDown>(Objects.Panel<SettingsForm2>(), "yNumeric").Enabled);

            // a value beyond a box's range shows clamped, and is kept when another box is changed
            uint clip = Objects.Add(main, 1);
            Ui.Get<HScrollBar>(Objects.Panel<SliderForm>(), "scaleScrollBar").Value = 150;
            Assert.Equal(150, Objects.Info(clip).fWidth);
            Assert.Equal(100, Ui.Get<NumericUpDown>(Objects.Panel<MacroForm>(), "widthBox").Value);
            Ui.Get<NumericUpDown>(Objects.Panel<MacroForm>(), "leftBox").Value = 5;
            Assert.Equal(new[] { 5f, 150f }, new[] { Objects.Info(clip).fLeft, Objects.Info(clip).fWidth });
        }
        finally { Ui.Close(main); }
    }
}
