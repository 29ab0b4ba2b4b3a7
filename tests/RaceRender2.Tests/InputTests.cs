using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;
using static ProjectTests;

public class InputTests
{
    internal static string Laps() => Ui.Temp("laps.csv", "Lap,Time\n1,1:02.50\n2,61.0\n");

    static void Select(MainForm main, string input)
    {
        foreach (ListViewItem item in Ui.Get<ListView>(main, "lanesList").Items)
            item.Selected = item.Text == input;
    }

    static Core.DeviceTable.ChannelInfo Info(string input) => (Core.DeviceTable.ChannelInfo)Marshal.PtrToStructure(
        Core.DeviceTable.GetChannelInfo(Core.DeviceTable.FindChannel(input)), typeof(Core.DeviceTable.ChannelInfo));

    // The picker that a lap timing input opens, closed with its cancel button.
    static void CancelPicker() => Ui.Answer(f => Ui.Click(f, "Delete Detail"));

    // Types a name into the list's in-place edit box and presses Enter.
    static void TypeName(MainForm main, string name)
    {
        object items = Ui.Get<object>(Ui.Get<ListView>(main, "lanesList"), "item_control");
        Ui.Get<TextBox>(items, "edit_text_box").Text = name;
        Ui.Call(items, "LabelEditFinished", null, EventArgs.Empty);
    }

    // Adds inputs with the Add button of the inputs list.
    static void Add(MainForm main, params string[] files)
    {
        Ui.AnswerFile(files);
        Ui.ClickField(main, "addInputButton");
    }

