// Stand-in for the product's native render/data engine, which cannot be had here: engine start and
// commands, the error state, the licence side (always unregistered), the project (open, save, undo,
// length) and the recovery copy of the session.
using System;
using System.Collections.Generic;
using System.IO;

public static partial class Core
{
    static int errorCode;
    static string errorMessage = "", errorSource = "";
    static bool started;

    // Records a failure (code < 0) or warning (code > 0) in the error state; returns the code.
    internal static int Fail(int code, string message, string source)
    {
        errorCode = code;
        errorMessage = message;
        errorSource = source ?? "";
        return code;
    }

    // The recovery copy: this session's state, and the copy a session that did not end cleanly left behind.
    static readonly string recoveryFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RaceRender2", "Recovery");
    static readonly string sessionCopy = Path.Combine(recoveryFolder, "session.rr2");
    static readonly string lastCopy = Path.Combine(recoveryFolder, "last-session.rr2");
    static readonly string neverOffer = Path.Combine(recoveryFolder, "never-offer");

    static string recoveryText;    // what the copy holds: an unchanged project is not written again

    static void WriteRecoveryCopy()
    {
        if (!started)
            return;
        string text = EngineProject.Current.ToXml().ToString();
        if (text == recoveryText)
            return;
        try
        {
            Directory.CreateDirectory(recoveryFolder);
            File.WriteAllText(sessionCopy, text);
            recoveryText = text;
        }
        catch (Exception e)
        {
            Fail(1, "The recovery copy could not be written: " + e.Message, sessionCopy);
        }
    }

    public static int SendCommand(int command)
    {
        ErrorReporter.ClearLastError();
        if (command == StartupCommand)
        {
            try
            {
                if (!started && File.Exists(sessionCopy))
                {
                    File.Delete(lastCopy);
                    File.Move(sessionCopy, lastCopy);
                }
            }
            catch (Exception e)
            {
                Fail(1, "The recovery copy of the last session could not be kept: " + e.Message, sessionCopy);
            }
            started = true;
            recoveryText = null;
            return 1;
        }
        if (command != 8)
            return Fail(-1, "Unknown engine command " + command + ".", "");
        string path = PlaybackEngine.PendingOpenPath;
        PlaybackEngine.PendingOpenPath = null;
        if (path == null)
            return 0;
        AppHelper.OpenPath(path, AccessChecker.ProductTitle());
        return 0;
    }

    public static bool HasPendingCommand => PlaybackEngine.PendingOpenPath != null;
    public static int RestrictedMode => 0;
    public static int Mode => 1;
    public static bool AutoReadme { get; set; }
    public static int prodVersion => 0;
    public static int dh => 1;

    public static void SetChannelMask(uint mask)
    {
        ErrorReporter.ClearLastError();
        EngineProject.ChannelMask = mask;
    }

    public static void Shutdown()
    {
        ErrorReporter.ClearLastError();
        if (started && Directory.Exists(recoveryFolder))
        {
            File.Delete(sessionCopy);
            File.Delete(lastCopy);
        }
        started = false;
    }

    public static string GetImportFilter()
    {
        ErrorReporter.ClearLastError();
        return "Supported files (*.csv;" + DeviceTable.VideoTypes + ";" + DeviceTable.ImageTypes + ")|*.csv;" + DeviceTable.VideoTypes + ";" + DeviceTable.ImageTypes
            + "|Data log or lap times (*.csv)|*.csv|Video (" + DeviceTable.VideoTypes + ")|" + DeviceTable.VideoTypes
            + "|Image (" + DeviceTable.ImageTypes + ")|" + DeviceTable.ImageTypes;
    }

    public static int GetLaunchMode()
    {
        ErrorReporter.ClearLastError();
        return File.Exists(lastCopy) && !File.Exists(neverOffer) ? 1000 : 0;
    }

