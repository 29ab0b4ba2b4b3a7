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
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Modal || !form.Visible || answered.Contains(form))
                    continue;
                answered.Add(form);
                Shown.Add(form.Text + ": " + TextOf(form));
                if (answers.Count == 0)
                    throw new InvalidOperationException("Unexpected window: " + Shown.Last());
                answers.Dequeue()(form);
            }
        };
        timer.Start();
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
        AppHelper.WriteRegistryInt("ShowStartupPicker", 0);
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
        if ((bool)Call(main, "IsModified2"))
            Answer("No");
        main.Close();
        Pump();
        main.Dispose();
        answers.Clear();
    }

    public static string Temp(string name, string text)
    {
        string folder = Path.Combine(Path.GetTempPath(), "rr2-tests");
        Directory.CreateDirectory(folder);
        string path = Path.Combine(folder, name);
        File.WriteAllText(path, text);
        return path;
    }

    // A data log of 10 s: time, speed rising 10 per second, rpm.
    public static string DataLog(string name = "run.csv") =>
        Temp(name, "Time,Speed,RPM\n" + string.Join("\n", Enumerable.Range(0, 11).Select(i => i + "," + (i * 10) + "," + (1000 + i * 100))) + "\n");
}
