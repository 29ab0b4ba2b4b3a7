using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

public class ProjectTests
{
    internal static string Inputs(MainForm main) => string.Join(",", Ui.Get<ListView>(main, "lanesList").Items.Cast<ListViewItem>().Select(i => i.Text));
    internal static string Objects(MainForm main) => string.Join(",", Ui.Get<ListView>(main, "itemsList").Items.Cast<ListViewItem>().Select(i => i.Text));

    [Fact]
    public void NewAsksToSaveAChangedProjectAndCancelKeepsIt()
    {
        MainForm main = Ui.Start();
        try
        {
            main.AddFile(Ui.DataLog());
            Ui.Answer("Cancel");
            Ui.ClickField(main, "openMenuItem");    // File > New
            Assert.Contains("Save it first?", Ui.Shown.Last());
            Ui.Answer("Yes");
            Ui.Answer("Cancel");            // the Save As dialog: nothing saved, nothing closed
            Ui.ClickField(main, "previousButton");    // toolbar New
            Assert.Equal("run", Inputs(main));
            Assert.StartsWith("Untitled * - ", main.Text);
            Ui.Answer("No");
            Ui.ClickField(main, "previousButton");
            Assert.Equal("", Inputs(main) + Objects(main));
            Assert.StartsWith("Untitled - ", main.Text);
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void OpenFromMenuToolbarAndCommandLineShowsTheNameAndABadFileChangesNothing()
    {
        string path = Ui.Output("laps day.rr2"), bad = Ui.Temp("bad.rr2", "not a project");
        MainForm main = Ui.Start();
        try
        {
            main.AddFile(Ui.DataLog());
            Core.BusyState.Save(path);
            Ui.Answer("No");
            Ui.Handle(main, "OnNewClick");
            Ui.AnswerFile(path);
            Ui.ClickField(main, "exportMenuItem");    // File > Open (Ctrl+O)
            Assert.Equal("run", Inputs(main));
            Assert.StartsWith("laps day - RaceRender 2", main.Text);
            Ui.AnswerFile(bad);
            Ui.Answer("OK");
            Ui.ClickField(main, "nextButton");    // toolbar Open
            Assert.Contains("not a RaceRender 2 project", Ui.Shown.Last());
            Assert.Equal("run", Inputs(main));
            Assert.StartsWith("laps day - ", main.Text);
            Ui.Close(main);
            main = Ui.Start(path);
            Assert.Equal("run", Inputs(main));
            Assert.Equal("Digital value", Objects(main));
            Assert.StartsWith("laps day - ", main.Text);
        }
        finally { Ui.Close(main); }
    }

    static byte[] Block(uint entry)
    {
        byte[] bytes = new byte[Marshal.SizeOf(typeof(Core.BreakpointApi.EntryRecord))];
        Marshal.Copy(Core.BreakpointApi.GetElementParams(entry), bytes, 0, bytes.Length);
        return bytes;
    }

    [Fact]
    public void SaveAsAndSaveClearTheMarkAndOpeningGivesTheProjectBack()
    {
        string path = Ui.Output("roundtrip.rr2");
        MainForm main = Ui.Start();
        try
        {
            main.AddFile(Ui.DataLog());
            Core.EntryLookup.AddKey(0, 4f);
            Core.BreakpointApi.EntryRecord record = global::Objects.Block<Core.BreakpointApi.EntryRecord>(0);
            record.nSize = 33;
            IntPtr block = Core.StructToHGlobal(record);
            Core.BreakpointApi.SetElementParams(0, block);
            Marshal.FreeHGlobal(block);
            byte[] saved = Block(0);
            Ui.AnswerFile(path);
            Ui.ClickField(main, "saveAsMenuItem");    // File > Save As
            Assert.StartsWith("roundtrip - RaceRender 2", main.Text);
            main.SetModified(true);
            Assert.StartsWith("roundtrip * - ", main.Text);
            Ui.ClickField(main, "recentMenuItem");    // File > Save (Ctrl+S): no dialog
            Assert.StartsWith("roundtrip - ", main.Text);
            Ui.Handle(main, "OnNewClick");
            Assert.Equal("", Inputs(main) + Objects(main));
            Ui.AnswerFile(path);
            Ui.ClickField(main, "exportMenuItem");
            Assert.Equal("run", Inputs(main));
            Assert.Equal("Digital value", Objects(main));
            Assert.Equal(4f, Core.EntryLookup.GetKeyTime(0, 0));
            Assert.Equal(0U, Core.EntryLookup.GetKeySource(0, 0));
            Assert.Equal(saved, Block(0));
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void AfterAKillTheNextStartOffersToRestoreTheChangesAndCanStopAsking()
    {
        string recovery = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RaceRender2", "Recovery");
        if (Directory.Exists(recovery))
            Directory.Delete(recovery, true);    // never declined on this machine
        Ui.Settings();
        string log = Ui.DataLog("crash.csv");
        // The program started with a data log (an unsaved change), killed once its recovery copy holds it.
        Action crash = () =>
        {
            using (Process program = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RaceRender2.exe") + "\" \"" + log + "\"") { UseShellExecute = false }))
            {
                string copy = Path.Combine(recovery, "session.rr2");
                for (DateTime end = DateTime.Now.AddSeconds(90); DateTime.Now < end && !(File.Exists(copy) && File.ReadAllText(copy).Contains("crash")); )
                    System.Threading.Thread.Sleep(200);
                program.Kill();
                program.WaitForExit();
            }
        };
        MainForm main = null;
        try
        {
            crash();
            string asked = null;
            Ui.Answer(f => { asked = f.GetType().Name; Ui.Click(f, "Yes"); });
            main = Ui.Start();
            Assert.Equal("DontAskAgainDialog", asked);
            Assert.Equal("crash", Inputs(main));
            Assert.Equal("Digital value", Objects(main));
            Assert.StartsWith("Untitled * - ", main.Text);
            Ui.Close(main);
            crash();
            Ui.Answer(f => { Ui.Get<CheckBox>(f, "dontAskCheckBox").Checked = true; Ui.Click(f, "No"); });
            main = Ui.Start();
            Assert.Equal("", Inputs(main) + Objects(main));
            Ui.Close(main);
            crash();
            Ui.Answer("Yes");
            main = Ui.Start();
            Assert.Equal(1, Ui.Pending);    // not asked
            Assert.Equal("", Inputs(main));
        }
        finally
        {
            if (main != null)
                Ui.Close(main);
            if (Directory.Exists(recovery))
                Directory.Delete(recovery, true);
        }
    }
}