    public static int ApplyStartupChoice(uint dontAskAgain)
    {
        ErrorReporter.ClearLastError();
        if (dontAskAgain != 1)
            return 0;
        try
        {
            Directory.CreateDirectory(recoveryFolder);
            File.WriteAllText(neverOffer, "Recovery of an unfinished session is not offered.\n");
            return 0;
        }
        catch (Exception e)
        {
            return Fail(-1, "The choice could not be stored: " + e.Message, neverOffer);
        }
    }

    public static int RestoreSession()
    {
        return BusyState.Open(lastCopy);
    }

    // Object kinds the engine adds: EntryKind 1..17.
    public static int getNumRaces()
    {
        ErrorReporter.ClearLastError();
        return 17;
    }

    public static partial class BusyState
    {
        static readonly Stack<EngineProject> undo = new Stack<EngineProject>();
        static EngineProject baseState = new EngineProject();

        public static int Open(string path)
        {
            ErrorReporter.ClearLastError();
            EngineProject p = EngineProject.Load(path);
            if (p == null)
                return errorCode;
            EngineProject.Current = p;
            foreach (EngineSource s in p.Sources)
                if ((s.Info.Kind == 2 || s.Info.Kind == 7) && !File.Exists(s.Path))
                    Fail(1, "The file of input \"" + CharsToString(s.Info.Name) + "\" was not found.", s.Path);
            return errorCode;
        }

        public static int Save(string path)
        {
            ErrorReporter.ClearLastError();
            return EngineProject.Current.Save(path);
        }

        public static void Reset()
        {
            ErrorReporter.ClearLastError();
            EngineProject.Current = new EngineProject();
        }

        public static void Finish()
        {
            ErrorReporter.ClearLastError();
            undo.Clear();
            baseState = EngineProject.Current.Copy();
            WriteRecoveryCopy();
        }

        public static void SaveUndoState()
        {
            ErrorReporter.ClearLastError();
            undo.Push(EngineProject.Current.Copy());
            WriteRecoveryCopy();
        }

        public static void Revert()
        {
            ErrorReporter.ClearLastError();
            EngineProject.Current = undo.Count > 0 ? undo.Pop() : baseState.Copy();
        }

        // 0: project length (the fixed length, else the end of the last object or source); 1: the fixed length.
        public static float GetTiming(uint which)
        {
            ErrorReporter.ClearLastError();
            if (which == 0)
                return EngineDraw.Length(EngineProject.Current);
            if (which == 1)
                return EngineProject.Current.FixedLength;
            Fail(-1, "Unknown timing " + which + ".", "");
            return 0;
        }

        public static void SetLength(float seconds)
        {
            ErrorReporter.ClearLastError();
            EngineProject.Current.FixedLength = Math.Max(0, seconds);
        }
    }

    public static partial class ErrorReporter
    {
        public static int GetLastErrorCode() => errorCode;
        public static string LastMessage() => errorMessage;
        public static string LastSource() => errorSource;

        internal static void ClearLastError()
        {
            Fail(0, "", "");
        }

        public static string Describe(int code)
        {
            switch (code)
            {
                case 1: return "The engine started (unregistered).";
                case 2: return "The engine started in developer mode.";
                default: return code > 0 ? "The engine started." : "The engine could not be started.";
            }
        }
    }

    // The licence side: this engine is always unregistered and makes no keys.
    public static partial class AccessChecker
    {
        public static string[] StatusNames = { "Unregistered", "Evaluation", "Expired", "" };

        public static uint GetLicenseLevel() => 0;
        public static LicenseStatus GetStatus() => LicenseStatus.Unregistered;
        public static string ProductTitle() => "RaceRender 2";
        public static string VersionText() => typeof(Core).Assembly.GetName().Version.ToString();
        public static LicenseStatus getProductID() => LicenseStatus.PRODUCT_RACERENDER2;

        public static int testRegID(string key, string regId, uint checksum)
        {
            ErrorReporter.ClearLastError();
            return Fail(-1, "The registration key was refused: this copy of " + ProductTitle() + " cannot be registered.", "");
        }
    }
}
