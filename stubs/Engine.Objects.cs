// Stand-in for the product's native render/data engine, which cannot be had here: the overlay objects (the
// catalogue with its default layouts and parameter blocks), their time keys, and format presets (.rrf: an
// XML RaceRender2Preset element holding one Segment, as in the project file).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

public static partial class Core
{
    public static partial class BreakpointApi
    {
        static readonly string[] kindNames =
        {
            "", "Video clip", "Still image", "Group", "Rectangle", "Ellipse", "Line", "Text", "Data image", "Dial gauge",
            "Bar meter", "Digital value", "Time graph", "Track map", "G-force meter", "Lap timer", "Lap list", "Split timer",
            "Sound", "Bar", "Effect", "Transition", "Filter"
        };
        // Per kind 1..17: Type, and default width and height in % of the frame (placed centred).
        static readonly int[] types = { 0, 10, 10, 11, 12, 12, 12, 13, 14, 30, 31, 34, 35, 70, 74, 75, 76, 77 };
        static readonly float[] widths = { 0, 100, 40, 100, 30, 20, 30, 40, 10, 30, 40, 30, 60, 30, 20, 30, 30, 30 };
        static readonly float[] heights = { 0, 100, 40, 100, 20, 27, 10, 10, 13, 40, 10, 10, 25, 40, 27, 10, 40, 10 };
        static readonly List<string> formatFiles = new List<string>();

        static List<EngineObject> Objects => EngineProject.Current.Objects;

        // The object at an index; null (error state set) when there is none.
        internal static EngineObject Get(uint entry)
        {
            if (entry < Objects.Count)
                return Objects[(int)entry];
            Fail(-1, "There is no object number " + entry + ".", "");
            return null;
        }

        // The segment in force at the time of the last Render.
        static EngineSegment Now(uint entry)
        {
            EngineObject o = Get(entry);
            return o == null ? null : o.At(EngineProject.RenderTime);
        }

        internal static string Name(EngineObject o) => CharsToString(o.Segments[0].Info.Name);

        static bool Taken(string name, EngineObject except) => Objects.Any(o => o != except && Name(o) == name);

        static void SetName(EngineObject o, string name)
        {
            foreach (EngineSegment s in o.Segments)
                StringToChars(name, ref s.Info.Name);
        }

        static object Blank(Type type) => FromBytes(new byte[Marshal.SizeOf(type)], type);

