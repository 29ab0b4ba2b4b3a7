// Stand-in for the product's native render engine, which cannot be had here: draws a frame of a project
// plainly, object by object, from the parameter blocks and the sources' values at a time.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;

public static partial class Core
{
    // A control the engine draws into: its bitmap is shown as the PictureBox's image.
    internal sealed class DrawTarget
    {
        public Control Control;
        public Bitmap Bitmap;

        // The same target for the same control and size, else a new one.
        public static DrawTarget Bind(DrawTarget old, IntPtr window, int width, int height)
        {
            Control control = Control.FromHandle(window);
            if (old != null && old.Control == control && old.Bitmap.Width == width && old.Bitmap.Height == height)
                return old;
            if (old != null)
                old.Release();
            return new DrawTarget { Control = control, Bitmap = new Bitmap(Math.Max(1, width), Math.Max(1, height)) };
        }

        // A new bitmap becomes the image (that invalidates once); later frames are drawn on the control
        // directly, so that a redraw called from a Paint handler does not invalidate again.
        public void Show()
        {
            PictureBox box = Control as PictureBox;
            if (box != null && box.Image != Bitmap)
                box.Image = Bitmap;
            else if (Control != null && Control.IsHandleCreated)
                using (Graphics g = Control.CreateGraphics())
                    g.DrawImageUnscaled(Bitmap, 0, 0);
        }

        public void Release()
        {
            PictureBox box = Control as PictureBox;
            if (box != null && box.Image == Bitmap)
                box.Image = null;
            Bitmap.Dispose();
        }
    }

    internal static class EngineDraw
    {
        static readonly Dictionary<string, Image> pictures = new Dictionary<string, Image>();

        // The frame at project time t in a w x h picture: the visible objects in layer order, or the
        // object `only` alone on a transparent ground. Sizes in the blocks are pixels of the video frame.
        public static void Frame(Graphics g, EngineProject p, float t, int w, int h, uint quality, bool masked, int only)
        {
            g.Clear(only < 0 ? Color.Black : Color.Transparent);
            g.SmoothingMode = quality >= 2 ? SmoothingMode.AntiAlias : SmoothingMode.None;
            g.TextRenderingHint = quality >= 2 ? TextRenderingHint.AntiAlias : TextRenderingHint.SystemDefault;
            foreach (int i in Order(p, t))
                if (only < 0 ? Visible(p, i, t, masked) : i == only)
                    Object(g, p, i, t, w, h);
        }

        // Drawing order: layer order, lap lists marked "always on top" last.
        public static List<int> Order(EngineProject p, float t)
        {
            List<int> order = new List<int>(), top = new List<int>();
            for (int i = 0; i < p.Objects.Count; i++)
            {
                EngineSegment s = p.Objects[i].At(t);
                (s.Info.Type == 76 && (Read<BreakpointApi.EntryRecord>(s).nFlags & 1) != 0 ? top : order).Add(i);
            }
            order.AddRange(top);
            return order;
        }

        // Enabled, started, not a group, and (masked: the preview) its source kind let through.
        public static bool Visible(EngineProject p, int i, float t, bool masked)
        {
            EngineSegment s = p.Objects[i].At(t);
            EngineSource src = Source(p, s);
            return t >= p.Objects[i].Segments[0].Time && s.Info.Enabled != 0 && s.Info.Type != 11
                && (!masked || src == null || (EngineProject.ChannelMask >> (src.Info.Kind - 1) & 1) != 0);
        }

        public static RectangleF Box(BreakpointApi.DeviceInfo d, int w, int h)
        {
            return new RectangleF(d.fLeft * w / 100, d.fTop * h / 100, d.fWidth * w / 100, d.fHeight * h / 100);
        }

        // Project length: the fixed length, else the end of the last source or the start of the last segment.
        public static float Length(EngineProject p)
        {
            if (p.FixedLength > 0)
                return p.FixedLength;
            double end = 0;
            foreach (EngineObject o in p.Objects)
                end = Math.Max(end, o.Segments[o.Segments.Count - 1].Time);
            foreach (EngineSource src in p.Sources)
                end = Math.Max(end, src.LastTime - src.Info.DataOffset + src.Info.StartOffset);
            return (float)end;
        }

