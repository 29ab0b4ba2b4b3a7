// Stand-in for the product's native render/data engine, which cannot be had here: the inputs (sources) and
// their fields. It imports CSV data logs (a header row of field names, then rows; first column time in s;
// with latitude and longitude fields it is a GPS log), CSV lap times (header "Lap,Time", then one row per lap
// in running order: its number and its lap time in seconds or m:ss.ff), image files, and video files (kept by
// file name only: no fields, duration unknown).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

public static partial class Core
{
    // name, or name 2, name 3... : the first that is not taken (names fit the 64-char fields).
    internal static string Unique(string name, Func<string, bool> taken)
    {
        name = name.Length > 56 ? name.Substring(0, 56) : name;
        string result = name;
        for (int n = 2; taken(result); n++)
            result = name + " " + n;
        return result;
    }

    public static partial class DeviceTable
    {
        internal const string VideoTypes = "*.avi;*.mp4;*.mov;*.mkv;*.wmv;*.mpg;*.mpeg;*.m4v";
        internal const string ImageTypes = "*.png;*.jpg;*.jpeg;*.bmp;*.gif";

        public static string[] KindNames = { "", "Data log", "Video", "GPS log", "Lap timing", "Group", "Group", "Image" };
        public static string[] ImageKeys =
        {
            "", ResourceStrings.LoadStringResource(1183619533), ResourceStrings.LoadStringResource(1183619268),
            ResourceStrings.LoadStringResource(1183619272), ResourceStrings.LoadStringResource(1183619295),
            ResourceStrings.LoadStringResource(1183619298), ResourceStrings.LoadStringResource(1183619298),
            ResourceStrings.LoadStringResource(1183619248)
        };

        static List<EngineSource> Sources => EngineProject.Current.Sources;

        // The source at an index; null (error state set) when there is none.
        internal static EngineSource Get(uint source)
        {
            if (source < Sources.Count)
                return Sources[(int)source];
            Fail(-1, "There is no input number " + source + ".", "");
            return null;
        }

        internal static bool Taken(string name, EngineSource except)
        {
            return Sources.Any(s => s != except && CharsToString(s.Info.Name) == name);
        }

        public static uint Add(string path)
        {
            ErrorReporter.ClearLastError();
            if (Sources.Count >= 255)
            {
                Fail(-1, "A project holds at most 255 inputs.", path);
                return 255;
            }
            string type = "*" + Path.GetExtension(path).ToLowerInvariant();
            EngineSource s = new EngineSource { Path = Path.GetFullPath(path) };
            try
            {
                if (type == "*.csv")
                    ReadDataFile(s, File.ReadAllText(path));
                else if (VideoTypes.Split(';').Contains(type) && File.Exists(path))
                    s.Info.Kind = 2;
                else if (ImageTypes.Split(';').Contains(type))
                {
                    using (Image.FromFile(path))
                        s.Info.Kind = 7;
                }
                else if (!File.Exists(path))
                    throw new FileNotFoundException("The file was not found.");
                else
                    throw new FormatException("This kind of file cannot be imported.");
            }
            catch (Exception e)
            {
                Fail(-1, "The file could not be imported: " + e.Message, path);
                return 255;
            }
            s.Info.Name = new char[64];
            StringToChars(Unique(Path.GetFileNameWithoutExtension(path), n => Taken(n, null)), ref s.Info.Name);
            s.Info.Parent = 255;
            s.Info.DataOffset = (float)s.FirstTime;
            Sources.Add(s);
            return (uint)Sources.Count - 1;
        }

        // A CSV file: lap times when its first header cell is "Lap", else a data log (GPS with lat/lon fields).
        static void ReadDataFile(EngineSource s, string text)
        {
            string[] lines = text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length > 0 && lines[0].Split(',')[0].Trim().Trim('"').Equals("Lap", StringComparison.OrdinalIgnoreCase))
            {
                s.Info.Kind = 4;
                s.Fields.AddRange(new[] { "Time", "Lap", "Lap time" });
                double start = 0;
                for (int i = 1; i < lines.Length; i++)
                {
                    string[] cells = lines[i].Split(',');
                    float lap = cells.Length > 1 ? ValueFormatter.ParseTime(cells[1].Trim().Trim('"')) : 0;
                    if (lap <= 0)
                        throw new FormatException("line " + (i + 1) + " holds no lap time.");
                    s.Rows.Add(new[] { start, i, lap });
                    start += lap;
                }
                if (s.Rows.Count == 0)
                    throw new FormatException("the file lists no laps.");
                s.Rows.Add(new[] { start, lines.Length, 0 });
                s.Info.ArraySize = 3;
                return;
            }
            if (!s.ReadCsv(text))
                throw new FormatException("a data log needs a header row of field names and rows of numbers.");
            s.Info.Kind = (byte)(s.Fields.Any(f => IsCoordinate(f, "lat")) && s.Fields.Any(f => IsCoordinate(f, "lon")) ? 3 : 1);
        }

