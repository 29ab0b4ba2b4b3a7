using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// The preview and its transport: position bar, buttons, time labels, volume, the unregistered limit.
public class PlaybackTests
{
    // Answers the time prompt (Dialogs) with a text.
    internal static Action<Form> Type(string text) => f => { Ui.Find(f, c => c is TextBox).Text = text; Ui.Click(f, "OK"); };

    // Does what prompts for a time (Dialogs), answering with a text, then the message boxes that follow with these
    // buttons; then lets the hidden dialog be seen, since the program shows the same one again.
    internal static void Prompt(Action click, string text, params string[] then)
    {
        Ui.Answer(Type(text));
        foreach (string button in then)
            Ui.Answer(button);
        click();
        Ui.Pump(60);
    }

    // A click on a control without PerformClick (a label).
    internal static void Click(Control control) => Ui.Call(control, "OnClick", EventArgs.Empty);

    static object Engine(string field) =>
        typeof(Core.PlaybackEngine).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

    // What the preview shows now: the values of the objects in the current frame.
    internal static string Frame()
    {
        string csv = Path.Combine(Path.GetTempPath(), "rr2-tests", "frame.csv");
        Assert.Equal(0, Core.PlaybackEngine.Export(csv));
        return File.ReadAllText(csv);
    }

    static string Key(int id) => ResourceStrings.LoadStringResource(id);

