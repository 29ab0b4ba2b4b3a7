// Stand-in for the product's native render engine, which cannot be had here: MainForm's preview and its
// playback clock, the current-frame export and the video export (uncompressed AVI or numbered PNGs).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

public static partial class Core
{
    public static partial class PlaybackEngine
    {
        // Video size of the last Attach: the frame size; object sizes are pixels of it.
        internal static int Width = 640, Height = 480;
        // What SendCommand(8) opens after ExportVideo(..., openWhenDone: true); null none.
        internal static string PendingOpenPath;
        static DrawTarget target;
        static float position, start;
        static uint quality, volume;
        static readonly Stopwatch clock = new Stopwatch();
        static Timer timer;

        public static int Attach(IntPtr window, uint width, uint height, int left, int top, float fps, uint sampleFormat, uint sampleRate)
        {
            ErrorReporter.ClearLastError();
            if (Control.FromHandle(window) == null || width == 0 || height == 0)
                return Fail(-1, "The preview window cannot be used.", "");
            Width = (int)width;
            Height = (int)height;
            EngineProject.FrameRate = fps;
            target = DrawTarget.Bind(target, window, Width, Height);
            Render();
            return 0;
        }

        // The program asks for a frame after each change: the recovery copy then holds the change too.
        public static void Render(float time, float fps, uint quality)
        {
            Stop();
            WriteRecoveryCopy();
            if (Mode != DefaultMode && time > 239.5f)
                time = 239.5f;
            EngineProject.RenderTime = position = start = time;
            PlaybackEngine.quality = quality;
            Render();
            if (fps <= 0)
                return;
            if (timer == null)
            {
                timer = new Timer();
                timer.Tick += Tick;
            }
            timer.Interval = Math.Max(10, (int)(1000 / fps));
            clock.Restart();
            timer.Start();
        }

        public static void Render()
        {
            if (target == null)
                return;
            using (Graphics g = Graphics.FromImage(target.Bitmap))
                EngineDraw.Frame(g, EngineProject.Current, position, Width, Height, quality, true, -1);
            target.Show();
        }

        // Where playback ends: the project's end, never past 239.5 s while unregistered.
        static float End()
        {
            float end = EngineDraw.Length(EngineProject.Current);
            return Mode != DefaultMode ? Math.Min(end, 239.5f) : end;
        }

        static void Tick(object sender, EventArgs e)
        {
            position = GetPosition();
            if (position >= End())
                Stop();
            Render();
        }

        public static void Stop()
        {
            if (PlayingCount() == 0)
                return;
            position = GetPosition();
            timer.Stop();
        }

        public static uint PlayingCount()
        {
            return timer != null && timer.Enabled ? 1u : 0u;
        }

        public static float GetPosition()
        {
            return PlayingCount() > 0 ? Math.Max(start, Math.Min(End(), start + (float)clock.Elapsed.TotalSeconds)) : position;
        }

        public static void SetVolume(uint percent)
        {
            volume = Math.Min(percent, 100);
        }

        public static uint HitTest(uint x, uint y)
        {
            EngineProject p = EngineProject.Current;
            PointF at = new PointF(x * 100f / Width, y * 100f / Height);
            List<int> order = EngineDraw.Order(p, position);
            for (int i = order.Count - 1; i >= 0; i--)
                if (EngineDraw.Visible(p, order[i], position, true) && EngineDraw.Box(p.Objects[order[i]].At(position).Info, 100, 100).Contains(at))
                    return (uint)order[i];
            return uint.MaxValue;
        }

        // The current frame: a .csv of every object's value, else a .png picture.
        public static int Export(string path)
        {
            ErrorReporter.ClearLastError();
            EngineProject p = EngineProject.Current;
            try
            {
                if (path.EndsWith(".csv", StringComparison.OrdinalIgnoreCase))
                {
                    StringBuilder text = new StringBuilder("Object,Value\r\n");
                    for (int i = 0; i < p.Objects.Count; i++)
                        text.Append(Quote(CharsToString(p.Objects[i].At(position).Info.Name))).Append(',').Append(Quote(EngineDraw.Shown(p, i, position))).Append("\r\n");
                    File.WriteAllText(path, text.ToString());
                }
                else
                    using (Bitmap frame = new Bitmap(Width, Height))
                    {
                        using (Graphics g = Graphics.FromImage(frame))
                            EngineDraw.Frame(g, p, position, Width, Height, 5, false, -1);
                        frame.Save(path, ImageFormat.Png);
                    }
            }
            catch (Exception e)
            {
                return Fail(-1, e.Message, path);
            }
            return 0;
        }