        // A latitude ("lat") or longitude ("lon") field name: Lat, Latitude, Lon, Long...; not Lateral G or
        // Longitudinal G.
        internal static bool IsCoordinate(string name, string prefix)
        {
            name = name.ToLowerInvariant();
            return name.StartsWith(prefix) && !name.StartsWith(prefix == "lat" ? "lateral" : "longitudinal");
        }

        public static uint GetChannelCount()
        {
            ErrorReporter.ClearLastError();
            return (uint)Sources.Count;
        }

        public static IntPtr GetChannelInfo(uint source)
        {
            ErrorReporter.ClearLastError();
            EngineSource s = Get(source);
            return s == null ? IntPtr.Zero : Expose(2, (int)source, ToBytes(s.Info));
        }

        public static uint GetChannelKind(uint source)
        {
            ErrorReporter.ClearLastError();
            EngineSource s = source == 255 ? null : Get(source);
            return s == null ? 0u : s.Info.Kind;
        }

        public static uint FindChannel(string name)
        {
            ErrorReporter.ClearLastError();
            int index = Sources.FindIndex(s => CharsToString(s.Info.Name) == name);
            if (index < 0)
                Fail(-1, "There is no input named \"" + name + "\".", name);
            return index < 0 ? 255 : (uint)index;
        }

        public static string GetName(uint source)
        {
            ErrorReporter.ClearLastError();
            EngineSource s = Get(source);
            return s == null ? "" : CharsToString(s.Info.Name);
        }

        public static float GetSampleInterval(uint source)
        {
            ErrorReporter.ClearLastError();
            EngineSource s = Get(source);
            return s == null || s.Rows.Count < 2 ? 0 : (float)((s.LastTime - s.FirstTime) / (s.Rows.Count - 1));
        }

        // After Sources changed from old: the new index of old index i; 255 when it is gone.
        static byte NewIndex(List<EngineSource> old, byte i)
        {
            int now = i < old.Count ? Sources.IndexOf(old[i]) : -1;
            return now < 0 ? (byte)255 : (byte)now;
        }

        // Renumbers the sources' Parent links and the objects' bindings after Sources changed from old.
        static void Renumber(List<EngineSource> old)
        {
            foreach (EngineSource s in Sources)
                s.Info.Parent = NewIndex(old, s.Info.Parent);
            foreach (EngineObject o in EngineProject.Current.Objects)
                foreach (EngineSegment segment in o.Segments)
                    segment.Info.ChannelIndex = NewIndex(old, segment.Info.ChannelIndex);
        }

        public static int Remove(uint source, uint flags)
        {
            ErrorReporter.ClearLastError();
            EngineSource s = Get(source);
            if (s == null)
                return errorCode;
            List<EngineSource> old = new List<EngineSource>(Sources);
            Sources.RemoveAll(c => c == s || (flags & 1) != 0 && c.Info.Parent == source);
            Renumber(old);
            return 0;
        }

        public static int Rename(uint source, string name)
        {
            ErrorReporter.ClearLastError();
            EngineSource s = Get(source);
            if (s == null)
                return errorCode;
            if (string.IsNullOrEmpty(name) || name.Length > 63 || Taken(name, s))
                return Fail(-1, "The name \"" + name + "\" is empty, too long or taken by another input.", name);
            StringToChars(name, ref s.Info.Name);
            return 0;
        }

        public static uint Reset(uint source)
        {
            ErrorReporter.ClearLastError();
            EngineSource s = Get(source);
            if (s == null)
                return 255;
            s.Info.StartOffset = 0;
            s.Info.DataOffset = (float)s.FirstTime;
            return source;
        }

        // The field values at a project time: .png a picture of the name-value list, else a CSV row.
        public static int Export(uint source, float time, string path)
        {
            ErrorReporter.ClearLastError();
            EngineSource s = Get(source);
            if (s == null)
                return errorCode;
            double t = s.DataTime(time);
            try
            {
                if (!path.EndsWith(".png", StringComparison.OrdinalIgnoreCase))
                {
                    File.WriteAllText(path, string.Join(",", s.Fields) + "\r\n"
                        + Row(s.Fields.Select((f, i) => s.Value(i, t))) + "\r\n");
                    return 0;
                }
                using (Bitmap picture = new Bitmap(320, 32 + 20 * s.Fields.Count))
                using (Graphics g = Graphics.FromImage(picture))
                using (Font font = new Font("Microsoft Sans Serif", 12, GraphicsUnit.Pixel))
                using (StringFormat right = new StringFormat { Alignment = StringAlignment.Far })
                {
                    g.Clear(Color.Black);
                    g.DrawString(CharsToString(s.Info.Name) + "  " + ValueFormatter.FormatTime(time), font, Brushes.Yellow, 8, 6);
                    for (int i = 0; i < s.Fields.Count; i++)
                    {
                        g.DrawString(s.Fields[i], font, Brushes.White, 8, 26 + 20 * i);
                        g.DrawString(s.Value(i, t).ToString("0.###", CultureInfo.InvariantCulture), font, Brushes.White, new RectangleF(160, 26 + 20 * i, 152, 20), right);
                    }
                    picture.Save(path, ImageFormat.Png);
                }
                return 0;
            }
            catch (Exception e)
            {
                return Fail(-1, "The values could not be exported: " + e.Message, path);
            }
        }