    [Fact]
    public void PositionBarMovesThePreviewAndTheTimeLabel()
    {
        MainForm main = Ui.Start(Ui.DataLog());
        try
        {
            TrackBar bar = Ui.Get<TrackBar>(main, "positionTrack");
            Assert.Contains("Speed 0", Frame());
            bar.Value = bar.Maximum / 2;
            Ui.Handle(main, "OnPositionScroll");
            Assert.Equal(5f, main.CurrentTime, 2);
            Assert.Equal("00:00:05.00", Ui.Get<Label>(main, "positionLabel").Text);
            Assert.Contains("Speed 50", Frame());
            main.PreviewQuality = 0;
            main.SaveXsfSeparately = false;
            bar.Value = bar.Maximum / 4;
            Ui.Handle(main, "OnPositionScroll");
            Assert.Equal(0u, (uint)Engine("quality"));
            main.SaveXsfSeparately = true;
            bar.Value = bar.Maximum / 5;
            Ui.Handle(main, "OnPositionScroll");
            Assert.Equal(5u, (uint)Engine("quality"));
            Assert.Equal("00:00:02.00", Ui.Get<Label>(main, "positionLabel").Text);
            Ui.Call(main, "OnMouseRefresh", bar, null);
            Assert.Equal(0u, (uint)Engine("quality"));
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void TransportButtonsPlayPauseStopAndSeek()
    {
        MainForm main = Ui.Start(Ui.DataLog());
        try
        {
            Button play = Ui.Get<Button>(main, "playPauseButton");
            Label time = Ui.Get<Label>(main, "positionLabel");
            TrackBar bar = Ui.Get<TrackBar>(main, "positionTrack");
            play.PerformClick();
            Assert.Equal(1u, Core.PlaybackEngine.PlayingCount());
            Assert.Equal(Key(1183580372), play.ImageKey);
            Ui.Pump(600);
            Assert.InRange(main.CurrentTime, 0.3f, 9f);
            Assert.Equal(Core.ValueFormatter.FormatTime(main.CurrentTime), time.Text);
            Assert.True(bar.Value > 0);
            play.PerformClick();
            float paused = main.CurrentTime;
            Assert.Equal(0u, Core.PlaybackEngine.PlayingCount());
            Assert.Equal(Key(1183580353), play.ImageKey);
            Ui.Pump(200);
            Assert.Equal(paused, main.CurrentTime);
            Assert.Contains("Speed " + (int)(paused * 10), Frame());
            play.PerformClick();
            Ui.ClickField(main, "applyButton");
            Assert.Equal(0u, Core.PlaybackEngine.PlayingCount());
            Assert.Equal(Key(1183580353), play.ImageKey);
            Assert.Equal("00:00:00.00", time.Text);
            Assert.Equal(0, bar.Value);
            Ui.ClickField(main, "moveDownButton");
            Assert.Equal("00:00:01.00", time.Text);
            Ui.ClickField(main, "browseButton");
            Assert.Equal(1f + 1f / main.FrameRate, main.CurrentTime, 3);
            Ui.ClickField(main, "moveUpButton");
            Assert.Equal(1f, main.CurrentTime, 3);
            Ui.ClickField(main, "removeButton");
            Ui.ClickField(main, "removeButton");
            Assert.Equal("00:00:00.00", time.Text);
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void TimeAndLengthLabelsTakeATypedTime()
    {
        MainForm main = Ui.Start(Ui.DataLog());
        try
        {
            Label time = Ui.Get<Label>(main, "positionLabel"), length = Ui.Get<Label>(main, "infoLabel");
            Prompt(() => Click(time), "0:04.5");
            Assert.Equal("00:00:04.50", time.Text);
            Assert.Contains("Speed 45", Frame());
            Prompt(() => Click(length), "00:00:20.00");
            Assert.Equal(20f, Core.BusyState.GetTiming(1));
            Assert.Equal("00:00:20.00", length.Text);
            Assert.Equal(System.Drawing.Color.Blue, length.ForeColor);
            // Letters are refused as they are typed; what gets through and does not parse is 0; past the end is the end.
            KeyPressEventArgs letter = new KeyPressEventArgs('x'), digit = new KeyPressEventArgs('7');
            Ui.Answer(f =>
            {
                Ui.Call(Ui.Find(f, c => c is TextBox), "OnKeyPress", letter);
                Ui.Call(Ui.Find(f, c => c is TextBox), "OnKeyPress", digit);
                Type("1..5")(f);
            });
            Click(time);
            Ui.Pump(60);
            Assert.True(letter.Handled);
            Assert.False(digit.Handled);
            Assert.Equal("00:00:00.00", time.Text);
            Prompt(() => Click(time), "1:00");
            Assert.Equal("00:00:20.00", time.Text);
            Ui.Answer("Cancel");
            Click(length);
            Assert.Equal(20f, Core.BusyState.GetTiming(1));
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void VolumeAndMuteReachTheEngineAndAreRemembered()
    {
        MainForm main = Ui.Start();
        try
        {
            NumericUpDown volume = Ui.Get<NumericUpDown>(main, "volumeUpDown");
            Button mute = Ui.Get<Button>(main, "soundButton");
            volume.Value = 40;
            Assert.Equal(40u, (uint)Engine("volume"));
            mute.PerformClick();
            Assert.Equal(0u, (uint)Engine("volume"));
            Assert.Equal(Key(1183580399), mute.ImageKey);
            volume.Value = 30;
            Assert.Equal(0u, (uint)Engine("volume"));
            mute.PerformClick();
            Assert.Equal(30u, (uint)Engine("volume"));
            Assert.Equal(Key(1183580299), mute.ImageKey);
            Ui.Close(main);
            Core.PlaybackEngine.SetVolume(100);
            main = Ui.Start();
            Assert.Equal(30m, Ui.Get<NumericUpDown>(main, "volumeUpDown").Value);
            Assert.Equal(30u, (uint)Engine("volume"));
        }
        finally
        {
            Ui.Close(main);
            AppHelper.WriteRegistryInt("Volume", 100);
        }
    }

    [Fact]
    public void UnregisteredPreviewStopsAt239_5Seconds()
    {
        MainForm main = Ui.Start(Ui.DataLog());
        try
        {
            Label time = Ui.Get<Label>(main, "positionLabel"), length = Ui.Get<Label>(main, "infoLabel");
            Assert.NotEqual(Core.DefaultMode, Core.Mode);
            Prompt(() => Click(length), "5:00");
            Prompt(() => Click(time), "4:10");
            Assert.Equal("00:03:59.50", time.Text);
            Ui.ClickField(main, "moveDownButton");
            Assert.Equal(239.5f, main.CurrentTime);
            Prompt(() => Click(time), "3:59.2");
            Ui.ClickField(main, "playPauseButton");
            Ui.Pump(800);
            Assert.Equal(0u, Core.PlaybackEngine.PlayingCount());
            Assert.Equal(239.5f, main.CurrentTime);
            Assert.Equal(Key(1183580353), Ui.Get<Button>(main, "playPauseButton").ImageKey);
        }
        finally { Ui.Close(main); }
    }
}
