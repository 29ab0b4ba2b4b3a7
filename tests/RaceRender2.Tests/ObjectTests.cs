using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;
using Api = Core.BreakpointApi;

// Shared by ObjectTests and PanelTests: a project with a data log (which adds "Digital value"), objects added
// through the Add object dialog, and what the preview, the engine and a saved and opened project show.
internal static class Objects
{
    public static MainForm Start(string log = null)
    {
        MainForm main = Ui.Start();
        main.AddFile(log ?? Ui.DataLog());
        return main;
    }

    // A GPS log of 10 s: a loop of latitude/longitude, speed, lateral and longitudinal G.
    public static string Gps() => Ui.Temp("gps.csv", "Time,Latitude,Longitude,Speed,Lateral G,Longitudinal G\n" + string.Join("\n",
        Enumerable.Range(0, 101).Select(i => FormattableString.Invariant($"{i / 10.0},{52 + Math.Sin(i / 16.0) / 100},{4 + Math.Cos(i / 16.0) / 100},{i},{Math.Sin(i / 3.0)},{Math.Cos(i / 5.0)}"))) + "\n");

    // Adds an object of a kind through the Add object dialog, alone or bound to the selected input (index 0).
    public static uint Add(MainForm main, uint kind, bool bound = false)
    {
        Select(Ui.Get<ListView>(main, "lanesList"), bound ? 0 : -1);
        Ui.Answer(form => { Ui.Get<ListBox>(form, "kindList").SelectedIndex = (int)kind - 1; Ui.Click(form, "OK"); });
        Ui.Handle(main, bound ? "AddNodeEntryClick" : "AddEntryClick");
        return Api.Count() - 1;
    }

    public static void Select(ListView list, int row)
    {
        foreach (ListViewItem item in list.Items)
            item.Selected = item.Index == row;
    }

    public static void Select(MainForm main, uint entry) => main.SelectEntry(entry);

    public static Api.DeviceInfo Info(uint entry) => (Api.DeviceInfo)Marshal.PtrToStructure(Api.GetDeviceInfo(entry), typeof(Api.DeviceInfo));

    public static T Block<T>(uint entry) => (T)Marshal.PtrToStructure(Api.GetElementParams(entry), typeof(T));

    public static string[] Names(MainForm main) => Ui.Get<ListView>(main, "itemsList").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();