        // CSV of the samples in [time, time + duration] (project times); a video: one row per frame time.
        public static int Export(uint source, float time, float duration, string path)
        {
            ErrorReporter.ClearLastError();
            EngineSource s = Get(source);
            if (s == null)
                return errorCode;
            StringBuilder text = new StringBuilder();
            if (s.Info.Kind == 2)
            {
                text.Append("Project time,Video time\r\n");
                for (int i = 0; i <= duration * EngineProject.FrameRate; i++)
                {
                    float t = time + i / EngineProject.FrameRate;
                    text.Append(t.ToString("R", CultureInfo.InvariantCulture)).Append(',')
                        .Append(s.DataTime(t).ToString("R", CultureInfo.InvariantCulture)).Append("\r\n");
                }
            }
            else
            {
                double from = s.DataTime(time), to = s.DataTime(time + duration);
                text.Append(string.Join(",", s.Fields)).Append("\r\n");
                foreach (double[] row in s.Rows)
                    if (row[0] >= from && row[0] <= to)
                        text.Append(Row(row)).Append("\r\n");
            }
            try
            {
                File.WriteAllText(path, text.ToString());
                return 0;
            }
            catch (Exception e)
            {
                return Fail(-1, "The samples could not be exported: " + e.Message, path);
            }
        }

        // Moves a source among the sources with the same Parent (- = up), clamped.
        public static uint Move(uint source, int delta)
        {
            ErrorReporter.ClearLastError();
            EngineSource s = Get(source);
            if (s == null)
                return 255;
            List<EngineSource> old = new List<EngineSource>(Sources);
            List<EngineSource> siblings = Sources.FindAll(c => c.Info.Parent == s.Info.Parent);
            int to = (int)Math.Max(0, Math.Min(siblings.Count - 1, (long)siblings.IndexOf(s) + delta));
            int target = Sources.IndexOf(siblings[to]);
            Sources.Remove(s);
            Sources.Insert(target, s);
            Renumber(old);
            return (uint)Sources.IndexOf(s);
        }

        public static int SetChannelInfo(uint source, ref ChannelInfo info)
        {
            ErrorReporter.ClearLastError();
            EngineSource s = Get(source);
            if (s == null)
                return errorCode;
            s.Info.StartOffset = info.StartOffset;
            s.Info.DataOffset = info.DataOffset;
            return 0;
        }
    }

    public static partial class FieldResolver
    {
        // The name of field index ("" an empty slot); past the last field null and an error. Flags: 1 (the
        // only value used) asks for the name.
        public static string GetFieldName(uint source, uint index, uint flags)
        {
            ErrorReporter.ClearLastError();
            EngineSource s = DeviceTable.Get(source);
            if (s == null)
                return null;
            if (index < s.Fields.Count)
                return s.Fields[(int)index];
            Fail(-1, "Input \"" + CharsToString(s.Info.Name) + "\" has no field " + index + ".", s.Path);
            return null;
        }

        public static uint FindFieldIndex(uint source, string name)
        {
            ErrorReporter.ClearLastError();
            EngineSource s = DeviceTable.Get(source);
            int index = s == null || string.IsNullOrEmpty(name) ? -1 : s.Fields.IndexOf(name);
            if (s != null && index < 0)
                Fail(-1, "Input \"" + CharsToString(s.Info.Name) + "\" has no field \"" + name + "\".", s.Path);
            return index < 0 ? uint.MaxValue : (uint)index;
        }

        // query 0: the field's value at source time x; 7: number of laps of a lap-timing source (0 for other
        // sources); 8: source time of lap boundary x (0 = the start of lap 1, n = the end of lap n).
        public static double ResolveValue(uint source, float x, uint field, uint query)
        {
            ErrorReporter.ClearLastError();
            EngineSource s = DeviceTable.Get(source);
            if (s == null)
                return 0;
            if (query == 0 && field < s.Fields.Count)
                return s.Value((int)field, x);
            if (query == 7)
                return s.Info.Kind == 4 ? s.Rows.Count - 1 : 0;
            if (query == 8 && s.Info.Kind == 4 && x >= 0 && x < s.Rows.Count)
                return s.Rows[(int)x][0];
            Fail(-1, "Input \"" + CharsToString(s.Info.Name) + "\" has no value for query " + query + ", field " + field + " at " + x + ".", s.Path);
            return 0;
        }
    }
}
