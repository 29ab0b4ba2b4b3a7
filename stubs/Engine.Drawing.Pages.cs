// Stand-in for the product's native render engine, which cannot be had here: MapEditForm's timeline of
// objects and time keys, and the previews of templates and of single objects (start-up picker, object viewer).
using System;
using System.Collections.Generic;
using System.Drawing;

public static partial class Core
{
    public static partial class PageRenderer
    {
        const int Ruler = 20, Row = 20;
        static DrawTarget target;
        static float start, scale = 1;
        static uint first = 1, entry = uint.MaxValue, key = uint.MaxValue;

        public static void Attach(IntPtr window, uint width, uint height)
        {
            target = DrawTarget.Bind(target, window, (int)width, (int)height);
        }

        public static void SetView(float startTime, uint firstRow, float scale)
        {
            start = startTime;
            first = Math.Max(1, firstRow);
            PageRenderer.scale = scale > 0 ? scale : 1;
            Redraw(1);
        }

        public static void Select(uint entry, uint key)
        {
            PageRenderer.entry = entry;
            PageRenderer.key = key;
            Redraw(1);
        }

        public static uint RowCount()
        {
            return (uint)EngineProject.Current.Objects.Count;
        }

        // Object of a row of the view (rows list the objects from the top layer down); -1 none.
        static int ObjectAt(int row)
        {
            return Math.Max(-1, EngineProject.Current.Objects.Count - (int)first - row);
        }

        static float X(float time)
        {
            return (time - start) * scale;
        }

        // A time ruler, one row per object with its segments as bars (the selected one orange, hidden
        // ones grey), and the current time as a red line.
        public static void Redraw(uint mode)
        {
            if (target == null)
                return;
            EngineProject p = EngineProject.Current;
            Bitmap b = target.Bitmap;
            float length = EngineDraw.Length(p), step = 3600;
            foreach (float s in new float[] { 0.1f, 0.5f, 1, 2, 5, 10, 30, 60, 120, 300, 600, 1800 })
                if (s * scale >= 90)
                {
                    step = s;
                    break;
                }
            using (Graphics g = Graphics.FromImage(b))
            using (Font font = new Font("Microsoft Sans Serif", 8f))
            {
                g.Clear(Color.White);
                g.FillRectangle(Brushes.Gainsboro, 0, 0, b.Width, Ruler);
                for (float t = (float)Math.Floor(start / step) * step; X(t) < b.Width; t += step)
                {
                    g.DrawLine(Pens.LightGray, X(t), 0, X(t), b.Height);
                    g.DrawString(ValueFormatter.FormatTime(t), font, Brushes.Black, X(t) + 2, 4);
                }
                for (int r = 0, i; Ruler + r * Row < b.Height && (i = ObjectAt(r)) >= 0; r++)
                {
                    List<EngineSegment> segments = p.Objects[i].Segments;
                    int y = Ruler + r * Row;
                    for (int j = 0; j < segments.Count; j++)
                    {
                        float x0 = X(segments[j].Time), x1 = X(j + 1 < segments.Count ? segments[j + 1].Time : Math.Max(length, segments[j].Time));
                        Brush brush = i == entry && key == (j == 0 ? uint.MaxValue : (uint)(j - 1)) ? Brushes.Orange
                            : segments[j].Info.Enabled == 0 ? Brushes.LightGray : j % 2 == 0 ? Brushes.SteelBlue : Brushes.LightSteelBlue;
                        g.FillRectangle(brush, x0, y + 2, Math.Max(1, x1 - x0), Row - 4);
                        g.DrawRectangle(i == entry ? Pens.Black : Pens.DimGray, x0, y + 2, Math.Max(1, x1 - x0), Row - 4);
                    }
                    g.DrawString(CharsToString(segments[0].Info.Name), font, Brushes.Black, Math.Max(0, X(segments[0].Time)) + 2, y + 4);
                }
                g.DrawLine(Pens.Red, X(EngineProject.RenderTime), 0, X(EngineProject.RenderTime), b.Height);
            }
            target.Show();
        }

        public static int HitTest(uint x, uint y, ref uint entry, ref uint key, ref float time)
        {
            if (target == null || x >= target.Bitmap.Width || y >= target.Bitmap.Height)
                return -1;
            time = Math.Max(0, start + x / scale);
            entry = key = uint.MaxValue;
            int i = y < Ruler ? -1 : ObjectAt((int)(y - Ruler) / Row);
            if (i < 0 || time < EngineProject.Current.Objects[i].Segments[0].Time)
                return 0;
            List<EngineSegment> segments = EngineProject.Current.Objects[i].Segments;
            entry = (uint)i;
            for (int j = 1; j < segments.Count; j++)
                if (segments[j].Time <= time)
                    key = (uint)(j - 1);
            return 0;
        }
    }

    public static partial class FileIo
    {
        // The template opened by Load, until Close.
        internal static EngineProject Template;

        public static int Load(string path, uint slot, int mode)
        {
            ErrorReporter.ClearLastError();
            Template = EngineProject.Load(path);
            return Template == null ? -1 : 0;
        }

        public static void Close()
        {
            Template = null;
        }
    }

    public static partial class Preview
    {
        sealed class Item
        {
            public DrawTarget Target;
            public EngineProject Project;
            public int Entry;
            public float Time;
        }

        static readonly Dictionary<uint, Item> items = new Dictionary<uint, Item>();
        static uint next;

        // The open template, animated from 0.
        public static uint Create(IntPtr window, uint width, uint height)
        {
            ErrorReporter.ClearLastError();
            if (FileIo.Template == null)
            {
                Fail(-1, "No template is open.", "");
                return uint.MaxValue;
            }
            return Add(window, width, height, FileIo.Template, -1, 0);
        }

        // One object of the project alone, at the current time.
        public static uint CreateForEntry(IntPtr window, uint width, uint height, uint entry)
        {
            ErrorReporter.ClearLastError();
            if (entry >= EngineProject.Current.Objects.Count)
            {
                Fail(-1, "There is no such object.", "");
                return uint.MaxValue;
            }
            return Add(window, width, height, EngineProject.Current, (int)entry, EngineProject.RenderTime);
        }

        static uint Add(IntPtr window, uint width, uint height, EngineProject project, int entry, float time)
        {
            items[next] = new Item { Target = DrawTarget.Bind(null, window, (int)width, (int)height), Project = project, Entry = entry, Time = time };
            return next++;
        }

        public static void Draw(uint id)
        {
            Item item;
            if (!items.TryGetValue(id, out item))
                return;
            Bitmap b = item.Target.Bitmap;
            using (Graphics g = Graphics.FromImage(b))
                EngineDraw.Frame(g, item.Project, item.Time, b.Width, b.Height, 2, false, item.Entry);
            item.Target.Show();
            if (item.Entry < 0)
                item.Time = item.Time + 0.2f > EngineDraw.Length(item.Project) ? 0 : item.Time + 0.2f;
        }

        public static void Release(uint id)
        {
            Item item;
            if (items.TryGetValue(id, out item))
                item.Target.Release();
            items.Remove(id);
        }

        public static void SetTime(uint id, float time)
        {
            Item item;
            if (items.TryGetValue(id, out item))
                item.Time = time;
        }
    }
}