        // The default parameter block of a Type (null: none); the field shown is the source's first data
        // field that is not a GPS coordinate.
        internal static byte[] DefaultBlock(int type, byte source)
        {
            List<EngineSource> sources = EngineProject.Current.Sources;
            IEnumerable<string> fields = source < sources.Count ? sources[source].Fields.Skip(1) : new string[0];
            string field = fields.FirstOrDefault(f => f != "" && !DeviceTable.IsCoordinate(f, "lat") && !DeviceTable.IsCoordinate(f, "lon"))
                ?? fields.FirstOrDefault() ?? "";
            switch (type)
            {
                case 12:
                    return ToBytes(new ShapeDialog.ShapeParamStruct { Color = 0xFFFFFF, LineWidth = 2 });
                case 13: case 34: case 75: case 76: case 77:
                    EntryRecord r = (EntryRecord)Blank(typeof(EntryRecord));
                    StringToChars(type == 13 ? "Text" : type == 34 ? field : type == 75 ? "Lap" : type == 76 ? "Laps" : "Split", ref r.szText);
                    StringToChars("Microsoft Sans Serif", ref r.szFontName);
                    StringToChars(type == 34 ? field : "", ref r.szAttachParamString);
                    r.colColor = 0xFFFFFFFF;
                    r.nSize = type == 13 ? 32 : type == 76 ? 20 : 28;
                    r.fMinHideRange = -999999999.0;
                    r.fMaxHideRange = 999999999.0;
                    r.nAlignFlags = (byte)(type == 13 ? 1 : type == 76 ? 0x80 : 0x81);
                    r.nAttachType = (byte)(type == 13 ? 4 : 2);
                    r.nThickness = 2;
                    return ToBytes(r);
                case 14:
                    ImageParamDialog.EImageParamStruct image = (ImageParamDialog.EImageParamStruct)Blank(typeof(ImageParamDialog.EImageParamStruct));
                    StringToChars(field, ref image.Field);
                    image.MaxInput = 100;
                    image.MaxOutput = 100;
                    image.Mode = (byte)ImageParamDialog.InputMode.ImageLed;
                    return ToBytes(image);
                case 30:
                    SettingsRecord2 dial = (SettingsRecord2)Blank(typeof(SettingsRecord2));
                    StringToChars(field, ref dial.fieldName);
                    StringToChars(field, ref dial.label);
                    dial.minValue = 1e8f;
                    dial.maxValue = -1e8f;
                    dial.startAngle = 225;
                    dial.arc = 270;
                    dial.labelColor = dial.valueColor = dial.rimColor = dial.tickColor = dial.arcColor = 0xFFFFFF;
                    dial.faceColor = 0x202020;
                    dial.flashColor = dial.secondZoneColor = 0xFF000000;
                    dial.needleColor = dial.zoneColor = 0xFF0000;
                    dial.hubColor = 0xC0C0C0;
                    dial.labelSize = 16;
                    dial.valueSize = 24;
                    return ToBytes(dial);
                case 31:
                    SettingsRecord bar = (SettingsRecord)Blank(typeof(SettingsRecord));
                    StringToChars(field, ref bar.Field);
                    StringToChars(field, ref bar.Label);
                    bar.Min = 99999999.9f;
                    bar.Max = -99999999.9f;
                    bar.BackColor = 0x202020;
                    bar.BarColor = 0x00C000;
                    bar.TrimColor = bar.LabelColor = 0xFFFFFF;
                    bar.MarkerColor = 0xFF000000;
                    bar.LabelSize = 14;
                    bar.MarkerValue = 12;
                    bar.Options = 1;
                    bar.TrimSize = 1;
                    bar.BarWidth = 50;
                    return ToBytes(bar);
                case 35:
                    TimeGraphSettingsForm.TimeGraphParamStruct graph = (TimeGraphSettingsForm.TimeGraphParamStruct)Blank(typeof(TimeGraphSettingsForm.TimeGraphParamStruct));
                    StringToChars(field, ref graph.Field);
                    StringToChars(field, ref graph.Label);
                    StringToChars("Microsoft Sans Serif", ref graph.LabelFont);
                    graph.Min = 1e8;
                    graph.Max = -1e8;
                    graph.TimeSpan = 10;
                    graph.BackColor = 0x202020;
                    graph.TrimColor = graph.LabelColor = 0xFFFFFF;
                    graph.LineColor = 0x00FF00;
                    graph.AxisColor = 0xFF606060;
                    graph.AxisInterval = 10;
                    graph.LabelSize = 12;
                    graph.Options = 1;
                    graph.TrimSize = graph.AxisSize = 1;
                    graph.Thickness = 2;
                    return ToBytes(graph);
                case 70:
                    return ToBytes(new TrackMapForm.TrackMapParamStruct
                    {
                        MapColor = 0xFFFFFF, MapLowColor = 0xFF000000, MapEdgeColor = 0x000000, StartColor = 0xFF0000, PosColor = 0xFF0000,
                        GhostColor = 0xFF000000, MapLineSize = 3, StartSize = 4, PosSize = 6, StartLineAngle = 65535
                    });
                case 74:
                    GForceSettingsForm.GForceParamStruct g = (GForceSettingsForm.GForceParamStruct)Blank(typeof(GForceSettingsForm.GForceParamStruct));
                    g.RangeX = g.RangeY = 1.5f;
                    g.LineColor = 0xFFFFFF;
                    g.AxisColor = 0x808080;
                    g.ShadowColor = 0xFF000000;
                    g.Options = 2 | 32;
                    g.LineSize = g.AxisSize = 2;
                    return ToBytes(g);
                default:
                    return null;
            }
        }

