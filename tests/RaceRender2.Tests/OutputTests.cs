using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

// The upload server stand-in on one port for the whole run: FileUploader reads RR2_UPLOAD_SERVER once per process.
internal static class UploadServer
{
    static readonly int port = FreePort();

    static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int free = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Environment.SetEnvironmentVariable("RR2_UPLOAD_SERVER", $"http://127.0.0.1:{free}/listviewer/scripts/");
        return free;
    }

    // Starts the server storing into folder; the caller stops it with Stop.
    public static Process Start(string folder)
    {
        string script = Path.Combine(Ui.Repo, "stubs", "upload_server.py");
        Process server = Process.Start(new ProcessStartInfo("python3", $"\"{script}\" {port} \"{folder}\"") { UseShellExecute = false });
        for (int tries = 0; ; tries++)
        {
            try { new TcpClient("127.0.0.1", port).Close(); return server; }
            catch (SocketException) when (tries < 100 && !server.HasExited) { Thread.Sleep(100); }
        }
    }

    public static void Stop(Process server)
    {
        if (!server.HasExited)
            server.Kill();
        server.WaitForExit();
    }
}

public class OutputTests
{
    // A new empty folder; Exports also makes it the export folder the file dialogs open in (Mono's file dialog can hang
    // when Save is clicked while it still makes thumbnails of the pictures in its folder).
    static string Folder(string name)
    {
        string folder = Path.Combine(Path.GetTempPath(), "rr2-tests", name);
        if (Directory.Exists(folder))
            Directory.Delete(folder, true);
        Directory.CreateDirectory(folder);
        return folder;
    }

    static string Exports(string name)
    {
        string folder = Folder(name);
        AppHelper.StoreRegistryString("ExportFolder", folder);
        return folder;
    }

    // The project gets a 1 s data log and the object made for it, as "Add inputs" does.
    static MainForm Project(MainForm main)
    {
        main.AddFile(Ui.Temp("short.csv", "Time,Speed\n0,0\n1,50\n"));
        Ui.Call(main, "RefreshView");
        return main;
    }

    [Fact]
    public void RenderVideoWritesTheProjectAsAviOrWarnsWithoutObjects()
    {
        MainForm main = Ui.Start();
        try
        {
            Ui.Answer("OK");
            Ui.ClickField(main, "copyMenuItem");
            Assert.Contains("no objects", Ui.Shown.Last());

            Project(main);
            string avi = Path.Combine(Exports("render"), "run.avi");
            Ui.Answer("No");
            Ui.Answer(form =>
            {
                ((ComboBox)Ui.Find(form, c => c is ComboBox)).SelectedItem = "640 x 480";
                Ui.Later(form, () => Ui.Click(form, "Render..."));
            });
            Ui.AnswerFile(avi);
            Ui.ClickField(main, "renderVideoButton");
            Assert.Equal(0, Ui.Pending);
            byte[] data = File.ReadAllBytes(avi);
            Assert.Equal("RIFF", System.Text.Encoding.ASCII.GetString(data, 0, 4));
            Assert.Equal(new[] { 30, 0, 1, 640 * 480 * 3, 640, 480 }, Enumerable.Range(0, 6).Select(i => BitConverter.ToInt32(data, 48 + 4 * i)));
        }
        finally { Ui.Close(main); }
    }

    [Fact]
    public void RenderOrUploadRendersImagesUpToTheEvaluationLimitOnYesAndUploadsOnNoUntilTheServerStops()
    {
        foreach (var (name, value) in new[] { ("FrameRateSavedState", 100), ("VideoSystemWidth", 160), ("VideoSystemHeight", 120) })
            AppHelper.WriteRegistryInt(name, value);
        MainForm main = Ui.Start();
        main.AddFile(Ui.Temp("long.csv", "Time,Speed\n0,0\n300,50\n"));    // 300 s: unregistered, rendered to 239.5 s
        string folder = Exports("upload"), stored = Path.Combine(folder, "stored");
        Process server = UploadServer.Start(stored);
        try
        {
            Ui.Answer("Yes");
            Ui.Answer("No");
            Ui.Answer(form => Ui.Later(form, () => Ui.Click(form, "Render...")));
            Ui.Answer(form =>
            {
                ((ComboBox)Ui.Find(form, c => c is ComboBox box && box.Items.Count == 2)).SelectedIndex = 1;
                Ui.Find(form, c => c is ComboBox box && box.DropDownStyle != ComboBoxStyle.DropDownList).Text = Path.Combine(folder, "frame.png");
                Ui.Click(form, "Save");
            });
            Ui.ClickField(main, "laneHideItem");
            Assert.Equal(240, Directory.GetFiles(folder, "frame*.png").Length);    // 1 fps

            // more than one 64 KiB chunk, and a space in the name
            string file = Ui.Output("lap data.csv");
            byte[] data = new byte[200000];
            new Random(7).NextBytes(data);
            File.WriteAllBytes(file, data);
            Form upload = null;
            void Upload(string account)
            {
                Ui.Answer("No");
                Ui.Answer(form =>
                {
                    upload = form;
                    Ui.Get<TextBox>(form, "accountBox").Text = account;
                    Ui.Get<TextBox>(form, "passwordBox").Text = "&secret";    // sent as it is typed
                    Ui.Get<TextBox>(form, "fileBox").Text = file;
                    Ui.Click(form, "Upload");
                });
                Ui.Answer(box => { Ui.Click(box, "OK"); Ui.Later(upload, () => Ui.Click(upload, "Cancel")); });
                Ui.ClickField(main, "laneHideItem");
            }
            Upload("racer");
            Assert.Contains("Upload Complete", Ui.Shown.Last());
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(stored, "lap data.csv")));
            string account = AppHelper.ReadRegistryString("UploadAccount", "");

