// Stand-in for the product's native render/data engine, which cannot be had here: the project model that
// the other stubs/ files share (objects with their time segments, sources with their samples) and the
// project file format (.rr2, also .rcf/.rbf templates and .rrf presets): XML, sources with their samples
// embedded as CSV text, parameter blocks as base64 of their bytes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Linq;

public static partial class Core
{
    // One piece of an object's life: from Time until the next segment's Time.
    internal sealed class EngineSegment
    {
        public float Time;
        public uint Filter = uint.MaxValue;
        public BreakpointApi.DeviceInfo Info;
        public byte[] Block;

        public EngineSegment Copy(float time)
        {
            EngineSegment copy = (EngineSegment)MemberwiseClone();
            copy.Time = time;
            copy.Info.Name = (char[])Info.Name.Clone();
            copy.Info.FormatName = (char[])Info.FormatName.Clone();
            copy.Block = Block == null ? null : (byte[])Block.Clone();
            return copy;
        }
    }

    internal sealed class EngineObject
    {
        // Segments[0] is the object's start; the rest are its time keys, in time order.
        public readonly List<EngineSegment> Segments = new List<EngineSegment>();

        public EngineSegment At(float time)
        {
            EngineSegment found = Segments[0];
            foreach (EngineSegment segment in Segments)
                if (segment.Time <= time)
                    found = segment;
            return found;
        }
    }

    internal sealed class EngineSource
    {
        public string Path = "";
        public DeviceTable.ChannelInfo Info;
        // Fields[0] is the data time in seconds; each row holds one value per field, rows in time order.
        // A lap-timing source (kind 4) has the fields Time, Lap, Lap time and one row per lap boundary:
        // row n = [start of lap n + 1, n + 1, its lap time]; the last row is the end of the last lap.
        public readonly List<string> Fields = new List<string>();
        public readonly List<double[]> Rows = new List<double[]>();

        public double FirstTime => Rows.Count > 0 ? Rows[0][0] : 0;
        public double LastTime => Rows.Count > 0 ? Rows[Rows.Count - 1][0] : 0;

        // The value of a field at a data time, linear between samples (laps: held), held at the ends.
        public double Value(int field, double dataTime)
        {
            if (Rows.Count == 0 || field < 0 || field >= Fields.Count)
                return 0;
            if (dataTime <= Rows[0][0])
                return Rows[0][field];
            int low = 0, high = Rows.Count - 1;
            if (dataTime >= Rows[high][0])
                return Rows[high][field];
            while (high - low > 1)
            {
                int mid = (low + high) / 2;
                if (Rows[mid][0] <= dataTime) low = mid; else high = mid;
            }
            double t0 = Rows[low][0], t1 = Rows[high][0];
            double f = t1 > t0 && Info.Kind != 4 ? (dataTime - t0) / (t1 - t0) : 0;
            return Rows[low][field] + (Rows[high][field] - Rows[low][field]) * f;
        }

        // Data time of a project time (project time = data time - DataOffset + StartOffset).
        public double DataTime(float projectTime) => projectTime - Info.StartOffset + Info.DataOffset;

        // Header line of the field names, then one line per row (made once: the samples never change).
        public string Csv()
        {
            if (csv != null)
                return csv;
            StringBuilder text = new StringBuilder(string.Join(",", Fields)).Append('\n');
            foreach (double[] row in Rows)
                text.Append(Row(row)).Append('\n');
            return csv = text.ToString();
        }

        string csv;

        // Lowest and highest value of a field that has rows (found once: the samples never change).
        public double[] Range(int field)
        {
            if (ranges == null)
                ranges = new double[Fields.Count][];
            if (ranges[field] == null)
                ranges[field] = new[] { Rows.Aggregate(double.MaxValue, (v, r) => Math.Min(v, r[field])), Rows.Aggregate(double.MinValue, (v, r) => Math.Max(v, r[field])) };
            return ranges[field];
        }

        double[][] ranges;

        // A copy that shares the (unchanging) samples.
        public EngineSource Copy()
        {
            EngineSource copy = (EngineSource)MemberwiseClone();
            copy.Info.Name = (char[])Info.Name.Clone();
            return copy;
        }

