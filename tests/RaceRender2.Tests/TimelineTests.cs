using System.Linq;
using System.Windows.Forms;
using Xunit;

// The timeline window (MapEditForm) and the lap list (ValueTableForm), as the main window opens them.
public class TimelineTests
{
    static MapEditForm Open(MainForm main)
    {
        Ui.ClickField(main, "saveButton");
        return MainForm.ChildForms.toolForm;
    }

    // A click in the timeline's drawing (rows of 20 px under a 20 px ruler; the data log fills 300 px when fitted).
    static void ClickAt(MapEditForm timeline, int x, int y) =>
        Ui.Call(timeline, "pictureBox1_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));

    static string Hover(MapEditForm timeline, int x, int y)
    {
        Ui.Call(timeline, "pictureBox1_MouseMove", Ui.Get<PictureBox>(timeline, "pictureBox1"), new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
        ToolTip tip = Ui.Get<ToolTip>(timeline, "toolTip2");
        return tip.Active ? Ui.Get<Control>(tip, "tooltip_window").Text : null;
    }

    static string Selected(MainForm main) => Ui.Get<ListView>(main, "itemsList").SelectedItems.Cast<ListViewItem>().Single().Text;

    [Fact]
    public void TimelineZoomsScrollsShowsTipsAndPicksAnObjectAndTime()
    {
        MainForm main = Ui.Start(Ui.DataLog());
        try
        {
            main.AddFile(Ui.DataLog("second.csv"));
            MapEditForm timeline = Open(main);
            Assert.True(timeline.Visible);
            ClickAt(timeline, 150, 30);
            Assert.Equal(5f, main.CurrentTime, 2);
            Assert.Equal("00:00:05.00", Ui.Get<Label>(main, "positionLabel").Text);
            Assert.Equal("Digital value 2", Selected(main));
            Ui.ClickField(timeline, "button1");
            ClickAt(timeline, 150, 30);
            Assert.Equal(2.5f, main.CurrentTime, 2);
            Ui.ClickField(timeline, "button2");
            Ui.ClickField(timeline, "button2");
            ClickAt(timeline, 60, 30);
            Assert.Equal(4f, main.CurrentTime, 2);
            Ui.ClickField(timeline, "button3");
            HScrollBar across = Ui.Get<HScrollBar>(timeline, "hScrollBar1");
            across.Value = across.Maximum / 5;
            Ui.Call(timeline, "hScrollBar1_Scroll", across, new ScrollEventArgs(ScrollEventType.ThumbPosition, across.Value));
            VScrollBar down = Ui.Get<VScrollBar>(timeline, "vScrollBar1");
            down.Value = 2;
            Ui.Call(timeline, "vScrollBar1_Scroll", down, new ScrollEventArgs(ScrollEventType.ThumbPosition, 2));
            ClickAt(timeline, 30, 30);
            Assert.Equal(3f, main.CurrentTime, 2);
            Assert.Equal("Digital value", Selected(main));
            string tip = Hover(timeline, 60, 30);
            Assert.Contains("Object: Digital value", tip);
            Assert.Contains("Time: 00:00:04.00", tip);
            Ui.Get<CheckBox>(timeline, "checkBox1").Checked = false;
            Assert.Null(Hover(timeline, 90, 30));
            timeline.Close();
            timeline = Open(main);
            Assert.False(Ui.Get<CheckBox>(timeline, "checkBox1").Checked);
            Assert.Null(Hover(timeline, 60, 30));
            Ui.Get<CheckBox>(timeline, "checkBox1").Checked = true;
            Assert.NotNull(Hover(timeline, 60, 30));
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void TimelineAddsEditsShiftsAndDeletesKeysAndObjects()
    {
        MainForm main = Ui.Start(Ui.DataLog());
        try
        {
            MapEditForm timeline = Open(main);
            ClickAt(timeline, 60, 30);
            PlaybackTests.Prompt(() => Ui.ClickField(timeline, "button5"), "4");
            Assert.Equal(1u, Core.EntryLookup.GetKeyCount(0));
            Assert.Equal(4f, Core.EntryLookup.GetKeyTime(0, 0));
            Assert.Equal(4f, main.CurrentTime);
            Assert.True(MainForm.ChildForms.itemForm.Visible);
            Ui.Answer(f => { Ui.Get<TextBox>(f, "txtTime").Text = "00:00:06.00"; Ui.Click(f, "OK"); });
            Ui.ClickField(timeline, "button6");
            Assert.Equal(6f, Core.EntryLookup.GetKeyTime(0, 0));
            Assert.Equal("00:00:06.00", Ui.Get<Label>(main, "positionLabel").Text);
            PlaybackTests.Prompt(() => Ui.ClickField(timeline, "button8"), "-1.5");
            Assert.Equal(4.5f, Core.EntryLookup.GetKeyTime(0, 0));
            Assert.Equal(4.5f, main.CurrentTime);
            Ui.Answer("Yes");
            Ui.ClickField(timeline, "button7");
            Assert.Equal(0u, Core.EntryLookup.GetKeyCount(0));
            Assert.Equal(1u, Core.BreakpointApi.Count());
            Ui.Answer("Yes");
            Ui.ClickField(timeline, "button7");
            Assert.Equal(0u, Core.BreakpointApi.Count());
            Assert.Empty(Ui.Get<ListView>(main, "itemsList").Items);
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void TimelineRefusesKeysOutsideTheirPlace()
    {
        MainForm main = Ui.Start(Ui.DataLog());
        try
        {
            MapEditForm timeline = Open(main);
            int before = Ui.Shown.Count;
            Ui.Answer("OK");
            Ui.ClickField(timeline, "button5");
            Ui.Answer("OK");
            Ui.ClickField(timeline, "button6");
            ClickAt(timeline, 60, 30);
            PlaybackTests.Prompt(() => Ui.ClickField(timeline, "button5"), "0", "OK");
            PlaybackTests.Prompt(() => Ui.ClickField(timeline, "button8"), "-1", "OK");
            PlaybackTests.Prompt(() => Ui.ClickField(timeline, "button5"), "3");
            PlaybackTests.Prompt(() => Ui.ClickField(timeline, "button5"), "6");
            ClickAt(timeline, 210, 30);
            PlaybackTests.Prompt(() => Ui.ClickField(timeline, "button8"), "-4", "OK");
            // the last key cannot pass the end of the log (10 s)
            Form edit = null;
            Ui.Answer(f => { edit = f; Ui.Get<TextBox>(f, "txtTime").Text = "00:00:12.00"; Ui.Later(f, () => Ui.Click(f, "OK")); });
            Ui.Answer(box => { Ui.Click(box, "OK"); Ui.Later(edit, () => Ui.Click(edit, "Cancel")); });
            Ui.ClickField(timeline, "button6");
            Assert.Contains("should not go past the END of Log", Ui.Shown.Last());
            foreach (int id in new[] { 1183598380, 1183598445, 1183636581, 1183611298, 1183611374 })
                Assert.Single(Ui.Shown.Skip(before), t => t.Contains(ResourceStrings.LoadStringResource(id)));
            Assert.Equal(6f, Core.EntryLookup.GetKeyTime(0, 1));
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void TimelineChangesTheLength()
    {
        MainForm main = Ui.Start(Ui.DataLog());
        try
        {
            MapEditForm timeline = Open(main);
            PlaybackTests.Prompt(() => Ui.ClickField(timeline, "button4"), "20");
            Assert.Equal(20f, Core.BusyState.GetTiming(0));
            Assert.Equal("00:00:20.00", Ui.Get<Label>(main, "infoLabel").Text);
            ClickAt(timeline, 150, 30);
            Assert.Equal(10f, main.CurrentTime, 2);
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void LapListFollowsTheInputsAndMovesTheTimeToALap()
    {
        MainForm main = Ui.Start(Ui.DataLog());
        try
        {
            Ui.AnswerFile(Ui.Temp("laps a.csv", "Lap,Time\n1,65.0\n2,1:03.5\n3,64.25\n"), Ui.Temp("laps b.csv", "Lap,Time\n1,70\n2,71\n"));
            Ui.Answer(f => f.Close());
            Ui.Answer(f => f.Close());
            Ui.ClickField(main, "addInputButton");
            ListView inputs = Ui.Get<ListView>(main, "lanesList");
            inputs.Items.Cast<ListViewItem>().Single(i => i.Text == "laps b").Selected = true;
            Ui.ClickField(main, "lockButton");
            ValueTableForm laps = MainForm.ChildForms.nodeForm;
            ListBox list = Ui.Get<ListBox>(laps, "listBox");
            Assert.Equal("laps b", Ui.Get<ComboBox>(laps, "comboBox").Text);
            Assert.Equal(new[] { "Lap 000: 00:01:10.00\n", "Lap 001: 00:01:11.00\n", "Lap 002 (not finished)" }, list.Items.Cast<string>());
            inputs.SelectedItems.Clear();
            inputs.Items.Cast<ListViewItem>().Single(i => i.Text == "laps a").Selected = true;
            Assert.Equal("laps a", Ui.Get<ComboBox>(laps, "comboBox").Text);
            Assert.Equal("Lap 001: 00:01:03.50\n", list.Items[1]);
            list.SelectedIndex = 2;
            Assert.Equal("00:02:08.50", Ui.Get<Label>(main, "positionLabel").Text);
            Ui.Answer("Cancel");
            Ui.Click(laps, "Sync");
            Assert.Contains("Synchronise input", Ui.Shown.Last());
            Assert.Contains("laps a", Ui.Shown.Last());
        }
        finally { Ui.Close(main); }
    }
}