            UploadServer.Stop(server);
            File.Delete(Path.Combine(stored, "lap data.csv"));
            Upload("other");
            Assert.Contains("Sign-in failed", Ui.Shown.Last());
            Assert.False(File.Exists(Path.Combine(stored, "lap data.csv")));
            Assert.Equal(account, AppHelper.ReadRegistryString("UploadAccount", ""));
        }
        finally
        {
            foreach (var (name, value) in new[] { ("FrameRateSavedState", 2997), ("VideoSystemWidth", 600), ("VideoSystemHeight", 400) })
                AppHelper.WriteRegistryInt(name, value);
            UploadServer.Stop(server);
            Ui.Close(main);
        }
    }

    [Fact]
    public void SaveFrameWritesThePreviewInTheLastUsedFolder()
    {
        MainForm main = Project(Ui.Start());
        try
        {
            // the last folder is gone: the dialog opens in the install folder that the system's key names
            string install = Folder("install"), opened = null;
            Directory.Delete(Exports("frames-start"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\RaceRender2"))
                key.SetValue("Path", install);
            string folder = Folder("frames");
            Ui.Answer(form =>
            {
                opened = ((FileDialog)Ui.Get<CommonDialog>(form, "owner")).InitialDirectory;
                Ui.Find(form, c => c is ComboBox box && box.DropDownStyle != ComboBoxStyle.DropDownList).Text = Path.Combine(folder, "first.csv");
                Ui.Click(form, "Save");
            });
            Ui.Press(main, Keys.Control | Keys.B);
            Assert.Equal(install, opened);
            Ui.Answer(form =>
            {
                Assert.Equal(folder, ((FileDialog)Ui.Get<CommonDialog>(form, "owner")).InitialDirectory);
                Ui.Find(form, c => c is ComboBox box && box.DropDownStyle != ComboBoxStyle.DropDownList).Text = "second.png";
                Ui.Click(form, "Save");
            });
            Ui.ClickField(main, "importButton");
            Assert.Equal(0, Ui.Pending);
            Assert.Equal("Object,Value\r\n\"Digital value\",\"Speed 0\"\r\n", File.ReadAllText(Path.Combine(folder, "first.csv")));
            using (Image frame = Image.FromFile(Path.Combine(folder, "second.png")))
                Assert.Equal(new Size((int)main.VideoWidth, (int)main.VideoHeight), frame.Size);
        }
        finally
        {
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\RaceRender2", false);
            Ui.Close(main);
        }
    }

    static object[] Settings(MainForm main) => new object[] {
        main.VideoWidth, main.VideoHeight, Ui.Get<PictureBox>(main, "canvasBox").Image.Size, main.PreviewQuality, main.FrameRate,
        main.SampleRate, main.SampleFormat, main.SaveWavSeparately, main.SaveXsfSeparately };

    [Fact]
    public void OptionsApplyToThePreviewAreRememberedAndCancelChangesNothing()
    {
        MainForm main = Project(Ui.Start());
        try
        {
            Ui.Answer(form =>
            {
                foreach (string radio in new[] { "radioButton_320_240_4_3", "radioButton_frameRate_15", "radioButton_sampleRate_44100", "radioButton_sampleFormat_16" })
                    Ui.Get<RadioButton>(form, radio).Checked = true;
                Ui.Get<HScrollBar>(form, "hScrollBar_quality").Value = 4;
                Ui.Get<CheckBox>(form, "checkBox_saveWavSeparately").Checked = true;
                Ui.Get<CheckBox>(form, "checkBox_saveXsfSeparately").Checked = false;
                Ui.Click(form, "OK");
            });
            Ui.ClickField(main, "contextCopyItem");
            object[] chosen = { 320u, 240u, new Size(320, 240), 4u, 15f, 44100u, 1u, true, false };
            Assert.Equal(chosen, Settings(main));

            Ui.Close(main);
            main = Ui.Start();
            Assert.Equal(chosen, Settings(main));
            Ui.Answer(form =>
            {
                Ui.Get<RadioButton>(form, "radioButton_640_480_4_3").Checked = true;
                Ui.Get<HScrollBar>(form, "hScrollBar_quality").Value = 1;
                Ui.Click(form, "Cancel");
            });
            Ui.ClickField(main, "helpButton");
            Assert.Equal(chosen, Settings(main));
            Ui.Close(main);
            main = Ui.Start();
            Assert.Equal(chosen, Settings(main));
        }
        finally
        {
            foreach (var (name, value) in new[] { ("QualitySaveState", 1), ("FrameRateSavedState", 2997), ("VideoSystemWidth", 600), ("VideoSystemHeight", 400),
                ("SampleFormatSavedState", 3), ("SampleRateSavedState", 22050), ("SaveWavSeparately", 0), ("SaveXsfSeparately", 1) })
                AppHelper.WriteRegistryInt(name, value);
            Ui.Close(main);
        }
    }
}