        // Reads CSV text: a header row of field names, then rows of numbers (first column: time in s, rows
        // sorted by it; a cell that is not a number keeps the value above it). False when there is no row.
        public bool ReadCsv(string text)
        {
            string[] lines = text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (lines.Length < 2)
                return false;
            foreach (string name in lines[0].Split(','))
                Fields.Add(name.Trim().Trim('"'));
            double[] last = new double[Fields.Count];
            for (int i = 1; i < lines.Length; i++)
            {
                string[] cells = lines[i].Split(',');
                double[] row = new double[Fields.Count];
                for (int f = 0; f < row.Length; f++)
                    if (f >= cells.Length || !double.TryParse(cells[f].Trim().Trim('"'), NumberStyles.Float, CultureInfo.InvariantCulture, out row[f]))
                        row[f] = f == 0 ? double.NaN : last[f];
                if (!double.IsNaN(row[0]))
                    Rows.Add(last = row);
            }
            List<double[]> sorted = Rows.OrderBy(r => r[0]).ToList();
            Rows.Clear();
            Rows.AddRange(sorted);
            Info.ArraySize = (uint)Fields.Count;
            return Rows.Count > 0;
        }
    }

    internal sealed class EngineProject
    {
        // Layer order: index 0 is drawn first (bottom), the last one on top.
        public readonly List<EngineObject> Objects = new List<EngineObject>();
        public readonly List<EngineSource> Sources = new List<EngineSource>();
        public float FixedLength;

        public static EngineProject Current = new EngineProject();
        // Time of the last PlaybackEngine.Render(t, ...): getters and setters act on the segment in force then.
        public static float RenderTime;
        // Preview mask of SetChannelMask: an object whose source kind k has bit 1 << (k - 1) clear is not drawn.
        public static uint ChannelMask = uint.MaxValue;
        // Frame rate of the preview (PlaybackEngine.Attach); a video source's frame times in exports.
        public static float FrameRate = 30;

        // A copy for undo: objects copied, sources sharing their samples.
        public EngineProject Copy()
        {
            EngineProject copy = new EngineProject { FixedLength = FixedLength };
            copy.Sources.AddRange(Sources.Select(s => s.Copy()));
            foreach (EngineObject o in Objects)
            {
                EngineObject c = new EngineObject();
                c.Segments.AddRange(o.Segments.Select(s => s.Copy(s.Time)));
                copy.Objects.Add(c);
            }
            return copy;
        }

        // Reads a project file into a new project; null (error state set) when it cannot be read.
        public static EngineProject Load(string path)
        {
            try
            {
                return Parse(XElement.Load(path));
            }
            catch (Exception e)
            {
                Fail(-1, "The file is not a RaceRender 2 project: " + e.Message, path);
                return null;
            }
        }

        public int Save(string path)
        {
            try
            {
                ToXml().Save(path);
                return 0;
            }
            catch (Exception e)
            {
                return Fail(-1, "The project could not be saved: " + e.Message, path);
            }
        }

        public XElement ToXml()
        {
            XElement root = new XElement("RaceRender2Project", new XAttribute("version", 1), new XAttribute("length", Num(FixedLength)));
            foreach (EngineSource s in Sources)
                root.Add(new XElement("Source", new XAttribute("name", CharsToString(s.Info.Name)), new XAttribute("kind", s.Info.Kind),
                    new XAttribute("parent", s.Info.Parent), new XAttribute("start", Num(s.Info.StartOffset)),
                    new XAttribute("offset", Num(s.Info.DataOffset)), new XAttribute("path", s.Path), s.Csv()));
            foreach (EngineObject o in Objects)
                root.Add(new XElement("Object", o.Segments.Select(SegmentXml)));
            return root;
        }

        public static EngineProject Parse(XElement root)
        {
            if (root.Name != "RaceRender2Project")
                throw new FormatException("unknown file contents");
            EngineProject p = new EngineProject { FixedLength = (float)root.Attribute("length") };
            foreach (XElement e in root.Elements("Source"))
            {
                EngineSource s = new EngineSource { Path = (string)e.Attribute("path") };
                s.ReadCsv(e.Value);
                StringToChars((string)e.Attribute("name"), ref s.Info.Name);
                s.Info.Kind = (byte)(int)e.Attribute("kind");
                s.Info.Parent = (byte)(int)e.Attribute("parent");
                s.Info.StartOffset = (float)e.Attribute("start");
                s.Info.DataOffset = (float)e.Attribute("offset");
                p.Sources.Add(s);
            }
            foreach (XElement e in root.Elements("Object"))
            {
                EngineObject o = new EngineObject();
                o.Segments.AddRange(e.Elements("Segment").Select(ReadSegment));
                p.Objects.Add(o);
            }
            return p;
        }

