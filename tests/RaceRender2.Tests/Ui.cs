using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the program as a user does: starts the main window as Program does, clicks its controls and
// answers the modal windows (message boxes, dialogs) that open on the way.
internal static class Ui
{
    static readonly Queue<Action<Form>> answers = new Queue<Action<Form>>();
    static readonly HashSet<Form> answered = new HashSet<Form>();
    static readonly Timer timer = new Timer { Interval = 30 };
    public static readonly List<string> Shown = new List<string>();

    static Ui()
    {
        timer.Tick += (s, e) =>
        {
            try
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!form.Modal || !form.Visible || answered.Contains(form))
                        continue;
                    answered.Add(form);
                    form.VisibleChanged += Hidden;
                    Shown.Add(form.Text + ": " + TextOf(form));
                    if (answers.Count == 0)
                        throw new InvalidOperationException("Unexpected window: " + Shown.Last());
                    answers.Dequeue()(form);
                }
            }
            catch
            {
                // Mono keeps a timer whose Tick threw marked busy for good: no later window would be answered.
                Set(timer, "Busy", false);
                throw;
            }
        };
        timer.Start();
    }

    // A dialog shown again (file dialogs, reused dialogs) is a new window to answer.
    static void Hidden(object sender, EventArgs e)
    {
        Form form = (Form)sender;
        if (!form.Visible && answered.Remove(form))
            form.VisibleChanged -= Hidden;
    }

    // The next modal window that opens is handed to this answer.
    public static void Answer(Action<Form> answer) => answers.Enqueue(answer);

    // The next modal window that opens is answered by clicking its button with this text.
    public static void Answer(string button) => Answer(form => Click(form, button));

    public static int Pending => answers.Count;

    // The repository's folder (where this file was compiled), whatever the output folder.
    public static readonly string Repo = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(ThisFile()), "..", ".."));
    static string ThisFile([System.Runtime.CompilerServices.CallerFilePath] string file = "") => file;

    // All the text a window shows (a message box's message included), for assertions.
    public static string TextOf(Control control) =>
        control.Text + " " + control.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(control) +
        " " + string.Join(" ", control.Controls.Cast<Control>().Select(TextOf));

    public static void Click(Control parent, string text)
    {
        Control button = Find(parent, c => (c is IButtonControl) && c.Text.Replace("&", "") == text);
        if (button == null)
            throw new InvalidOperationException("No button '" + text + "' in " + TextOf(parent));
        ((IButtonControl)button).PerformClick();
    }

    public static Control Find(Control parent, Func<Control, bool> match)
    {
        foreach (Control c in parent.Controls)
        {
            if (match(c))
                return c;
            Control inner = Find(c, match);
            if (inner != null)
                return inner;
        }
        return null;
    }

    public static T Get<T>(object owner, string field) =>
        (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

    public static void Set(object owner, string field, object value) =>
        owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(owner, value);

    public static object Call(object owner, string method, params object[] args) =>
        owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);

    // Calls a handler as its control does: (sender, EventArgs.Empty).
    public static void Handle(object owner, string handler) => Call(owner, handler, null, EventArgs.Empty);

    // Clicks a window's button or menu item, named by its field.
    public static void ClickField(object owner, string field) => Call(Get<object>(owner, field), "PerformClick");

    // A key pressed in the main window: its menu shortcuts.
    public static void Press(MainForm main, Keys keys) =>
        Call(main, "ProcessCmdKey", Message.Create(main.Handle, 0x100, (IntPtr)(keys & Keys.KeyCode), IntPtr.Zero), keys);

    // Runs the action after the current answer returns, so that the windows it opens are answered in turn.
    public static void Later(Control control, Action action) => control.BeginInvoke(action);

    public static void Pump(int milliseconds = 100)
    {
        DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
        do
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        } while (DateTime.Now < end);
    }

    public static void Settings(bool agreed = true)
    {
        AppHelper.WriteRegistryInt("LicenseAccepted", agreed ? 20111106 : 0);
        AppHelper.WriteRegistryInt("LastReminderDay", int.Parse(DateTime.Today.ToString("yyyyMMdd")));
        AppHelper.WriteRegistryInt("OnStartup", 0);
    }

    // The main window as Program.Main starts it (the licence agreement accepted, no reminder, no picker).
    public static MainForm Start(string file = "")
    {
        Settings();
        return Show(file);
    }

    public static MainForm Show(string file = "")
    {
        MainForm main = new MainForm(file);
        main.Show();
        Pump();
        return main;
    }

    // Closes the main window, answering "No" to the save question when the project changed.
    public static void Close(MainForm main)
    {
        if (main.IsDisposed)
            return;
        answers.Clear();    // answers a failed test left must not answer the closing question
        if ((bool)Call(main, "IsProjectModified"))
            Answer("No");
        main.Close();
        Pump();
        main.Dispose();
        answers.Clear();
        // Mono leaves owned windows open when their owner closes (.NET closes them): the next main window makes its own.
        foreach (System.Reflection.FieldInfo field in typeof(MainForm.ChildForms).GetFields())
            (field.GetValue(null) as Form)?.Dispose();
    }

    public static string Temp(string name, string text)
    {
        string folder = Path.Combine(Path.GetTempPath(), "rr2-tests");
        Directory.CreateDirectory(folder);
        string path = Path.Combine(folder, name);
        File.WriteAllText(path, text);
        return path;
    }

    // A path for a file the program writes (none there yet: a save dialog would ask to replace it).
    public static string Output(string name)
    {
        string path = Path.Combine(Path.GetTempPath(), "rr2-tests", name);
        File.Delete(path);
        return path;
    }

    // A data log of 10 s: time, speed rising 10 per second, rpm.
    public static string DataLog(string name = "run.csv") =>
        Temp(name, "Time,Speed,RPM\n" + string.Join("\n", Enumerable.Range(0, 11).Select(i => i + "," + (i * 10) + "," + (1000 + i * 100))) + "\n");

    // Answers the next file dialog (Mono shows it as a form): types the file name(s), clicks Save or Open.
    public static void AnswerFile(params string[] paths) => Answer(form =>
    {
        // Mono makes thumbnails of the folder's pictures on a thread that waits for the window under a lock that closing
        // the dialog waits for: stop it first, answering its calls.
        object thumbnails = Get<object>(typeof(FileDialog).GetField("mwfFileView", BindingFlags.Instance | BindingFlags.NonPublic)
            .GetValue(Get<object>(form, "owner")), "thumbCreator");
        if (thumbnails != null)
        {
            object gate = Get<object>(thumbnails, "lockobject");
            while (!System.Threading.Monitor.TryEnter(gate))
                Application.DoEvents();
            Set(thumbnails, "stopped", true);
            System.Threading.Monitor.Exit(gate);
            Pump();
        }
        Find(form, c => c is ComboBox && ((ComboBox)c).DropDownStyle != ComboBoxStyle.DropDownList).Text =
            paths.Length == 1 ? paths[0] : "\"" + string.Join("\" \"", paths) + "\"";
        Click(form, Find(form, c => c.Text == "Save") != null ? "Save" : "Open");
    });

    // AppHelper.OpenPath runs xdg-open: a stand-in first on PATH lists each target in Opened() instead of opening it,
    // and exits with RR2_OPEN_EXIT (xdg-open exits 2 when the target does not exist).
    static readonly string openLog = Opener();
    public static string[] Opened() => File.Exists(openLog) ? File.ReadAllLines(openLog) : new string[0];

    static string Opener()
    {
        string bin = Path.Combine(Path.GetTempPath(), "rr2-tests", "bin"), script = Path.Combine(bin, "xdg-open");
        Directory.CreateDirectory(bin);
        File.Delete(Path.Combine(bin, "opened.txt"));
        File.WriteAllText(script, "#!/bin/sh\necho \"$1\" >> \"$(dirname \"$0\")/opened.txt\"\nexit ${RR2_OPEN_EXIT:-0}\n");
        System.Diagnostics.Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();
        Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        return Path.Combine(bin, "opened.txt");
    }
}