        public static uint Count()
        {
            ErrorReporter.ClearLastError();
            return (uint)Objects.Count;
        }

        public static uint IndexOf(string name)
        {
            ErrorReporter.ClearLastError();
            int index = Objects.FindIndex(o => Name(o) == name);
            if (index < 0)
                Fail(-1, "There is no object named \"" + name + "\".", name);
            return index < 0 ? uint.MaxValue : (uint)index;
        }

        public static IntPtr GetDeviceInfo(uint entry)
        {
            ErrorReporter.ClearLastError();
            EngineSegment s = Now(entry);
            return s == null ? IntPtr.Zero : Expose(0, (int)entry, ToBytes(s.Info));
        }

        // Writes Enabled, ChannelIndex and the layout; the rest is not changed here.
        public static int SetEntry(uint entry, ref DeviceInfo info)
        {
            ErrorReporter.ClearLastError();
            EngineSegment s = Now(entry);
            if (s == null)
                return errorCode;
            if (info.ChannelIndex != 255 && info.ChannelIndex >= EngineProject.Current.Sources.Count)
                return Fail(-1, "There is no input number " + info.ChannelIndex + ".", CharsToString(s.Info.Name));
            s.Info.Enabled = (byte)(info.Enabled != 0 ? 1 : 0);
            s.Info.ChannelIndex = info.ChannelIndex;
            s.Info.fLeft = info.fLeft;
            s.Info.fTop = info.fTop;
            s.Info.fWidth = info.fWidth;
            s.Info.fHeight = info.fHeight;
            return 0;
        }

        public static IntPtr GetElementParams(uint entry)
        {
            ErrorReporter.ClearLastError();
            EngineSegment s = Now(entry);
            if (s == null)
                return IntPtr.Zero;
            if (s.Block == null)
            {
                Fail(-1, "A " + kindNames[(int)s.Info.Kind] + " has no parameters.", CharsToString(s.Info.Name));
                return IntPtr.Zero;
            }
            return Expose(1, (int)entry, s.Block);
        }

        public static int SetElementParams(uint entry, IntPtr block)
        {
            ErrorReporter.ClearLastError();
            EngineSegment s = Now(entry);
            if (s == null)
                return errorCode;
            if (s.Block == null || block == IntPtr.Zero)
                return Fail(-1, "No parameters can be set on this object.", CharsToString(s.Info.Name));
            Marshal.Copy(block, s.Block, 0, s.Block.Length);
            return 0;
        }

        public static uint GetKind(uint entry)
        {
            ErrorReporter.ClearLastError();
            EngineObject o = Get(entry);
            return o == null ? 0 : (uint)o.Segments[0].Info.Kind;
        }

        public static string GetKindName(uint kind)
        {
            ErrorReporter.ClearLastError();
            if (kind < kindNames.Length)
                return kindNames[kind];
            Fail(-1, "There is no object kind " + kind + ".", "");
            return "";
        }

        public static string GetDataDesc(uint entry)
        {
            ErrorReporter.ClearLastError();
            EngineObject o = Get(entry);
            return o == null ? "" : Name(o);
        }

        public static int SetEntryName(uint entry, string name)
        {
            ErrorReporter.ClearLastError();
            EngineObject o = Get(entry);
            if (o == null)
                return errorCode;
            if (string.IsNullOrEmpty(name) || name.Length > 63 || Taken(name, o))
                return Fail(-1, "The name \"" + name + "\" is empty, too long or taken by another object.", name);
            SetName(o, name);
            return 0;
        }