        // A segment (also the body of a .rrf preset): its DeviceInfo, filter and block.
        public static XElement SegmentXml(EngineSegment s)
        {
            BreakpointApi.DeviceInfo d = s.Info;
            return new XElement("Segment", new XAttribute("time", Num(s.Time)), new XAttribute("filter", s.Filter),
                new XAttribute("name", CharsToString(d.Name)), new XAttribute("kind", (uint)d.Kind), new XAttribute("type", d.Type),
                new XAttribute("parent", d.Parent), new XAttribute("enabled", d.Enabled), new XAttribute("source", d.ChannelIndex),
                new XAttribute("format", CharsToString(d.FormatName)), new XAttribute("left", Num(d.fLeft)),
                new XAttribute("top", Num(d.fTop)), new XAttribute("width", Num(d.fWidth)), new XAttribute("height", Num(d.fHeight)),
                new XAttribute("block", s.Block == null ? "" : Convert.ToBase64String(s.Block)));
        }

        public static EngineSegment ReadSegment(XElement e)
        {
            EngineSegment s = new EngineSegment { Time = (float)e.Attribute("time"), Filter = (uint)e.Attribute("filter") };
            s.Info = NewInfo((BreakpointApi.EntryKind)(uint)e.Attribute("kind"), (int)e.Attribute("type"), (string)e.Attribute("name"));
            s.Info.Parent = (uint)e.Attribute("parent");
            s.Info.Enabled = (byte)(int)e.Attribute("enabled");
            s.Info.ChannelIndex = (byte)(int)e.Attribute("source");
            StringToChars((string)e.Attribute("format"), ref s.Info.FormatName);
            s.Info.fLeft = (float)e.Attribute("left");
            s.Info.fTop = (float)e.Attribute("top");
            s.Info.fWidth = (float)e.Attribute("width");
            s.Info.fHeight = (float)e.Attribute("height");
            string block = (string)e.Attribute("block");
            s.Block = block.Length == 0 ? null : Convert.FromBase64String(block);
            return s;
        }

        static string Num(float v) => v.ToString("R", CultureInfo.InvariantCulture);
    }

    internal static BreakpointApi.DeviceInfo NewInfo(BreakpointApi.EntryKind kind, int type, string name)
    {
        BreakpointApi.DeviceInfo info = new BreakpointApi.DeviceInfo
        {
            Name = new char[64], FormatName = new char[64], Kind = kind, Type = type, Parent = uint.MaxValue, Enabled = 1, ChannelIndex = 255
        };
        StringToChars(name, ref info.Name);
        return info;
    }

    // Values as a CSV line (without its end), each as it reads back exactly.
    internal static string Row(IEnumerable<double> values)
    {
        return string.Join(",", values.Select(v => v.ToString("R", CultureInfo.InvariantCulture)));
    }

    // A CSV cell in quotes.
    internal static string Quote(string text)
    {
        return "\"" + text.Replace("\"", "\"\"") + "\"";
    }

    internal static byte[] ToBytes(object structure)
    {
        byte[] bytes = new byte[Marshal.SizeOf(structure)];
        GCHandle pin = GCHandle.Alloc(bytes, GCHandleType.Pinned);
        try { Marshal.StructureToPtr(structure, pin.AddrOfPinnedObject(), false); }
        finally { pin.Free(); }
        return bytes;
    }

    internal static object FromBytes(byte[] bytes, Type type)
    {
        GCHandle pin = GCHandle.Alloc(bytes, GCHandleType.Pinned);
        try { return Marshal.PtrToStructure(pin.AddrOfPinnedObject(), type); }
        finally { pin.Free(); }
    }

    // Engine-owned memory that pointer getters hand out: one block per (table, index), rewritten (zero past its
    // end) by each get and never freed, so a pointer stays valid (and current as of its get) until the next change.
    static readonly Dictionary<long, IntPtr> exposed = new Dictionary<long, IntPtr>();

    internal static IntPtr Expose(int table, int index, byte[] bytes)
    {
        IntPtr memory;
        long key = (long)table << 32 | (uint)index;
        if (!exposed.TryGetValue(key, out memory))
            exposed[key] = memory = Marshal.AllocHGlobal(1024);
        Marshal.Copy(bytes.Concat(new byte[1024 - bytes.Length]).ToArray(), 0, memory, 1024);
        return memory;
    }
}
