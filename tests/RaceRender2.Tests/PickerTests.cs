using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ProjectTests;

public class PickerTests
{
    static string listed;
    static int previews;

    // The start-up picker: what it lists (captions, and pictures that show a preview); a click on a caption picks it.
    static void Pick(string caption) => Ui.Answer(f =>
    {
        listed = string.Join(",", f.Controls.OfType<Label>().Where(l => l.Enabled && l.Text != "" && l.Name != "labelSelect").Select(l => l.Text));
        previews = f.Controls.OfType<PictureBox>().Count(p => p.Enabled && p.Image != null);
        Control label = Ui.Find(f, c => c is Label && c.Text == caption);
        if (label != null)
            PlaybackTests.Click(label);
        else
            f.Close();
    });

    [Fact]
    public void StartUpPickerListsTheSavedTemplatesAndLoadsThePickedOrBrowsedOne()
    {
        string folder = AppHelper.GetDataFolder("background"), project = Path.Combine(folder, "Track day.rcf"), objects = Path.Combine(folder, "Lap board.rbf");
        File.Delete(project);
        File.Delete(objects);
        MainForm main = Ui.Start();
        try
        {
            main.AddFile(Ui.DataLog());
            Ui.AnswerFile(project);
            Ui.ClickField(main, "saveAsMenuItem");    // Save As: a project template
            Ui.Handle(main, "OnNewClick");
            Ui.Answer(f => { Ui.Get<ListBox>(f, "kindList").SelectedItem = "Lap timer"; Ui.Click(f, "OK"); });
            Ui.ClickField(main, "rewindButton");    // Add object: a lap timer on no input
            Ui.AnswerFile(objects);
            Ui.ClickField(main, "saveAsMenuItem");    // an object template
            Ui.Close(main);

            Ui.Settings();
            AppHelper.WriteRegistryInt("OnStartup", 1);
            Pick("Track day");
            main = Ui.Show();
            Assert.StartsWith("Camera Track", Ui.Shown.Last());
            Assert.Equal(listed.Split(',').Length, previews);
            Assert.Contains("Track day", listed.Split(','));
            Assert.Equal("run", Inputs(main));
            Assert.Equal("Digital value", Objects(main));

            Ui.Answer("No");
            Ui.Answer(f => Ui.Later(f, () => Ui.Click(f, "Tracks")));    // Browse...
            Ui.AnswerFile(project);
            Ui.Press(main, Keys.Control | Keys.N);
            Assert.Equal("Camera Track", Ui.Shown[Ui.Shown.Count - 2].Split(':')[0]);
            Assert.Equal("run", Inputs(main));

            string readme = null;
            Ui.Answer("No");
            Ui.Answer(f => Ui.Later(f, () => { Ui.Click(f, "About RaceRender 2..."); Ui.Click(f, "Delete"); }));    // readme, then cancel
            Ui.Answer(f => { readme = f.GetType().Name; Ui.Get<CheckBox>(f, "chkShow").Checked = false; Ui.Click(f, "OK"); });
            Ui.Press(main, Keys.Control | Keys.N);
            Assert.Equal("WelcomeForm", readme);
            Assert.Equal("", Inputs(main) + Objects(main));

            Ui.Close(main);    // "Show this at start up again" unticked: no picker at the next start, Ctrl+N still opens it
            int shown = Ui.Shown.Count;
            main = Ui.Show();
            Assert.Equal(shown, Ui.Shown.Count);
            Ui.Answer(f => Ui.Click(f, "Delete"));
            Ui.Press(main, Keys.Control | Keys.N);
            Assert.StartsWith("Camera Track", Ui.Shown.Last());

            Pick("Lap board");
            main.AddFile(InputTests.Laps());    // a lap timing input: object templates for it
            Assert.StartsWith("Background Details", Ui.Shown.Last());
            Assert.Equal("Lap board", listed);
            Assert.Equal((byte)Core.DeviceTable.FindChannel("laps"), Objects.Info(Core.BreakpointApi.IndexOf("Lap timer")).ChannelIndex);
        }
        finally
        {
            Ui.Close(main);
            AppHelper.WriteRegistryInt("OnStartup", 0);
            File.Delete(project);
            File.Delete(objects);
        }
    }
}