        // A new object of kind 1..17 on top, bound to source (255 none), centred, with its defaults.
        public static uint Add(uint kind, byte source)
        {
            ErrorReporter.ClearLastError();
            if (kind < 1 || kind >= types.Length || source != 255 && source >= EngineProject.Current.Sources.Count)
            {
                Fail(-1, "An object of kind " + kind + " cannot be added to input " + source + ".", "");
                return uint.MaxValue;
            }
            EngineSegment s = new EngineSegment { Info = NewInfo((EntryKind)kind, types[kind], Unique(kindNames[kind], n => Taken(n, null))) };
            s.Info.ChannelIndex = source;
            s.Info.fWidth = widths[kind];
            s.Info.fHeight = heights[kind];
            s.Info.fLeft = (100 - widths[kind]) / 2;
            s.Info.fTop = (100 - heights[kind]) / 2;
            s.Block = DefaultBlock(s.Info.Type, source);
            EngineObject added = new EngineObject();
            added.Segments.Add(s);
            Objects.Add(added);
            return (uint)Objects.Count - 1;
        }

        // Renumbers Parent links after Objects changed from old; links to a removed object become orphan.
        static void Renumber(List<EngineObject> old, uint orphan)
        {
            foreach (EngineObject o in Objects)
                foreach (EngineSegment s in o.Segments)
                    if (s.Info.Parent < old.Count)
                    {
                        int now = Objects.IndexOf(old[(int)s.Info.Parent]);
                        s.Info.Parent = now < 0 ? orphan : (uint)now;
                    }
        }

        // Deletes an object (flags 1: with its children, theirs...); children left move to its parent.
        public static int Remove(uint entry, uint flags)
        {
            ErrorReporter.ClearLastError();
            EngineObject o = Get(entry);
            if (o == null)
                return errorCode;
            List<EngineObject> old = new List<EngineObject>(Objects);
            HashSet<EngineObject> gone = new HashSet<EngineObject> { o };
            for (bool more = (flags & 1) != 0; more;)
            {
                more = false;
                foreach (EngineObject child in old)
                {
                    uint parent = child.Segments[0].Info.Parent;
                    if (parent < old.Count && gone.Contains(old[(int)parent]) && gone.Add(child))
                        more = true;
                }
            }
            uint up = o.Segments[0].Info.Parent;
            Objects.RemoveAll(gone.Contains);
            Renumber(old, up < old.Count ? (uint)Objects.IndexOf(old[(int)up]) : uint.MaxValue);
            return 0;
        }

        // Moves an object in the layer order (+ = up, towards the top), clamped.
        public static uint Move(uint entry, int delta)
        {
            ErrorReporter.ClearLastError();
            EngineObject o = Get(entry);
            if (o == null)
                return uint.MaxValue;
            List<EngineObject> old = new List<EngineObject>(Objects);
            int to = (int)Math.Max(0, Math.Min(Objects.Count - 1, entry + (long)delta));
            Objects.Remove(o);
            Objects.Insert(to, o);
            Renumber(old, uint.MaxValue);
            return (uint)to;
        }

        // Restores the default parameter block in every segment (name, sources, layout and keys stay).
        public static uint Reset(uint entry)
        {
            ErrorReporter.ClearLastError();
            EngineObject o = Get(entry);
            if (o == null)
                return uint.MaxValue;
            foreach (EngineSegment s in o.Segments)
            {
                s.Block = DefaultBlock(s.Info.Type, s.Info.ChannelIndex);
                StringToChars("", ref s.Info.FormatName);
            }
            return entry;
        }

        public static int SetEnabled(uint entry, int enabled)
        {
            ErrorReporter.ClearLastError();
            EngineSegment s = Now(entry);
            if (s == null)
                return errorCode;
            s.Info.Enabled = (byte)(enabled != 0 ? 1 : 0);
            return 0;
        }

