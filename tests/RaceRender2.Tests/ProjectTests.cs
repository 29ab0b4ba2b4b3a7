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

    static void Click(MainForm main, string item) => Ui.Get<ToolStripItem>(main, item).PerformClick();

    static string Project(string name)
    {
        string path = Path.Combine(Path.GetTempPath(), "rr2-tests", name);
        File.Delete(path);
        return path;
    }

    [Fact]
    public void NewAsksToSaveAChangedProjectAndCancelKeepsIt()
    {
        MainForm main = Ui.Start();
        try
        {
            main.AddFile(Ui.DataLog());
            Ui.Answer("Cancel");
            Click(main, "openMenuItem");    // File > New
            Assert.Contains("Save it first?", Ui.Shown.Last());
            Ui.Answer("Yes");
            Ui.Answer("Cancel");            // the Save As dialog: nothing saved, nothing closed
            Ui.Get<Button>(main, "previousButton").PerformClick();    // toolbar New
            Assert.Equal("run", Inputs(main));
            Assert.StartsWith("Untitled * - ", main.Text);
            Ui.Answer("No");
            Ui.Get<Button>(main, "previousButton").PerformClick();
            Assert.Equal("", Inputs(main) + Objects(main));
            Assert.StartsWith("Untitled - ", main.Text);
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void OpenFromMenuToolbarAndCommandLineShowsTheNameAndABadFileChangesNothing()
    {
        string path = Project("laps day.rr2"), bad = Ui.Temp("bad.rr2", "not a project");
        MainForm main = Ui.Start();
        try
        {
            main.AddFile(Ui.DataLog());
            Core.BusyState.Save(path);
            Ui.Answer("No");
            Ui.Handle(main, "OnNewClick");
            Ui.AnswerFile(path);
            Click(main, "exportMenuItem");    // File > Open (Ctrl+O)
            Assert.Equal("run", Inputs(main));
            Assert.StartsWith("laps day - RaceRender 2", main.Text);
            Ui.AnswerFile(bad);
            Ui.Answer("OK");
            Ui.Get<Button>(main, "nextButton").PerformClick();    // toolbar Open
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
        string path = Project("roundtrip.rr2");
        MainForm main = Ui.Start();
        try
        {
            main.AddFile(Ui.DataLog());
            Core.EntryLookup.AddKey(0, 4f);
            Core.BreakpointApi.EntryRecord record = (Core.BreakpointApi.EntryRecord)Marshal.PtrToStructure(Core.BreakpointApi.GetElementParams(0), typeof(Core.BreakpointApi.EntryRecord));
            record.nSize = 33;
            IntPtr block = Core.StructToHGlobal(record);
            Core.BreakpointApi.SetElementParams(0, block);
            Marshal.FreeHGlobal(block);
            byte[] saved = Block(0);
            Ui.AnswerFile(path);
            Click(main, "exitMenuItem");    // File > Save As
            Assert.StartsWith("roundtrip - RaceRender 2", main.Text);
            main.SetModified(true);
            Assert.StartsWith("roundtrip * - ", main.Text);
            Click(main, "recentMenuItem");    // File > Save (Ctrl+S): no dialog
            Assert.StartsWith("roundtrip - ", main.Text);
            Ui.Handle(main, "OnNewClick");
            Assert.Equal("", Inputs(main) + Objects(main));
            Ui.AnswerFile(path);
            Click(main, "exportMenuItem");
            Assert.Equal("run", Inputs(main));
            Assert.Equal("Digital value", Objects(main));
            Assert.Equal(4f, Core.EntryLookup.GetKeyTime(0, 0));
            Assert.Equal(0U, Core.EntryLookup.GetKeySource(0, 0));
            Assert.Equal(saved, Block(0));
        }
        finally { Ui.Close(main); }
    }
}