        // Renders 0..End() at fps (as playback, never past 239.5 s while unregistered): an AVI of uncompressed 24-bit frames (no sound), or
        // numbered PNG files beside path when imageSequence.
        public static int ExportVideo(string path, uint width, uint height, float fps, uint quality, uint sampleFormat, uint sampleRate, bool imageSequence, bool openWhenDone)
        {
            ErrorReporter.ClearLastError();
            Stop();
            if (fps <= 0 || width == 0 || height == 0)
                return Fail(-1, "The video size or frame rate is not valid.", path);
            EngineProject p = EngineProject.Current;
            int w = (int)width, h = (int)height, frames = Math.Max(1, (int)Math.Ceiling(End() * fps));
            int stride = (w * 3 + 3) & ~3, size = stride * h;
            if (!imageSequence && (long)frames * (size + 24) + 4096 > uint.MaxValue)
                return Fail(-1, "The video is too long for an uncompressed AVI file; render an image sequence instead.", path);
            string folder = Path.GetDirectoryName(Path.GetFullPath(path)), name = Path.GetFileNameWithoutExtension(path);
            try
            {
                using (BinaryWriter avi = imageSequence ? null : new BinaryWriter(File.Create(path)))
                using (Bitmap frame = new Bitmap(w, h, PixelFormat.Format24bppRgb))
                {
                    byte[] pixels = new byte[size];
                    if (avi != null)
                        AviHeader(avi, w, h, fps, frames, size);
                    for (int i = 0; i < frames; i++)
                    {
                        using (Graphics g = Graphics.FromImage(frame))
                            EngineDraw.Frame(g, p, i / fps, w, h, quality, false, -1);
                        if (avi == null)
                        {
                            frame.Save(Path.Combine(folder, name + i.ToString("00000") + ".png"), ImageFormat.Png);
                            continue;
                        }
                        BitmapData data = frame.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                        for (int y = 0; y < h; y++)
                            Marshal.Copy(data.Scan0 + y * data.Stride, pixels, (h - 1 - y) * stride, w * 3);
                        frame.UnlockBits(data);
                        Fourcc(avi, "00db");
                        avi.Write(size);
                        avi.Write(pixels);
                    }
                    if (avi != null)
                    {
                        Fourcc(avi, "idx1");
                        avi.Write(frames * 16);
                        for (int i = 0; i < frames; i++)
                        {
                            Fourcc(avi, "00db");
                            avi.Write(0x10);
                            avi.Write((uint)(4 + (long)i * (size + 8)));
                            avi.Write(size);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                return Fail(-1, e.Message, path);
            }
            if (openWhenDone)
                PendingOpenPath = imageSequence ? folder : path;
            return 0;
        }

        // RIFF 'AVI ' with one 'DIB ' video stream, up to the 'movi' list's frames.
        static void AviHeader(BinaryWriter w, int width, int height, float fps, int frames, int size)
        {
            long movi = 4 + (long)frames * (size + 8);
            Fourcc(w, "RIFF");
            w.Write((uint)(4 + 200 + 8 + movi + 8 + frames * 16L));
            Fourcc(w, "AVI ");
            Fourcc(w, "LIST");
            w.Write(192);
            Fourcc(w, "hdrl");
            Fourcc(w, "avih");
            w.Write(56);
            foreach (int v in new[] { (int)(1000000 / fps), (int)(size * fps), 0, 0x10, frames, 0, 1, size, width, height, 0, 0, 0, 0 })
                w.Write(v);
            Fourcc(w, "LIST");
            w.Write(116);
            Fourcc(w, "strl");
            Fourcc(w, "strh");
            w.Write(56);
            Fourcc(w, "vids");
            Fourcc(w, "DIB ");
            foreach (int v in new[] { 0, 0, 0, 1000, (int)Math.Round(fps * 1000), 0, frames, size, -1, size })
                w.Write(v);
            foreach (short v in new short[] { 0, 0, (short)width, (short)height })
                w.Write(v);
            Fourcc(w, "strf");
            w.Write(40);
            w.Write(40);
            w.Write(width);
            w.Write(height);
            w.Write((short)1);
            w.Write((short)24);
            foreach (int v in new[] { 0, size, 0, 0, 0, 0 })
                w.Write(v);
            Fourcc(w, "LIST");
            w.Write((uint)movi);
            Fourcc(w, "movi");
        }

        static void Fourcc(BinaryWriter w, string code)
        {
            w.Write(Encoding.ASCII.GetBytes(code));
        }
    }
}