    // Files dropped on the main window.
    static void Drop(MainForm main, params string[] files) => typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic)
        .Invoke(main, new object[] { new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.Link, DragDropEffects.Link) });

    [Fact]
    public void AddInputsFromMenuButtonDropAndCommandLine()
    {
        string a = Ui.DataLog("a.csv"), b = Ui.DataLog("b.csv"), c = Ui.DataLog("c.csv"), bad = Ui.Temp("bad.csv", "no numbers\n");
        MainForm main = Ui.Start(a);    // command line
        try
        {
            Assert.Equal("a", Inputs(main));
            Assert.Equal("Digital value", Objects(main));
            Ui.AnswerFile(b, c);
            Ui.ClickField(main, "redoMenuItem");    // File > Add inputs (Ctrl+I), two files
            Assert.Equal("a,b,c", Inputs(main));
            string report = null;
            Ui.AnswerFile(bad, Ui.DataLog("d.csv"));
            Ui.Answer(f => { report = f.GetType().Name + Ui.TextOf(f); Ui.Click(f, "OK"); });
            Ui.ClickField(main, "addInputButton");    // the inputs' Add button, one bad file among good
            Assert.StartsWith("TextViewerDialog", report);
            Assert.Contains("Some files could not be imported", report);
            Assert.Contains(bad, report);
            Assert.Equal("a,b,c,d", Inputs(main));
            Assert.Equal(4, Objects(main).Split(',').Count(o => o.StartsWith("Digital value")));
            CancelPicker();
            Drop(main, Laps());
            Assert.StartsWith("Background Details", Ui.Shown.Last());
            Assert.Equal("a,b,c,d,laps", Inputs(main));
            Assert.Equal(4U, Core.BreakpointApi.Count());
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void InputsAreRenamedInPlaceMovedAndDeletedAfterConfirmation()
    {
        MainForm main = Ui.Start();
        try
        {
            Add(main, Ui.DataLog("a.csv"), Ui.DataLog("b.csv"));
            Select(main, "a");
            Ui.ClickField(main, "listPasteItem");    // Rename
            TypeName(main, "front");
            Assert.Equal("front,b", Inputs(main));
            Assert.Equal(0U, Core.DeviceTable.FindChannel("front"));
            Ui.ClickField(main, "muteButton");    // Down
            Assert.Equal("b,front", Inputs(main));
            Assert.Equal(1U, Objects.Info(Core.BreakpointApi.IndexOf("Digital value")).ChannelIndex);    // its object follows it
            Ui.ClickField(main, "soloButton");    // Up
            Assert.Equal("front,b", Inputs(main));
            Ui.Answer("No");
            Ui.ClickField(main, "removeInputButton");    // Delete
            Assert.Contains("Remove the input \"front\"", Ui.Shown.Last());
            Assert.Equal("front,b", Inputs(main));
            Ui.Answer("Yes");
            Ui.ClickField(main, "removeInputButton");
            Assert.Equal("b", Inputs(main));
            Assert.Equal(255, Objects.Info(Core.BreakpointApi.IndexOf("Digital value")).ChannelIndex);
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void PropertiesDetailsAndSyncShowAndShiftTheInput()
    {
        MainForm main = Ui.Start();
        try
        {
            Add(main, Ui.DataLog("a.csv"));
            Select(main, "a");
            string properties = null;
            Ui.Answer(f => { properties = Ui.TextOf(f); Ui.Get<TextBox>(f, "startBox").Text = "00:00:02.00"; Ui.Click(f, "OK"); });
            Ui.ClickField(main, "inputPropertiesButton");
            Assert.Contains("Type: Data log", properties);
            Assert.Contains("Fields: 3", properties);
            Assert.Equal(2f, Info("a").StartOffset);
            Ui.Answer(PlaybackTests.Type("5"));
            Ui.Handle(main, "ApplyPositionInput");    // click on the time label: 5 s
            Ui.ClickField(main, "recordButton");    // Details
            Ui.Pump(400);
            ListView fields = Ui.Get<ListView>(MainForm.ChildForms.previewForm, "fieldList");
            Assert.True(MainForm.ChildForms.previewForm.Visible);
            Assert.Equal("Speed 30", fields.Items[1].Text + " " + fields.Items[1].SubItems[1].Text);    // data time 5 - 2
            MainForm.ChildForms.previewForm.Close();
            Ui.ClickField(main, "listMoveDownItem");    // Reset
            Assert.Equal(0f, Info("a").StartOffset);
            Ui.Answer(f => { Ui.Click(f, "Start here"); Ui.Click(f, "OK"); });
            Ui.ClickField(main, "syncInputButton");    // Sync: the input starts at 5 s
            Assert.Equal(5f, Info("a").StartOffset);
            Ui.Answer(PlaybackTests.Type("7"));
            Ui.Handle(main, "ApplyPositionInput");
            float dataOffset = Info("a").DataOffset, live = 0;
            Ui.Answer(f =>
            {
                Ui.Get<TextBox>(f, "offsetBox").Text = "4";
                Ui.Click(f, "Start here");
                live = Info("a").StartOffset;
                Ui.Click(f, "Cancel");
            });
            Ui.ClickField(main, "listCutItem");    // Sync from the list's menu, cancelled
            Assert.Equal(7f, live);    // applied while the dialog is open
            Assert.Equal(5f, Info("a").StartOffset);
            Assert.Equal(dataOffset, Info("a").DataOffset);
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void LapInputsMakeLapObjectsAndAnyInputGetsABoundObject()
    {
        MainForm main = Ui.Start();
        try
        {
            Ui.AnswerFile(Ui.DataLog("a.csv"), Laps());
            CancelPicker();
            Ui.ClickField(main, "addInputButton");
            Select(main, "laps");
            Ui.ClickField(main, "volumeResetItem");    // lap timer and lap list
            Assert.Equal("Lap list,Lap timer,Digital value", Objects(main));
            Ui.ClickField(main, "colorBlueItem");    // split timer
            Assert.Equal("Split timer,Lap list,Lap timer,Digital value", Objects(main));
            Assert.Equal(1, Objects.Info(Core.BreakpointApi.IndexOf("Split timer")).ChannelIndex);
            Select(main, "a");
            Ui.Answer("OK");
            Ui.ClickField(main, "colorBlueItem");
            Assert.Contains("lap timing", Ui.Shown.Last());
            Ui.Answer(f => { Ui.Get<ListBox>(f, "kindList").SelectedItem = "Dial gauge"; Ui.Click(f, "OK"); });
            Ui.ClickField(main, "listCopyItem");    // Add object to this input
            Assert.Equal(0, Objects.Info(Core.BreakpointApi.IndexOf("Dial gauge")).ChannelIndex);
            Assert.Equal("Dial gauge", Ui.Get<ListView>(main, "itemsList").SelectedItems[0].Text);
            Assert.True(MainForm.ChildForms.itemForm.Visible);
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void FieldValuesAreExportedAtTheTimeAndOverATypedDuration()
    {
        string now = Ui.Output("now.csv"), span = Ui.Output("span.csv"), rest = Ui.Output("rest.csv");
        MainForm main = Ui.Start();
        try
        {
            Add(main, Ui.DataLog("a.csv"));
            Select(main, "a");
            Ui.Answer(PlaybackTests.Type("3"));
            Ui.Handle(main, "ApplyPositionInput");
            Ui.AnswerFile(now);
            Ui.ClickField(main, "listPropertiesItem");    // Export values at this time
            Assert.Equal(new[] { "Time,Speed,RPM", "3,30,1300" }, File.ReadAllLines(now));
            Ui.Answer(PlaybackTests.Type("0.05"));
            Ui.Answer("OK");
            Ui.ClickField(main, "listRefreshItem");    // Export values over a duration: too short
            Assert.Contains("too short", Ui.Shown.Last());
            Assert.False(File.Exists(span));
            Ui.Answer(PlaybackTests.Type("2"));
            Ui.AnswerFile(span);
            Ui.ClickField(main, "listRefreshItem");
            Assert.Equal(new[] { "Time,Speed,RPM", "3,30,1300", "4,40,1400", "5,50,1500" }, File.ReadAllLines(span));
            Ui.Answer(PlaybackTests.Type(""));
            Ui.AnswerFile(rest);
            Ui.ClickField(main, "listRefreshItem");    // empty: to the end
            Assert.Equal(9, File.ReadAllLines(rest).Length);
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void PreviewLayerTogglesHideTheirKindOfObjectAndAreRememberedAtTheNextStart()
    {
        string[] toggles = { "fontSizeMenuItem", "fontBoldItem", "fontItalicItem", "fontUnderlineItem", "colorMenuItem", "colorRedItem", "colorGreenItem" };
        uint[] kinds = { 1, 2, 3, 4, 7 };
        // Dropped from a folder of their own, removed after: Mono's file dialogs make thumbnails of their folder's pictures.
        string media = Path.Combine(Path.GetTempPath(), "rr2-tests", "media"), picture = Path.Combine(media, "picture.png");
        Directory.CreateDirectory(media);
        using (Bitmap bitmap = new Bitmap(8, 8))
            bitmap.Save(picture);
        File.WriteAllText(Path.Combine(media, "clip.avi"), "video");
        MainForm main = Ui.Start();
        try
        {
            CancelPicker();
            Drop(main, Ui.DataLog("a.csv"), Path.Combine(media, "clip.avi"), Ui.Temp("gps.csv", "Time,Lat,Lon\n0,51.5,-0.1\n1,51.6,-0.2\n"), Laps(), picture);
            Assert.Equal(kinds, Enumerable.Range(0, 5).Select(i => Core.DeviceTable.GetChannelKind((uint)i)));
            uint[] marks = new uint[5];    // a rectangle on each input, side by side
            for (int i = 0; i < 5; i++)
            {
                Core.BreakpointApi.DeviceInfo info = Objects.Info(marks[i] = Core.BreakpointApi.Add(4, (byte)i));
                info.fLeft = i * 20;
                info.fTop = 0;
                info.fWidth = info.fHeight = 10;
                Core.BreakpointApi.SetEntry(marks[i], ref info);
            }
            main.RefreshView();
            PictureBox canvas = Ui.Get<PictureBox>(main, "canvasBox");
            Func<int, bool> shown = i => Core.PlaybackEngine.HitTest((uint)((i * 20 + 5) * canvas.Width / 100), (uint)(5 * canvas.Height / 100)) == marks[i];
            for (int k = 0; k < 7; k++)
            {
                Ui.ClickField(main, toggles[k]);
                Assert.False(Ui.Get<ToolStripMenuItem>(main, toggles[k]).Checked);
                Assert.Equal(kinds.Select(kind => kind != k + 1), Enumerable.Range(0, 5).Select(shown));
                Ui.ClickField(main, toggles[k]);
                Assert.True(Enumerable.Range(0, 5).All(shown));
            }
            Ui.ClickField(main, "fontItalicItem");    // GPS logs hidden
            Ui.Close(main);
            main = Ui.Start();
            Assert.Equal(toggles.Select(t => t != "fontItalicItem"), toggles.Select(t => Ui.Get<ToolStripMenuItem>(main, t).Checked));
            Ui.ClickField(main, "fontItalicItem");
        }
        finally
        {
            Ui.Close(main);
            AppHelper.WriteRegistryInt("PreviewMask", int.MaxValue);
            Directory.Delete(media, true);
        }
    }

    static string State(MainForm main) => Inputs(main) + "|" + Objects(main) + "|"
        + string.Join(",", Inputs(main).Split(',').Where(i => i != "").Select(i => Info(i).StartOffset + "/" + Info(i).DataOffset));

    // A change, then Ctrl+Z: the lists and the inputs' times are back as they were.
    static void Undone(MainForm main, Action change)
    {
        string before = State(main);
        change();

        Assert.NotEqual(before, State(main));
        Ui.Press(main, Keys.Control | Keys.Z);
        Assert.Equal(before, State(main));
    }

    [Fact]
    public void CtrlZUndoesEachKindOfChange()
    {
        MainForm main = Ui.Start();
        try
        {
            string a = Ui.DataLog("a.csv"), laps = Laps();
            Action add = () => { Ui.AnswerFile(a, laps); CancelPicker(); Ui.ClickField(main, "addInputButton"); };
            Undone(main, add);
            add();
            Select(main, "a");
            Undone(main, () => { Ui.ClickField(main, "listPasteItem"); TypeName(main, "front"); });
            Select(main, "a");
            Undone(main, () => Ui.ClickField(main, "muteButton"));
            Ui.Answer(PlaybackTests.Type("2"));
            Ui.Handle(main, "ApplyPositionInput");
            Action properties = () => { Ui.Answer(f => { Ui.Get<TextBox>(f, "startBox").Text = "3"; Ui.Click(f, "OK"); }); Ui.ClickField(main, "inputPropertiesButton"); };
            Undone(main, properties);
            Undone(main, () => { Ui.Answer(f => { Ui.Click(f, "Start here"); Ui.Click(f, "OK"); }); Ui.ClickField(main, "syncInputButton"); });
            properties();
            Undone(main, () => Ui.ClickField(main, "listMoveDownItem"));
            Undone(main, () => { Ui.Answer("Yes"); Ui.ClickField(main, "removeInputButton"); });
            Select(main, "a");
            Undone(main, () => { Ui.Answer(f => Ui.Click(f, "OK")); Ui.ClickField(main, "listCopyItem"); });
            Select(main, "laps");
            Undone(main, () => Ui.ClickField(main, "volumeResetItem"));
            Undone(main, () => Ui.ClickField(main, "colorBlueItem"));
        }
        finally { Ui.Close(main); }
    }
}
