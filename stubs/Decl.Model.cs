// TEMPORARY declarations of the engine stand-in's model members (replaced by the real stand-in).
using System;

public static partial class Core
{
    public static int SendCommand(int command) => throw new NotImplementedException();
    public static bool HasPendingCommand => throw new NotImplementedException();
    public static int RestrictedMode => throw new NotImplementedException();
    public static int Mode => throw new NotImplementedException();
    public static void SetChannelMask(uint mask) => throw new NotImplementedException();
    public static void Shutdown() => throw new NotImplementedException();
    public static string GetImportFilter() => throw new NotImplementedException();
    public static int GetLaunchMode() => throw new NotImplementedException();
    public static int ApplyStartupChoice(uint dontAskAgain) => throw new NotImplementedException();
    public static int RestoreSession() => throw new NotImplementedException();
    public static bool AutoReadme { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
    public static int prodVersion => throw new NotImplementedException();
    public static int getNumRaces() => throw new NotImplementedException();
    public static int dh => throw new NotImplementedException();

    public static partial class BreakpointApi
    {
        public static uint Count() => throw new NotImplementedException();
        public static uint IndexOf(string name) => throw new NotImplementedException();
        public static IntPtr GetDeviceInfo(uint entry) => throw new NotImplementedException();
        public static int SetEntry(uint entry, ref DeviceInfo info) => throw new NotImplementedException();
        public static IntPtr GetElementParams(uint entry) => throw new NotImplementedException();
        public static int SetElementParams(uint entry, IntPtr block) => throw new NotImplementedException();
        public static uint GetKind(uint entry) => throw new NotImplementedException();
        public static string GetKindName(uint kind) => throw new NotImplementedException();
        public static string GetDataDesc(uint entry) => throw new NotImplementedException();
        public static int SetEntryName(uint entry, string name) => throw new NotImplementedException();
        public static uint Add(uint kind, byte source) => throw new NotImplementedException();
        public static int Remove(uint entry, uint flags) => throw new NotImplementedException();
        public static uint Move(uint entry, int delta) => throw new NotImplementedException();
        public static uint Reset(uint entry) => throw new NotImplementedException();
        public static int SetEnabled(uint entry, int enabled) => throw new NotImplementedException();
        public static int Export(uint entry, float time, string path) => throw new NotImplementedException();
        public static int Import(uint parent, string path, int flags) => throw new NotImplementedException();
        public static int Post(int message, byte source) => throw new NotImplementedException();
        public static void ScanFormatFiles(uint entry, string folder) => throw new NotImplementedException();
        public static string GetFormatFile(uint i) => throw new NotImplementedException();
        public static int ImportFormat(uint entry, string path, uint flags) => throw new NotImplementedException();
        public static int ExportFormat(uint entry, string path) => throw new NotImplementedException();
    }

    public static partial class DeviceTable
    {
        public static string[] KindNames = new string[8];
        public static string[] ImageKeys = new string[8];
        public static uint Add(string path) => throw new NotImplementedException();
        public static uint GetChannelCount() => throw new NotImplementedException();
        public static IntPtr GetChannelInfo(uint source) => throw new NotImplementedException();
        public static uint GetChannelKind(uint source) => throw new NotImplementedException();
        public static uint FindChannel(string name) => throw new NotImplementedException();
        public static string GetName(uint source) => throw new NotImplementedException();
        public static float GetSampleInterval(uint source) => throw new NotImplementedException();
        public static int Remove(uint source, uint flags) => throw new NotImplementedException();
        public static int Rename(uint source, string name) => throw new NotImplementedException();
        public static uint Reset(uint source) => throw new NotImplementedException();
        public static int Export(uint source, float time, string path) => throw new NotImplementedException();
        public static int Export(uint source, float time, float duration, string path) => throw new NotImplementedException();
        public static uint Move(uint source, int delta) => throw new NotImplementedException();
        public static int SetChannelInfo(uint source, ref ChannelInfo info) => throw new NotImplementedException();
    }

    public static partial class EntryLookup
    {
        public static uint GetKeyCount(uint entry) => throw new NotImplementedException();
        public static float GetKeyTime(uint entry, uint key) => throw new NotImplementedException();
        public static uint AddKey(uint entry, float time) => throw new NotImplementedException();
        public static int RemoveKey(uint entry, uint key) => throw new NotImplementedException();
        public static int SetPackTime(uint entry, uint key, float time) => throw new NotImplementedException();
        public static int ShiftKey(uint entry, uint key, float delta) => throw new NotImplementedException();
        public static uint GetKeySource(uint entry, uint key) => throw new NotImplementedException();
        public static uint GetFilter(uint entry, uint key) => throw new NotImplementedException();
        public static int SetFilter(uint entry, uint key, uint mask, int apply) => throw new NotImplementedException();
    }

    public static partial class BusyState
    {
        public static int Open(string path) => throw new NotImplementedException();
        public static int Save(string path) => throw new NotImplementedException();
        public static void Reset() => throw new NotImplementedException();
        public static void Finish() => throw new NotImplementedException();
        public static void SaveUndoState() => throw new NotImplementedException();
        public static void Revert() => throw new NotImplementedException();
        public static float GetTiming(uint which) => throw new NotImplementedException();
        public static void SetLength(float seconds) => throw new NotImplementedException();
    }

    public static partial class ErrorReporter
    {
        public static int GetLastErrorCode() => throw new NotImplementedException();
        public static string LastMessage() => throw new NotImplementedException();
        public static string LastSource() => throw new NotImplementedException();
        internal static void ClearLastError() => throw new NotImplementedException();
        public static string Describe(int code) => throw new NotImplementedException();
    }

    public static partial class FieldResolver
    {
        public static string GetFieldName(uint source, uint index, uint flags) => throw new NotImplementedException();
        public static uint FindFieldIndex(uint source, string name) => throw new NotImplementedException();
        public static double ResolveValue(uint source, float x, uint field, uint query) => throw new NotImplementedException();
    }

    public static partial class AccessChecker
    {
        public static string[] StatusNames = { "Unregistered", "Evaluation", "Expired", "" };
        public static uint GetLicenseLevel() => throw new NotImplementedException();
        public static LicenseStatus GetStatus() => throw new NotImplementedException();
        public static string ProductTitle() => throw new NotImplementedException();
        public static string VersionText() => throw new NotImplementedException();
        public static LicenseStatus getProductID() => throw new NotImplementedException();
        public static int testRegID(string key, string regId, uint checksum) => throw new NotImplementedException();
    }
}