        // The object alone at a time: .png a frame-size picture on a transparent ground, else a CSV row of
        // what it shows.
        public static int Export(uint entry, float time, string path)
        {
            ErrorReporter.ClearLastError();
            EngineObject o = Get(entry);
            if (o == null)
                return errorCode;
            EngineProject p = EngineProject.Current;
            try
            {
                if (!path.EndsWith(".png", StringComparison.OrdinalIgnoreCase))
                    File.WriteAllText(path, "Object,Value\r\n" + Quote(Name(o)) + "," + Quote(EngineDraw.Shown(p, (int)entry, time)) + "\r\n");
                else
                    using (Bitmap picture = new Bitmap(PlaybackEngine.Width, PlaybackEngine.Height))
                    {
                        using (Graphics g = Graphics.FromImage(picture))
                            EngineDraw.Frame(g, p, time, picture.Width, picture.Height, 5, false, (int)entry);
                        picture.Save(path, ImageFormat.Png);
                    }
                return 0;
            }
            catch (Exception e)
            {
                return Fail(-1, "The object could not be exported: " + e.Message, path);
            }
        }

        // Adds the objects and inputs of a project file on top, its top-level objects under parent (MaxValue:
        // top level); flags 1: names already in use get a number, else they fail the import.
        public static int Import(uint parent, string path, int flags)
        {
            ErrorReporter.ClearLastError();
            EngineProject p = EngineProject.Current;
            if (parent != uint.MaxValue && Get(parent) == null)
                return errorCode;
            EngineProject add = EngineProject.Load(path);
            if (add == null)
                return errorCode;
            if (p.Sources.Count + add.Sources.Count > 255)
                return Fail(-1, "A project holds at most 255 inputs.", path);
            Func<string, bool> sourceTaken = n => DeviceTable.Taken(n, null);
            Func<string, bool> objectTaken = n => Taken(n, null);
            string clash = add.Sources.Select(s => CharsToString(s.Info.Name)).FirstOrDefault(sourceTaken)
                ?? add.Objects.Select(Name).FirstOrDefault(objectTaken);
            if (clash != null && (flags & 1) == 0)
                return Fail(-1, "The name \"" + clash + "\" is already in use.", path);
            int firstSource = p.Sources.Count, firstObject = p.Objects.Count;
            foreach (EngineSource s in add.Sources)
            {
                StringToChars(Unique(CharsToString(s.Info.Name), sourceTaken), ref s.Info.Name);
                if (s.Info.Parent != 255)
                    s.Info.Parent += (byte)firstSource;
                p.Sources.Add(s);
            }
            foreach (EngineObject o in add.Objects)
            {
                SetName(o, Unique(Name(o), objectTaken));
                foreach (EngineSegment s in o.Segments)
                {
                    if (s.Info.ChannelIndex != 255)
                        s.Info.ChannelIndex += (byte)firstSource;
                    s.Info.Parent = s.Info.Parent == uint.MaxValue ? parent : s.Info.Parent + (uint)firstObject;
                }
                p.Objects.Add(o);
            }
            return 0;
        }

        // Default objects for a new input: 10 data/GPS log: digital value (GPS: + track map); 11 video: video
        // clip; 12 lap timing: lap timer + lap list; 13 lap timing: split timer.
        public static int Post(int message, byte source)
        {
            ErrorReporter.ClearLastError();
            EngineSource s = DeviceTable.Get(source);
            if (s == null)
                return errorCode;
            int kind = s.Info.Kind;
            EntryKind[] kinds = message == 10 && kind == 1 ? new[] { EntryKind.Counter }
                : message == 10 && kind == 3 ? new[] { EntryKind.Counter, EntryKind.TrackMap }
                : message == 11 && kind == 2 ? new[] { EntryKind.VideoClip }
                : message == 12 && kind == 4 ? new[] { EntryKind.LapTimer, EntryKind.LapList }
                : message == 13 && kind == 4 ? new[] { EntryKind.SplitTimer } : null;
            if (kinds == null)
                return Fail(-1, "Message " + message + " does not apply to a " + DeviceTable.KindNames[kind] + ".", CharsToString(s.Info.Name));
            foreach (EntryKind k in kinds)
            {
                uint entry = Add((uint)k, source);
                if (entry == uint.MaxValue)
                    return errorCode;
                // clear of each other: value at the bottom, map top right, lap objects top left, split top centre
                float[] spot = k == EntryKind.Counter ? new[] { 35f, 86f } : k == EntryKind.TrackMap ? new[] { 67f, 4f }
                    : k == EntryKind.LapTimer ? new[] { 3f, 4f } : k == EntryKind.LapList ? new[] { 3f, 16f }
                    : k == EntryKind.SplitTimer ? new[] { 35f, 4f } : null;
                if (spot != null)
                {
                    Objects[(int)entry].Segments[0].Info.fLeft = spot[0];
                    Objects[(int)entry].Segments[0].Info.fTop = spot[1];
                }
            }
            return 0;
        }