    // The preview's picture, as a digest of its pixels.
    public static string Frame(MainForm main)
    {
        main.RefreshView();
        Bitmap picture = (Bitmap)Ui.Get<PictureBox>(main, "canvasBox").Image;
        BitmapData data = picture.LockBits(new Rectangle(Point.Empty, picture.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
        byte[] bytes = new byte[data.Stride * data.Height];
        Marshal.Copy(data.Scan0, bytes, 0, bytes.Length);
        picture.UnlockBits(data);
        return Convert.ToBase64String(System.Security.Cryptography.MD5.Create().ComputeHash(bytes));
    }

    // A panel of the properties window.
    public static T Panel<T>() where T : Form => MainForm.ChildForms.itemForm.MdiChildren.OfType<T>().Single();

    // A group holding a rectangle and an ellipse: made, saved, its children linked in the file, opened.
    public static uint Group(MainForm main)
    {
        uint group = Api.Count();
        foreach (uint kind in new uint[] { 3, 4, 5 })
            Add(main, kind);
        SaveAndOpen(main, "group.rr2");
        string path = Path.Combine(Path.GetTempPath(), "rr2-tests", "group.rr2");
        XElement project = XElement.Load(path);
        foreach (XElement segment in project.Elements("Object").Skip((int)group + 1).SelectMany(o => o.Elements("Segment")))
            segment.SetAttributeValue("parent", group);
        project.Save(path);
        Ui.AnswerFile(path);
        Ui.Handle(main, "OnOpenClick");
        return group;
    }

    public static void Undo(MainForm main) => Ui.Handle(main, "OnUndoClick");

    // Save As, then Open of the same file, through the File menu's dialogs.
    public static void SaveAndOpen(MainForm main, string name = "objects.rr2")
    {
        string path = Ui.Output(name);
        Ui.AnswerFile(path);
        Ui.Handle(main, "OnSaveAsClick");
        Assert.True(File.Exists(path));
        Ui.AnswerFile(path);
        Ui.Handle(main, "OnOpenClick");
    }
}

public class ObjectTests
{
    [Fact]
    public void AddObjectOfEveryKindAloneAndBoundToTheSelectedInputAndCancelAddsNothing()
    {
        MainForm main = Objects.Start();
        try
        {
            string first = Objects.Frame(main);
            for (uint kind = 1; kind <= 17; kind++)
            {
                uint alone = Objects.Add(main, kind), bound = Objects.Add(main, kind, true);
                Assert.Equal(new[] { kind, kind }, new[] { Api.GetKind(alone), Api.GetKind(bound) });
                Assert.Equal(new[] { 255, 0 }, new int[] { Objects.Info(alone).ChannelIndex, Objects.Info(bound).ChannelIndex });
                Assert.Equal(Api.GetDataDesc(bound), Objects.Names(main)[0]);
            }
            Assert.Equal(35u, Api.Count());
            Assert.Equal("Split timer 2", Ui.Get<TextBox>(Objects.Panel<RecordEditorForm>(), "_nameEdit").Text);
            Assert.NotEqual(first, Objects.Frame(main));

            Ui.Answer("Cancel");
            Ui.Handle(main, "AddEntryClick");
            Assert.Equal(35, Objects.Names(main).Length);
            Objects.Undo(main);
            Objects.Undo(main);
            Assert.Equal(34u, Api.Count());
            Objects.SaveAndOpen(main);
            Assert.Equal(34u, Api.Count());
            Assert.Equal(17u, Api.GetKind(33));
            Assert.Equal(0, Objects.Info(32).ChannelIndex);
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void RenameFromTheListChangesThePreviewAndRefusesATakenName()
    {
        MainForm main = Objects.Start();
        try
        {
            ListView items = Ui.Get<ListView>(main, "itemsList");
            // the list calls the handler when an edit ends, and keeps the new text unless the handler cancels it
            Func<string, bool> rename = name =>
            {
                LabelEditEventArgs edit = new LabelEditEventArgs(0, name);
                Ui.Call(main, "HandleEntryLabelEdit", items, edit);
                if (!edit.CancelEdit)
                    items.Items[0].Text = name;
                return edit.CancelEdit;
            };
            uint clip = Objects.Add(main, 1);
            string before = Objects.Frame(main);
            Ui.ClickField(main, "trackAddItem");    // Rename: the name becomes editable in the list
            Assert.False(rename("Intro"));
            Assert.Equal("Intro", Api.GetDataDesc(clip));
            Assert.NotEqual(before, Objects.Frame(main));    // a clip without video shows its name

            Ui.Answer("OK");
            Assert.True(rename("Digital value"));
            Assert.Contains("taken by another object", Ui.Shown.Last());
            Assert.Equal("Intro", Api.GetDataDesc(clip));

            Objects.Undo(main);
            Objects.Undo(main);
            Assert.Equal(new[] { "Video clip", "Digital value" }, Objects.Names(main));
            Assert.Equal(before, Objects.Frame(main));
            rename("Intro");
            Objects.SaveAndOpen(main);
            Assert.Equal(new[] { "Intro", "Digital value" }, Objects.Names(main));

            // the properties window's Name box: a taken name is refused once, and the box shows the kept name again
            Objects.Select(main, Api.IndexOf("Intro"));
            Ui.Handle(main, "ShowDetails");
            TextBox nameBox = Ui.Get<TextBox>(Objects.Panel<RecordEditorForm>(), "_nameEdit");
            nameBox.Text = "Digital value";
            int shown = Ui.Shown.Count;
            Ui.Answer("OK");
            Ui.Handle(Objects.Panel<RecordEditorForm>(), "_LostFocusSetValue");
            Assert.Equal(shown + 1, Ui.Shown.Count);
            Assert.Contains("taken by another object", Ui.Shown.Last());
            Assert.Equal("Intro", nameBox.Text);
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void DeleteRemovesTheObjectWithItsChildren()
    {
        MainForm main = Objects.Start();
        try
        {
            Objects.Group(main);
            ListView items = Ui.Get<ListView>(main, "itemsList");
            Assert.Equal(new[] { "Group", "Ellipse", "Rectangle", "Digital value" }, Objects.Names(main));
            Assert.Equal(new[] { 0, 1, 1, 0 }, items.Items.Cast<ListViewItem>().Select(i => i.IndentCount));
            string before = Objects.Frame(main);

            Objects.Select(main, uint.MaxValue);
            Assert.False(Ui.Get<Button>(main, "removeObjectButton").Enabled);
            Objects.Select(main, 1);
            Ui.Answer("Yes");
            Ui.ClickField(main, "removeObjectButton");
            Assert.Contains("Remove the object \"Group\" and everything in it?", Ui.Shown.Last());
            Assert.Equal(new[] { "Digital value" }, Objects.Names(main));
            Assert.NotEqual(before, Objects.Frame(main));

            Objects.Undo(main);
            Assert.Equal(4u, Api.Count());
            Assert.Equal(before, Objects.Frame(main));
            Objects.Select(main, 1);
            Ui.Answer("Yes");
            Ui.ClickField(main, "trackLoopItem");    // list menu: Delete
            Objects.SaveAndOpen(main);
            Assert.Equal(new[] { "Digital value" }, Objects.Names(main));
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void ResetAndEnableChangeThePreviewAndAreUndone()
    {
        MainForm main = Objects.Start();
        try
        {
            Objects.Select(main, 0);
            string shown = Objects.Frame(main);
            Api.EntryRecord record = Objects.Block<Api.EntryRecord>(0);
            Ui.ClickField(main, "objectPropertiesButton");    // properties
            Ui.Get<NumericUpDown>(Objects.Panel<EntryEditorForm>(), "NumLabelFontSize").Value = 60;
            string big = Objects.Frame(main);
            Assert.NotEqual(shown, big);

            Ui.ClickField(main, "resetObjectButton");    // Reset
            Assert.Equal(record.nSize, Objects.Block<Api.EntryRecord>(0).nSize);
            Assert.Equal(shown, Objects.Frame(main));
            Assert.Equal(28, Ui.Get<NumericUpDown>(Objects.Panel<EntryEditorForm>(), "NumLabelFontSize").Value);
            Objects.Undo(main);
            Assert.Equal(big, Objects.Frame(main));

            Ui.ClickField(main, "refreshButton");    // On/Off
            Assert.Equal(0, Objects.Info(0).Enabled);
            Assert.False(Ui.Get<CheckBox>(Objects.Panel<RecordEditorForm>(), "_enableCheck").Checked);
            string off = Objects.Frame(main);
            Assert.NotEqual(big, off);
            Objects.Undo(main);
            Assert.Equal(big, Objects.Frame(main));
            Ui.ClickField(main, "trackMuteItem");    // list menu: On/Off
            Objects.SaveAndOpen(main);
            Assert.Equal(0, Objects.Info(0).Enabled);
            Assert.Equal(off, Objects.Frame(main));
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void UpAndDownButtonsAndMenuItemsChangeTheLayerOrder()
    {
        MainForm main = Objects.Start();
        try
        {
            Objects.Add(main, 1);    // a video clip over the whole frame hides the value
            string hidden = Objects.Frame(main);
            Ui.ClickField(main, "testButton");    // Down
            Assert.Equal(new[] { "Digital value", "Video clip" }, Objects.Names(main));
            Assert.Equal("Video clip", Api.GetDataDesc(0));
            Assert.NotEqual(hidden, Objects.Frame(main));
            Ui.ClickField(main, "stopTestButton");    // Up
            Assert.Equal(new[] { "Video clip", "Digital value" }, Objects.Names(main));
            Assert.Equal(hidden, Objects.Frame(main));

            Objects.Add(main, 4);
            Objects.Select(main, 0);
            Ui.ClickField(main, "volumeUpItem");    // to the top
            Assert.Equal(new[] { "Digital value", "Rectangle", "Video clip" }, Objects.Names(main));
            Ui.ClickField(main, "trackSortItem");    // Down (list menu)
            Ui.ClickField(main, "volumeDownItem");    // to the bottom
            Assert.Equal(new[] { "Rectangle", "Video clip", "Digital value" }, Objects.Names(main));
            Objects.Undo(main);
            Assert.Equal(new[] { "Rectangle", "Digital value", "Video clip" }, Objects.Names(main));
            Objects.SaveAndOpen(main);
            Assert.Equal(new[] { "Rectangle", "Digital value", "Video clip" }, Objects.Names(main));
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void ExportWritesTheObjectsValueAtTheCurrentTime()
    {
        MainForm main = Objects.Start();
        try
        {
            string csv = Ui.Output("value.csv"), png = Ui.Output("value.png");
            main.CurrentTime = 5;
            main.RefreshView();
            Objects.Select(main, 0);
            Ui.AnswerFile(csv);
            Ui.ClickField(main, "subMenuItem");
            Assert.Equal("Object,Value\r\n\"Digital value\",\"Speed 50\"\r\n", File.ReadAllText(csv));
            Ui.AnswerFile(png);
            Ui.ClickField(main, "renameMenuItem");    // canvas menu
            Assert.Equal((int)main.VideoWidth, Image.FromFile(png).Width);

            Objects.Add(main, 2);    // a still image shows no data
            Ui.Answer("OK");
            Ui.ClickField(main, "subMenuItem");
            Assert.Contains("Select an object that shows data first", Ui.Shown.Last());
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void ClickingThePreviewSelectsDraggingMovesAndDoubleClickOpensProperties()
    {
        MainForm main = Objects.Start();
        try
        {
            Objects.Add(main, 4);
            MainForm.ChildForms.itemForm.Hide();
            Api.DeviceInfo info = Objects.Info(0);
            int x = (int)((info.fLeft + info.fWidth / 2) * main.VideoWidth / 100), y = (int)((info.fTop + info.fHeight / 2) * main.VideoHeight / 100);
            string before = Objects.Frame(main);
            Ui.Call(main, "OnCanvasMouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            Assert.Equal(new[] { "Digital value" }, Ui.Get<ListView>(main, "itemsList").SelectedItems.Cast<ListViewItem>().Select(i => i.Text));
            Ui.Call(main, "OnCanvasDrag", null, new MouseEventArgs(MouseButtons.Left, 0, x - 64, y - 96, 0));
            Ui.Call(main, "OnCanvasMouseUp", null, new MouseEventArgs(MouseButtons.Left, 0, x - 64, y - 96, 0));
            Assert.Equal(info.fLeft - 64 * 100f / main.VideoWidth, Objects.Info(0).fLeft, 3);
            Assert.Equal(info.fTop - 96 * 100f / main.VideoHeight, Objects.Info(0).fTop, 3);
            string moved = Objects.Frame(main);
            Assert.NotEqual(before, moved);
            Objects.Undo(main);
            Assert.Equal(before, Objects.Frame(main));

            Ui.Call(main, "OnCanvasDoubleClick", null, new MouseEventArgs(MouseButtons.Left, 2, x, y, 0));
            Assert.True(MainForm.ChildForms.itemForm.Visible);
            Assert.Equal("Digital value", Ui.Get<TextBox>(Objects.Panel<RecordEditorForm>(), "_nameEdit").Text);
            Ui.Call(main, "OnCanvasMouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Assert.Empty(Ui.Get<ListView>(main, "itemsList").SelectedItems);
            Ui.Call(main, "OnCanvasMouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, (int)main.VideoWidth / 2, (int)main.VideoHeight / 2, 0));
            Assert.Equal("Rectangle", Ui.Get<TextBox>(Objects.Panel<RecordEditorForm>(), "_nameEdit").Text);
        }
        finally { Ui.Close(main); }
    }
}