        static void Object(Graphics g, EngineProject p, int i, float t, int w, int h)
        {
            EngineSegment s = p.Objects[i].At(t);
            EngineSource src = Source(p, s);
            RectangleF box = Box(s.Info, w, h);
            if (box.Width < 1 || box.Height < 1)
                return;
            float k = h / (float)PlaybackEngine.Height;
            SmoothingMode smoothing = g.SmoothingMode;
            switch (s.Info.Type)
            {
                case 10:
                    Image image = src != null && src.Info.Kind == 7 ? Picture(src.Path) : null;
                    if (image != null)
                        g.DrawImage(image, box);
                    else
                    {
                        g.FillRectangle(Brushes.DimGray, box);
                        g.DrawRectangle(Pens.White, box.X, box.Y, box.Width, box.Height);
                        Text(g, src == null ? CharsToString(s.Info.Name) : Path.GetFileName(src.Path) + "\n" + ValueFormatter.FormatTime((float)src.DataTime(t)),
                            "", 14 * k, FontStyle.Regular, Color.White, box, StringAlignment.Center, StringAlignment.Center);
                    }
                    break;
                case 12:
                    Shape(g, s, box, k);
                    break;
                case 13: case 34: case 75: case 76: case 77:
                    Entry(g, s, src, t, box, k);
                    break;
                case 14:
                    Lamp(g, s, src, t, box, k);
                    break;
                case 30:
                    Dial(g, s, src, t, box, k);
                    break;
                case 31:
                    Meter(g, s, src, t, p.Objects[i].Segments[0].Time, box, k);
                    break;
                case 35:
                    Graph(g, s, src, t, box, k);
                    break;
                case 70:
                    TrackMap(g, s, src, t, box, k);
                    break;
                case 74:
                    GForce(g, s, src, t, box, k);
                    break;
            }
            g.SmoothingMode = smoothing;
        }

        static void Shape(Graphics g, EngineSegment s, RectangleF box, float k)
        {
            ShapeDialog.ShapeParamStruct q = Read<ShapeDialog.ShapeParamStruct>(s);
            using (Pen pen = new Pen(Col(q.Color), Math.Max((byte)1, q.LineWidth) * k))
            using (SolidBrush brush = new SolidBrush(Col(q.Color)))
            {
                if (s.Info.Kind == BreakpointApi.EntryKind.Line)
                    g.DrawLine(pen, box.Left, box.Top, box.Right, box.Bottom);
                else if (s.Info.Kind == BreakpointApi.EntryKind.Ellipse && q.Fill != 0)
                    g.FillEllipse(brush, box);
                else if (s.Info.Kind == BreakpointApi.EntryKind.Ellipse)
                    g.DrawEllipse(pen, box);
                else if (q.Fill != 0)
                    g.FillRectangle(brush, box);
                else
                    g.DrawRectangle(pen, box.X, box.Y, box.Width, box.Height);
            }
        }