        // Lists the presets (files with the preset extension) in folder that are made for the object's Type.
        public static void ScanFormatFiles(uint entry, string folder)
        {
            ErrorReporter.ClearLastError();
            formatFiles.Clear();
            EngineObject o = Get(entry);
            if (o == null || !Directory.Exists(folder))
                return;
            foreach (string file in Directory.GetFiles(folder, "*" + ResourceStrings.LoadStringResource(1183635518)).OrderBy(f => f))
            {
                EngineSegment preset = ReadPreset(file);
                if (preset != null && preset.Info.Type == o.Segments[0].Info.Type)
                    formatFiles.Add(file);
            }
            ErrorReporter.ClearLastError();
        }

        public static string GetFormatFile(uint i)
        {
            ErrorReporter.ClearLastError();
            return i < formatFiles.Count ? formatFiles[(int)i] : null;
        }

        static EngineSegment ReadPreset(string path)
        {
            try
            {
                XElement root = XElement.Load(path);
                if (root.Name != "RaceRender2Preset")
                    throw new FormatException("unknown file contents");
                return EngineProject.ReadSegment(root.Element("Segment"));
            }
            catch (Exception e)
            {
                Fail(-1, "The file is not a format preset: " + e.Message, path);
                return null;
            }
        }

        // Applies a preset to the segment in force: its block, Enabled and (flags 1: not) its layout.
        public static int ImportFormat(uint entry, string path, uint flags)
        {
            ErrorReporter.ClearLastError();
            EngineSegment s = Now(entry);
            if (s == null)
                return errorCode;
            EngineSegment preset = ReadPreset(path);
            if (preset == null)
                return errorCode;
            if (preset.Info.Type != s.Info.Type)
                return Fail(-1, "The preset is made for a " + kindNames[(int)preset.Info.Kind] + ".", path);
            s.Block = preset.Block;
            s.Info.Enabled = preset.Info.Enabled;
            if ((flags & 1) == 0)
            {
                s.Info.fLeft = preset.Info.fLeft;
                s.Info.fTop = preset.Info.fTop;
                s.Info.fWidth = preset.Info.fWidth;
                s.Info.fHeight = preset.Info.fHeight;
            }
            StringToChars(Path.GetFileNameWithoutExtension(path), ref s.Info.FormatName);
            return 0;
        }

        // Writes the segment in force as a preset: its DeviceInfo without name and source, and its block.
        public static int ExportFormat(uint entry, string path)
        {
            ErrorReporter.ClearLastError();
            EngineSegment s = Now(entry);
            if (s == null)
                return errorCode;
            EngineSegment preset = s.Copy(0);
            StringToChars("", ref preset.Info.Name);
            preset.Info.ChannelIndex = 255;
            preset.Info.Parent = uint.MaxValue;
            try
            {
                new XElement("RaceRender2Preset", EngineProject.SegmentXml(preset)).Save(path);
                return 0;
            }
            catch (Exception e)
            {
                return Fail(-1, "The preset could not be saved: " + e.Message, path);
            }
        }
    }

    // Time keys: key k (0-based) is Segments[k + 1]; uint.MaxValue is the object's start, Segments[0].
    public static partial class EntryLookup
    {
        static EngineSegment Segment(uint entry, uint key)
        {
            EngineObject o = BreakpointApi.Get(entry);
            if (o == null)
                return null;
            if (key == uint.MaxValue || key < o.Segments.Count - 1)
                return o.Segments[key == uint.MaxValue ? 0 : (int)key + 1];
            Fail(-1, "Object \"" + BreakpointApi.Name(o) + "\" has no key " + key + ".", "");
            return null;
        }

