// Stand-in for the product's native render/data engine, which cannot be had here: the project model that
// the other stubs/ files share (objects with their time segments, sources with their samples).
using System;
using System.Collections.Generic;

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
        public readonly List<string> Fields = new List<string>();
        public readonly List<double[]> Rows = new List<double[]>();

        public double FirstTime => Rows.Count > 0 ? Rows[0][0] : 0;
        public double LastTime => Rows.Count > 0 ? Rows[Rows.Count - 1][0] : 0;

        // The value of a field at a data time, linear between samples, held at the ends.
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
            double f = t1 > t0 ? (dataTime - t0) / (t1 - t0) : 0;
            return Rows[low][field] + (Rows[high][field] - Rows[low][field]) * f;
        }

        // Data time of a project time (project time = data time - DataOffset + StartOffset).
        public double DataTime(float projectTime) => projectTime - Info.StartOffset + Info.DataOffset;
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
    }
}