        // Text, digital value, lap timer, lap list, split timer: background (nAlignFlags 0x80), highlight
        // (nHighlight), outline (nThickness), font (family, size), colour, alignment; dwShowFlags (3D*, Glyph, 2D Map*, Main list)
        // name places that a video frame does not have and are not drawn.
        static void Entry(Graphics g, EngineSegment s, EngineSource src, float t, RectangleF box, float k)
        {
            BreakpointApi.EntryRecord r = Read<BreakpointApi.EntryRecord>(s);
            string text = EntryText(s, src, r, t);
            if (text == null)
                return;
            if ((r.nAlignFlags & 0x80) != 0)
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(128, Color.Black)))
                    g.FillRectangle(brush, box);
            if (r.nHighlight > 0)
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(Math.Min(255, r.nHighlight * 32), Color.Yellow)))
                    g.FillRectangle(brush, box);
            StringAlignment align = (StringAlignment)Math.Min(r.nAlignFlags & 3, 2);
            StringAlignment line = s.Info.Type == 76 ? StringAlignment.Near : StringAlignment.Center;
            string family = CharsToString(r.szFontName);
            float o = (r.nThickness - 1) * k;
            if (o > 0)
                foreach (PointF d in new[] { new PointF(-o, -o), new PointF(o, -o), new PointF(-o, o), new PointF(o, o) })
                    Text(g, text, family, r.nSize * k, FontStyle.Regular, Color.Black, new RectangleF(box.X + d.X, box.Y + d.Y, box.Width, box.Height), align, line);
            Text(g, text, family, r.nSize * k, FontStyle.Regular, Col(r.colColor), box, align, line);
        }

        // What an EntryRecord object shows at t (an attached field's value, lap lists aside); null while its value is
        // outside the show range.
        static string EntryText(EngineSegment s, EngineSource src, BreakpointApi.EntryRecord r, float t)
        {
            string text = CharsToString(r.szText), value = "";
            double v = double.NaN;
            if (s.Info.Type == 13)
                return text;
            if (s.Info.Type == 34 || s.Info.Type != 76 && r.szAttachParamString[0] != 0)
            {
                v = Value(src, Field(src, r.szAttachParamString), t);
                value = Number(v);
            }
            else if (src != null && src.Info.Kind == 4)
            {
                double[] b = Laps(src);
                double d = src.DataTime(t);
                int n = 0;
                while (n < b.Length && b[n] <= d)
                    n++;
                if (s.Info.Type == 75 && n > 0)
                    value = LapTime(v = d - b[n - 1]);
                else if (s.Info.Type == 76)
                    for (int lap = 1, best = Best(b, n - 1); lap < n; lap++)
                        value += (lap > 1 ? "\n" : "") + lap + "  " + LapTime(b[lap] - b[lap - 1]) + (lap == best ? " *" : "");
                else if (s.Info.Type == 77 && n > 2 && (r.dwLabelHighlightAlpha == 0 || d - b[n - 1] <= r.dwLabelHighlightAlpha / 10.0))
                {
                    int best = Best(b, n - 2);
                    v = b[n - 1] - b[n - 2] - (b[best] - b[best - 1]);
                    value = v.ToString("+0.00;-0.00");
                }
            }
            if (v < r.fMinHideRange || v > r.fMaxHideRange)
                return null;
            string space = s.Info.Type == 76 ? "\n" : " ";
            switch (r.nAttachType)
            {
                case 2: return (text + space + value).Trim();
                case 3: return (value + space + text).Trim();
                case 4: return text;
                default: return value;
            }
        }

        // Data-driven image: a lamp lit by the field (Mode), shaded by OutputType, flashing by FlashInterval.
        static void Lamp(Graphics g, EngineSegment s, EngineSource src, float t, RectangleF box, float k)
        {
            ImageParamDialog.EImageParamStruct q = Read<ImageParamDialog.EImageParamStruct>(s);
            double v = Value(src, Field(src, q.Field), t);
            if (q.Mode != (byte)ImageParamDialog.InputMode.ImageLevel && q.Mode != (byte)ImageParamDialog.InputMode.ImagePercent)
                q.OutputType = (byte)ImageParamDialog.OutputKind.None;    // the panel offers only "N/A" there
            float part = 1, period = q.FlashInterval / 10f, o = Frac(q.MinOutput + (q.MaxOutput - q.MinOutput)
                * Frac(v, q.Mode == (byte)ImageParamDialog.InputMode.ImagePercent ? 0 : q.MinInput, q.MaxInput), 0, 100);
            bool on = true;
            if (q.Mode == (byte)ImageParamDialog.InputMode.ImageLevel)
                on = v >= q.MinInput && v <= q.MaxInput;
            else if (q.Mode == (byte)ImageParamDialog.InputMode.ImagePercent)
                part = Frac(v, 0, q.MaxInput);
            else if (q.Mode == (byte)ImageParamDialog.InputMode.ImageLed)
                on = v >= q.MinInput;
            if (q.OutputType == (byte)ImageParamDialog.OutputKind.OutputEffectSpeed)
                period /= Math.Max(0.1f, o);
            if (period > 0 && (int)(t / period) % 2 == 1)
                on = false;
            Color color = q.OutputType == (byte)ImageParamDialog.OutputKind.OutputPercent ? Color.FromArgb((int)(55 + 200 * o), Color.White)
                : q.OutputType == (byte)ImageParamDialog.OutputKind.OutputColorBytes ? (o < 1 / 3f ? Color.Lime : o < 2 / 3f ? Color.Yellow : Color.Red)
                : Color.White;
            using (Pen pen = new Pen(Color.Gray, k))
                g.DrawEllipse(pen, box);
            if (!on)
                return;
            g.SetClip(new RectangleF(box.X, box.Y, box.Width * part, box.Height));
            using (SolidBrush brush = new SolidBrush(color))
                g.FillEllipse(brush, box);
            g.ResetClip();
        }

        // Dial gauge: face (faceColor; the rim rimColor and the zones only with it), flash at max (flashColor),
        // zones from zoneStart/secondZoneStart up (zoneColor/secondZoneColor), scale arc (arcColor, from startAngle over
        // arc, a full turn when 360; flags 1 sweep: filled to the value), ticks (tickColor, not with flags 64),
        // needle (needleColor), hub (hubColor), label (labelColor, size labelSize) and value (valueColor, size
        // valueSize; flags 4 pulses it) in the left or (flags 64) right half, flags 128 swapping the halves each second.
        static void Dial(Graphics g, EngineSegment s, EngineSource src, float t, RectangleF box, float k)
        {
            BreakpointApi.SettingsRecord2 d = Read<BreakpointApi.SettingsRecord2>(s);
            double v = Value(src, Field(src, d.fieldName), t), min = d.minValue < 1e8 ? d.minValue : double.NaN, max = d.maxValue > -1e8 ? d.maxValue : double.NaN;
            Extent(src, d.fieldName, ref min, ref max);
            float size = Math.Min(box.Width, box.Height), f = Frac(v, min, max);
            RectangleF c = new RectangleF(box.X + (box.Width - size) / 2, box.Y + (box.Height - size) / 2, size, size);
            RectangleF a = RectangleF.Inflate(c, -size * 0.08f, -size * 0.08f);
            float start = d.startAngle - 90, sweep = d.arc > 0 && d.arc < 360 ? d.arc : 360;
            if (On(d.faceColor))
                Fill(g, d.faceColor, c, true);
            if (On(d.flashColor) && v >= max)
                Fill(g, d.flashColor, c, true);
            if (On(d.faceColor) && On(d.rimColor))
                using (Pen pen = new Pen(Col(d.rimColor), 2 * k))
                    g.DrawEllipse(pen, c);
            if ((d.zoneFlags & 5) != 0 && On(d.faceColor))
            {
                Arc(g, d.zoneColor, 6 * k, a, start + sweep * Frac(d.zoneStart, min, max), sweep * (1 - Frac(d.zoneStart, min, max)));
                if (On(d.secondZoneColor))
                    Arc(g, d.secondZoneColor, 6 * k, a, start + sweep * Frac(d.secondZoneStart, min, max), sweep * (1 - Frac(d.secondZoneStart, min, max)));
            }
            Arc(g, d.arcColor, 2 * k, a, start, sweep);
            if ((d.flags & 1) != 0)
                Arc(g, d.arcColor, 6 * k, a, start, sweep * f);
            if (On(d.tickColor) && (d.flags & 64) == 0)
                for (int i = 0; i <= 10; i++)
                    Line(g, d.tickColor, 2 * k, Polar(c, start + sweep * i / 10, 0.72f), Polar(c, start + sweep * i / 10, 0.84f));
            Line(g, d.needleColor, 3 * k, Polar(c, 0, 0), Polar(c, start + sweep * f, 0.8f));
            Fill(g, d.hubColor, RectangleF.Inflate(new RectangleF(Polar(c, 0, 0), SizeF.Empty), size * 0.06f, size * 0.06f), true);
            bool right = ((d.flags & 64) != 0) != ((d.flags & 128) != 0 && (int)t % 2 == 1);
            RectangleF stat = new RectangleF(c.X + (right ? size / 2 : 0), c.Y + size / 4, size / 2, size / 2);
            if (On(d.labelColor))
                Text(g, CharsToString(d.label), "", d.labelSize * k, FontStyle.Regular, Col(d.labelColor), stat, StringAlignment.Center, StringAlignment.Near);
            if (On(d.valueColor) && ((d.flags & 4) == 0 || Lit(t)))
                Text(g, Number(v), "", d.valueSize * k, FontStyle.Bold, Col(d.valueColor), stat, StringAlignment.Center, StringAlignment.Far);
        }

        // Bar meter: back (BackColor), bar (BarColor, BarWidth percent of the box's narrow side) along its long side from the low end
        // (Options 64 the other way, 128 from the middle of the range), marker line at the value MarkerValue (MarkerColor; Options 4 flashes
        // the bar while the value is past it), Options 32 a line at the highest value since the object's start (from),
        // trim (TrimColor, TrimSize), label (Label in LabelColor, size LabelSize), Options 1 smooth.
        static void Meter(Graphics g, EngineSegment s, EngineSource src, float t, float from, RectangleF box, float k)
        {
            BreakpointApi.SettingsRecord m = Read<BreakpointApi.SettingsRecord>(s);
            int field = Field(src, m.Field);
            double v = Value(src, field, t), min = m.Min < 99999999.9f ? m.Min : double.NaN, max = m.Max > -99999999.9f ? m.Max : double.NaN, peak = v;
            Extent(src, m.Field, ref min, ref max);
            bool upright = box.Height > box.Width, reverse = (m.Options & 64) != 0;
            float th = (upright ? box.Width : box.Height) * Math.Min(100, Math.Max(1, (int)m.BarWidth)) / 100f, c = upright ? box.X + box.Width / 2 : box.Y + box.Height / 2;
            Func<double, float> at = x => upright == reverse ? (upright ? box.Y : box.X) + Frac(x, min, max) * (upright ? box.Height : box.Width)
                : (upright ? box.Bottom : box.Right) - Frac(x, min, max) * (upright ? box.Height : box.Width);
            Func<float, float, PointF> pt = (along, across) => upright ? new PointF(across, along) : new PointF(along, across);
            if ((m.Options & 1) != 0)
                g.SmoothingMode = SmoothingMode.AntiAlias;
            if (On(m.BackColor))
                Fill(g, m.BackColor, box, false);
            if ((m.Options & 4) == 0 || !(v > m.MarkerValue) || Lit(t))
                Line(g, m.BarColor, th, pt(at((m.Options & 128) != 0 ? (min + max) / 2 : min), c), pt(at(v), c));
            if ((m.Options & 32) != 0 && field >= 0)
            {
                double d0 = src.DataTime(from), d = src.DataTime(t);
                for (int i = 0; i < src.Rows.Count && src.Rows[i][0] <= d; i++)
                    if (src.Rows[i][0] >= d0)
                        peak = Math.Max(peak, src.Rows[i][field]);
                Line(g, m.BarColor, 2 * k, pt(at(peak), c - th / 2), pt(at(peak), c + th / 2));
            }
            if (On(m.MarkerColor))
                Line(g, m.MarkerColor, 2 * k, pt(at(m.MarkerValue), c - th / 2 - 3 * k), pt(at(m.MarkerValue), c + th / 2 + 3 * k));
            if (On(m.TrimColor))
                Border(g, m.TrimColor, Math.Max((byte)1, m.TrimSize) * k, box);
            if (On(m.LabelColor))
                Text(g, CharsToString(m.Label), "", m.LabelSize * k, FontStyle.Regular, Col(m.LabelColor), box, StringAlignment.Near, StringAlignment.Near);
        }

        // Time graph: the field over TimeSpan seconds up to now (Options 128: now in the middle), left to right (64: right
        // to left); back, time marks every AxisInterval seconds, line, trim, label; Options 1 smooth.
        static void Graph(Graphics g, EngineSegment s, EngineSource src, float t, RectangleF box, float k)
        {
            TimeGraphSettingsForm.TimeGraphParamStruct q = Read<TimeGraphSettingsForm.TimeGraphParamStruct>(s);
            double min = q.Min < 9.9999999e7 ? q.Min : double.NaN, max = q.Max > -9.9999999e7 ? q.Max : double.NaN;
            Extent(src, q.Field, ref min, ref max);
            int field = Field(src, q.Field), n = Math.Max(2, (int)box.Width / 2);
            float span = q.TimeSpan > 0 ? q.TimeSpan : 10, start = t - ((q.Options & 128) != 0 ? span / 2 : span);
            Func<double, float> x = time => (float)((q.Options & 64) != 0 ? box.Right - (time - start) / span * box.Width : box.X + (time - start) / span * box.Width);
            if ((q.Options & 1) != 0)
                g.SmoothingMode = SmoothingMode.AntiAlias;
            if (On(q.BackColor))
                Fill(g, q.BackColor, box, false);
            if (On(q.AxisColor) && q.AxisInterval > 0 && span / q.AxisInterval < 100)
                for (double a = Math.Ceiling(start / q.AxisInterval) * q.AxisInterval; a <= start + span; a += q.AxisInterval)
                    Line(g, q.AxisColor, Math.Max((byte)1, q.AxisSize) * k, new PointF(x(a), box.Top), new PointF(x(a), box.Bottom));
            if (field >= 0)
            {
                PointF[] line = new PointF[n];
                for (int i = 0; i < n; i++)
                    line[i] = new PointF(x(start + span * i / (n - 1)), box.Bottom - box.Height * Frac(Value(src, field, start + span * i / (n - 1)), min, max));
                using (Pen pen = new Pen(Col(q.LineColor), Math.Max((byte)1, q.Thickness) * k))
                    g.DrawLines(pen, line);
            }
            if (On(q.TrimColor))
                Border(g, q.TrimColor, Math.Max((byte)1, q.TrimSize) * k, box);
            if (On(q.LabelColor))
                Text(g, CharsToString(q.Label), CharsToString(q.LabelFont), q.LabelSize * k,
                    (FontStyle)(q.LabelStyle & 15), Col(q.LabelColor), box, StringAlignment.Near, StringAlignment.Near);
        }

        // Track map from the GPS fields: the whole log, in the box or (ZoomArea, larger: wider) around the position,
        // true to scale with Options 4; with the line (MapColor): shade (low colour, offset), edge, start line
        // (StartLineAngle, 360 and up across the track); position. Options 0x10/0x80 divide the sizes by 3/2.
        static void TrackMap(Graphics g, EngineSegment s, EngineSource src, float t, RectangleF box, float k)
        {
            TrackMapForm.TrackMapParamStruct m = Read<TrackMapForm.TrackMapParamStruct>(s);
            int lat = Gps(src, "lat"), lon = Gps(src, "lon");
            if (lat < 0 || lon < 0 || src.Rows.Count == 0)
                return;
            float u = k / ((m.Options & 0x10) != 0 ? 3 : (m.Options & 0x80) != 0 ? 2 : 1);
            double d = src.DataTime(t), px = src.Value(lon, d), py = src.Value(lat, d);
            List<double[]> rows = new List<double[]>();
            for (int i = 0; i < src.Rows.Count; i += Math.Max(1, src.Rows.Count / 2000))
                rows.Add(src.Rows[i]);
            double x0 = m.MinX, x1 = m.MaxX, y0 = m.MinY, y1 = m.MaxY;
            if (!(x1 > x0 && y1 > y0))
            {
                x0 = y0 = double.MaxValue;
                x1 = y1 = double.MinValue;
                foreach (double[] r in rows)
                {
                    x0 = Math.Min(x0, r[lon]); x1 = Math.Max(x1, r[lon]);
                    y0 = Math.Min(y0, r[lat]); y1 = Math.Max(y1, r[lat]);
                }
            }
            if (m.ZoomArea > 0)
            {
                double zx = (x1 - x0) * m.ZoomArea / 440, zy = (y1 - y0) * m.ZoomArea / 440;
                x0 = px - zx; x1 = px + zx; y0 = py - zy; y1 = py + zy;
            }
            double sx = box.Width / Math.Max(x1 - x0, 1e-9), sy = box.Height / Math.Max(y1 - y0, 1e-9), cos = Math.Cos(py * Math.PI / 180);
            if ((m.Options & 4) != 0)
            {
                sy = Math.Min(sx / cos, sy);
                sx = sy * cos;
            }
            double ox = box.X + (box.Width - (x1 - x0) * sx) / 2, oy = box.Y + (box.Height - (y1 - y0) * sy) / 2;
            Func<double, double, PointF> at = (x, y) => new PointF((float)(ox + (x - x0) * sx), (float)(oy + (y1 - y) * sy));
            PointF[] track = rows.ConvertAll(r => at(r[lon], r[lat])).ToArray();
            g.SetClip(box);
            if (track.Length > 1 && On(m.MapColor))
            {
                if (On(m.MapLowColor))
                    Lines(g, m.MapLowColor, (m.MapLineSize + 2) * u, Array.ConvertAll(track, p => new PointF(p.X + 3 * u, p.Y + 3 * u)));
                if (On(m.MapEdgeColor))
                    Lines(g, m.MapEdgeColor, (m.MapLineSize + 2) * u, track);
                Lines(g, m.MapColor, Math.Max((byte)1, m.MapLineSize) * u, track);
                if (On(m.StartColor))
                {
                    double angle = m.StartLineAngle < 360 ? (m.StartLineAngle - 90) * Math.PI / 180
                        : Math.Atan2(track[1].Y - track[0].Y, track[1].X - track[0].X) + Math.PI / 2;
                    float half = Math.Max((byte)2, m.StartSize) * 2 * u, dx = (float)Math.Cos(angle) * half, dy = (float)Math.Sin(angle) * half;
                    Line(g, m.StartColor, Math.Max(1, 2 * u), new PointF(track[0].X - dx, track[0].Y - dy), new PointF(track[0].X + dx, track[0].Y + dy));
                }
            }
            if (On(m.PosColor))
                Dot(g, m.PosColor, at(px, py), Math.Max((byte)1, m.PosSize) * u);
            g.ResetClip();
        }

        // G-force meter: axes and frame (AxisColor, AxisSize; Options 32 rings, 128 range texts), the dot of
        // FieldX/FieldY (automatic: the lateral/longitudinal fields) scaled by RangeX/RangeY (Options 4/8
        // mirror), line from the centre (LineColor, LineSize), shadow (ShadowColor), Options 16 trail of the
        // last second, 64 value text, 2 smooth.
        static void GForce(Graphics g, EngineSegment s, EngineSource src, float t, RectangleF box, float k)
        {
            GForceSettingsForm.GForceParamStruct q = Read<GForceSettingsForm.GForceParamStruct>(s);
            int fx = Axis(src, q.FieldX, "lateral"), fy = Axis(src, q.FieldY, "longitudinal");
            float cx = box.X + box.Width / 2, cy = box.Y + box.Height / 2, rx = q.RangeX > 0 ? q.RangeX : 1, ry = q.RangeY > 0 ? q.RangeY : 1;
            Func<float, PointF> at = time => new PointF(
                cx + (float)(Zero(Value(src, fx, time)) / rx * ((q.Options & 4) != 0 ? -1 : 1)) * box.Width / 2,
                cy - (float)(Zero(Value(src, fy, time)) / ry * ((q.Options & 8) != 0 ? -1 : 1)) * box.Height / 2);
            if ((q.Options & 2) != 0)
                g.SmoothingMode = SmoothingMode.AntiAlias;
            if (On(q.AxisColor))
            {
                float w = Math.Max((byte)1, q.AxisSize) * k;
                Line(g, q.AxisColor, w, new PointF(box.Left, cy), new PointF(box.Right, cy));
                Line(g, q.AxisColor, w, new PointF(cx, box.Top), new PointF(cx, box.Bottom));
                Border(g, q.AxisColor, w, box);
                if ((q.Options & 32) != 0)
                    using (Pen pen = new Pen(Col(q.AxisColor), w))
                    {
                        g.DrawEllipse(pen, box);
                        g.DrawEllipse(pen, RectangleF.Inflate(box, -box.Width / 4, -box.Height / 4));
                    }
                if ((q.Options & 128) != 0)
                {
                    Text(g, Number(rx), "", 11 * k, FontStyle.Regular, Col(q.AxisColor), box, StringAlignment.Far, StringAlignment.Center);
                    Text(g, Number(ry), "", 11 * k, FontStyle.Regular, Col(q.AxisColor), box, StringAlignment.Center, StringAlignment.Near);
                }
            }
            if ((q.Options & 16) != 0)
            {
                PointF[] trail = new PointF[20];
                for (int i = 0; i < trail.Length; i++)
                    trail[i] = at(t - 1 + i / 19f);
                Lines(g, q.LineColor, k, trail);
            }
            PointF dot = at(t);
            float r = (q.LineSize + 2) * k;
            if (On(q.ShadowColor))
                Dot(g, q.ShadowColor, new PointF(dot.X + 3 * k, dot.Y + 3 * k), r);
            Line(g, q.LineColor, Math.Max((byte)1, q.LineSize) * k, new PointF(cx, cy), dot);
            Dot(g, q.LineColor, dot, r);
            if ((q.Options & 64) != 0)
                Text(g, Number(Value(src, fx, t)) + ", " + Number(Value(src, fy, t)), "", 12 * k, FontStyle.Regular, Col(q.LineColor), box, StringAlignment.Center, StringAlignment.Far);
        }

        // The value an object shows at t, as text (CSV exports).
        public static string Shown(EngineProject p, int i, float t)
        {
            EngineSegment s = p.Objects[i].At(t);
            EngineSource src = Source(p, s);
            switch (s.Info.Type)
            {
                case 10: return src == null ? "" : Path.GetFileName(src.Path);
                case 13: case 34: case 75: case 76: case 77: return EntryText(s, src, Read<BreakpointApi.EntryRecord>(s), t) ?? "";
                case 14: return Number(Value(src, Field(src, Read<ImageParamDialog.EImageParamStruct>(s).Field), t));
                case 30: return Number(Value(src, Field(src, Read<BreakpointApi.SettingsRecord2>(s).fieldName), t));
                case 31: return Number(Value(src, Field(src, Read<BreakpointApi.SettingsRecord>(s).Field), t));
                case 35: return Number(Value(src, Field(src, Read<TimeGraphSettingsForm.TimeGraphParamStruct>(s).Field), t));
                case 70: return Gps(src, "lat") < 0 ? "" : Value(src, Gps(src, "lat"), t).ToString("0.000000") + " " + Value(src, Gps(src, "lon"), t).ToString("0.000000");
                case 74:
                    GForceSettingsForm.GForceParamStruct q = Read<GForceSettingsForm.GForceParamStruct>(s);
                    return Number(Value(src, Axis(src, q.FieldX, "lateral"), t)) + " " + Number(Value(src, Axis(src, q.FieldY, "longitudinal"), t));
                default: return "";
            }
        }

        static T Read<T>(EngineSegment s)
        {
            return (T)FromBytes(s.Block, typeof(T));
        }

        static EngineSource Source(EngineProject p, EngineSegment s)
        {
            return s.Info.ChannelIndex < p.Sources.Count ? p.Sources[s.Info.ChannelIndex] : null;
        }

        static int Field(EngineSource src, char[] name)
        {
            return src == null ? -1 : src.Fields.IndexOf(CharsToString(name));
        }

        // First field whose name contains the word; -1 none.
        static int Find(EngineSource src, string word)
        {
            return src == null ? -1 : src.Fields.FindIndex(n => n.ToLowerInvariant().Contains(word));
        }

        // A g-force axis: the chosen field, or (none chosen) the first whose name has the word; -1 none.
        static int Axis(EngineSource src, char[] field, string word)
        {
            return field[0] == 0 ? Find(src, word) : Field(src, field);
        }

        // The latitude ("lat") or longitude ("lon") field; -1 none.
        static int Gps(EngineSource src, string prefix)
        {
            return src == null ? -1 : src.Fields.FindIndex(n => DeviceTable.IsCoordinate(n, prefix));
        }

        static double Value(EngineSource src, int field, float t)
        {
            return field < 0 ? double.NaN : src.Value(field, src.DataTime(t));
        }

        static double Zero(double v)
        {
            return double.IsNaN(v) ? 0 : v;
        }

        // Replaces the limits that are off (NaN) by the field's extent in the data.
        static void Extent(EngineSource src, char[] name, ref double min, ref double max)
        {
            int field = Field(src, name);
            double[] range = field >= 0 && src.Rows.Count > 0 ? src.Range(field) : new double[] { 0, 1 };
            if (double.IsNaN(min))
                min = range[0];
            if (double.IsNaN(max))
                max = range[1];
        }

        static float Frac(double v, double min, double max)
        {
            return max > min && !double.IsNaN(v) ? (float)Math.Max(0, Math.Min(1, (v - min) / (max - min))) : 0;
        }

        // Lap boundaries (data times) of a lap-timing source: lap n runs from b[n-1] to b[n]; empty for others.
        static double[] Laps(EngineSource src)
        {
            return src == null || src.Info.Kind != 4 ? new double[0] : src.Rows.ConvertAll(r => r[0]).ToArray();
        }

        // The fastest of laps 1..last; 0 none.
        static int Best(double[] b, int last)
        {
            int best = 0;
            for (int lap = 1; lap <= last; lap++)
                if (best == 0 || b[lap] - b[lap - 1] < b[best] - b[best - 1])
                    best = lap;
            return best;
        }

        static string LapTime(double seconds)
        {
            return string.Format("{0}:{1:00.00}", (int)(seconds / 60), seconds % 60);
        }

        // Whether a flashing part shows at t: on and off every 0.25 s.
        static bool Lit(float t)
        {
            return (int)(t * 4) % 2 == 0;
        }

        static string Number(double v)
        {
            return double.IsNaN(v) ? "" : v.ToString("0.##");
        }

        static Image Picture(string path)
        {
            Image image;
            if (!pictures.TryGetValue(path, out image))
            {
                try { image = Image.FromStream(new MemoryStream(File.ReadAllBytes(path))); }
                catch (Exception) { image = null; }
                pictures[path] = image;
            }
            return image;
        }

        static bool On(uint color)
        {
            return (color & 0xFF000000) != 0xFF000000;
        }

        static Color Col(uint color)
        {
            return Color.FromArgb((int)(color | 0xFF000000));
        }

        static PointF Polar(RectangleF c, float degrees, float radius)
        {
            double a = degrees * Math.PI / 180;
            return new PointF(c.X + c.Width / 2 * (1 + radius * (float)Math.Cos(a)), c.Y + c.Height / 2 * (1 + radius * (float)Math.Sin(a)));
        }

        static void Text(Graphics g, string text, string family, float size, FontStyle style, Color color, RectangleF box, StringAlignment align, StringAlignment line)
        {
            using (Font font = new Font(family == "" ? "Microsoft Sans Serif" : family, Math.Max(1f, size), style, GraphicsUnit.Pixel))
            using (StringFormat format = new StringFormat { Alignment = align, LineAlignment = line })
            using (SolidBrush brush = new SolidBrush(color))
                g.DrawString(text, font, brush, box, format);
        }

        static void Fill(Graphics g, uint color, RectangleF r, bool ellipse)
        {
            using (SolidBrush brush = new SolidBrush(Col(color)))
                if (ellipse)
                    g.FillEllipse(brush, r);
                else
                    g.FillRectangle(brush, r);
        }

        static void Dot(Graphics g, uint color, PointF c, float radius)
        {
            Fill(g, color, new RectangleF(c.X - radius, c.Y - radius, 2 * radius, 2 * radius), true);
        }

        static void Line(Graphics g, uint color, float width, PointF a, PointF b)
        {
            using (Pen pen = new Pen(Col(color), width))
                g.DrawLine(pen, a, b);
        }

        static void Lines(Graphics g, uint color, float width, PointF[] points)
        {
            using (Pen pen = new Pen(Col(color), width) { LineJoin = LineJoin.Round })
                g.DrawLines(pen, points);
        }

        static void Arc(Graphics g, uint color, float width, RectangleF r, float start, float sweep)
        {
            if (Math.Abs(sweep) > 0.1f)
                using (Pen pen = new Pen(Col(color), width))
                    g.DrawArc(pen, r, start, sweep);
        }

        static void Border(Graphics g, uint color, float width, RectangleF r)
        {
            using (Pen pen = new Pen(Col(color), width))
                g.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
        }
    }
}
