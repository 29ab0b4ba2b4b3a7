// TEMPORARY declarations of the engine stand-in's drawing members (replaced by the real stand-in).
using System;

public static partial class Core
{
    public static partial class PlaybackEngine
    {
        public static int Attach(IntPtr window, uint width, uint height, int left, int top, float fps, uint sampleFormat, uint sampleRate) => throw new NotImplementedException();
        public static void Render(float time, float fps, uint quality) => throw new NotImplementedException();
        public static void Render() => throw new NotImplementedException();
        public static void Stop() => throw new NotImplementedException();
        public static uint PlayingCount() => throw new NotImplementedException();
        public static int Export(string path) => throw new NotImplementedException();
        public static float GetPosition() => throw new NotImplementedException();
        public static void SetVolume(uint percent) => throw new NotImplementedException();
        public static uint HitTest(uint x, uint y) => throw new NotImplementedException();
        public static int ExportVideo(string path, uint width, uint height, float fps, uint quality, uint sampleFormat, uint sampleRate, bool imageSequence, bool openWhenDone) => throw new NotImplementedException();
    }

    public static partial class PageRenderer
    {
        public static void Attach(IntPtr window, uint width, uint height) => throw new NotImplementedException();
        public static void SetView(float startTime, uint firstRow, float scale) => throw new NotImplementedException();
        public static void Select(uint entry, uint key) => throw new NotImplementedException();
        public static void Redraw(uint mode) => throw new NotImplementedException();
        public static int HitTest(uint x, uint y, ref uint entry, ref uint key, ref float time) => throw new NotImplementedException();
        public static uint RowCount() => throw new NotImplementedException();
    }

    public static partial class FileIo
    {
        public static int Load(string path, uint slot, int mode) => throw new NotImplementedException();
        public static void Close() => throw new NotImplementedException();
    }

    public static partial class Preview
    {
        public static uint Create(IntPtr window, uint width, uint height) => throw new NotImplementedException();
        public static void Draw(uint id) => throw new NotImplementedException();
        public static void Release(uint id) => throw new NotImplementedException();
        public static uint CreateForEntry(IntPtr window, uint width, uint height, uint entry) => throw new NotImplementedException();
        public static void SetTime(uint id, float time) => throw new NotImplementedException();
    }
}