        public static uint GetKeyCount(uint entry)
        {
            ErrorReporter.ClearLastError();
            EngineObject o = BreakpointApi.Get(entry);
            return o == null ? 0 : (uint)o.Segments.Count - 1;
        }

        public static float GetKeyTime(uint entry, uint key)
        {
            ErrorReporter.ClearLastError();
            EngineSegment s = Segment(entry, key);
            return s == null ? 0 : s.Time;
        }

        // A key at time (after the start): a new segment, a copy of the one in force there.
        public static uint AddKey(uint entry, float time)
        {
            ErrorReporter.ClearLastError();
            EngineObject o = BreakpointApi.Get(entry);
            if (o == null)
                return uint.MaxValue;
            if (time <= o.Segments[0].Time || o.Segments.Any(s => s.Time == time))
            {
                Fail(-1, "A key must lie after the object's start and apart from its other keys.", BreakpointApi.Name(o));
                return uint.MaxValue;
            }
            int index = o.Segments.Count(s => s.Time < time);
            o.Segments.Insert(index, o.At(time).Copy(time));
            return (uint)index - 1;
        }

        public static int RemoveKey(uint entry, uint key)
        {
            ErrorReporter.ClearLastError();
            EngineSegment s = Segment(entry, key);
            if (s == null)
                return errorCode;
            if (key == uint.MaxValue)
                return Fail(-1, "The start of an object is not a key; remove the object instead.", "");
            BreakpointApi.Get(entry).Segments.Remove(s);
            return 0;
        }

        // Moves a key (MaxValue: the start) to time; the keys it passes or meets are removed.
        public static int SetPackTime(uint entry, uint key, float time)
        {
            ErrorReporter.ClearLastError();
            EngineSegment s = Segment(entry, key);
            if (s == null)
                return errorCode;
            List<EngineSegment> segments = BreakpointApi.Get(entry).Segments;
            if (time < 0 || key != uint.MaxValue && time <= segments[0].Time)
                return Fail(-1, "A key must lie after the object's start, and the start at 0 s or later.", "");
            float low = Math.Min(s.Time, time), high = Math.Max(s.Time, time);
            segments.RemoveAll(other => other != s && other != segments[0] && other.Time >= low && other.Time <= high);
            s.Time = time;
            return 0;
        }

        // Moves a key by delta; MaxValue moves the whole object with its keys.
        public static int ShiftKey(uint entry, uint key, float delta)
        {
            ErrorReporter.ClearLastError();
            EngineSegment s = Segment(entry, key);
            if (s == null)
                return errorCode;
            if (key != uint.MaxValue)
                return SetPackTime(entry, key, s.Time + delta);
            if (s.Time + delta < 0)
                return Fail(-1, "An object cannot start before 0 s.", "");
            foreach (EngineSegment segment in BreakpointApi.Get(entry).Segments)
                segment.Time += delta;
            return 0;
        }

        public static uint GetKeySource(uint entry, uint key)
        {
            ErrorReporter.ClearLastError();
            EngineSegment s = Segment(entry, key);
            return s == null ? 255u : s.Info.ChannelIndex;
        }

        // TariffFlags of a key's segment; the start's are always all.
        public static uint GetFilter(uint entry, uint key)
        {
            ErrorReporter.ClearLastError();
            EngineSegment s = Segment(entry, key);
            return s == null ? 0 : key == uint.MaxValue ? uint.MaxValue : s.Filter;
        }

        public static int SetFilter(uint entry, uint key, uint mask, int apply)
        {
            ErrorReporter.ClearLastError();
            EngineSegment s = Segment(entry, key);
            if (s == null)
                return errorCode;
            if (key != uint.MaxValue && apply != 0)
                s.Filter = mask;
            return 0;
        }
    }
}
