using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;

// The program's interface with its render/data engine: the types that cross it and the helpers that are
// plain C#. The members that call into the engine are in the partial parts under stubs/.
public static partial class Core
{
    public const int StartupCommand = 1;
    public const int DefaultMode = 0;

    public static readonly ColorDialog ColorPicker = new ColorDialog();

    public enum ImageBuffer : uint
    {
        RENDER_QUALITY_AWFUL = 0,
        RENDER_QUALITY_WORST = 1,
        RENDER_QUALITY_BEST = 2,
        RENDER_QUALITY_GOOD = 3,
        RENDER_QUALITY_MAX = 4,
        RENDER_QUALITY_ULTRA = 5
    }

    public enum AudioChannelMode : uint
    {
        SAMPLE_FORMAT_8 = 0,
        SAMPLE_FORMAT_16 = 1,
        SAMPLE_FORMAT_32 = 2,
        SAMPLE_FORMAT_FLOAT = 3
    }

    public static string CharsToString(char[] chars)
    {
        if (chars == null)
            return "";
        int end = Array.IndexOf(chars, '\0');
        return new string(chars, 0, end < 0 ? chars.Length : end);
    }

    public static void StringToChars(string text, ref char[] chars)
    {
        if (chars == null)
            chars = new char[64];
        text = text ?? "";
        int length = Math.Min(text.Length, chars.Length - 1);
        Array.Clear(chars, 0, chars.Length);
        text.CopyTo(0, chars, 0, length);
    }

    public static void SetNumericValue(NumericUpDown box, decimal value)
    {
        box.Value = Math.Max(box.Minimum, Math.Min(box.Maximum, value));
    }

    public static IntPtr StructToHGlobal(object structure)
    {
        int size = Marshal.SizeOf(structure);
        IntPtr block = Marshal.AllocHGlobal(size);
        Marshal.Copy(new byte[size], 0, block, size);    // Mono leaves half of a Unicode char[] unwritten
        Marshal.StructureToPtr(structure, block, false);
        return block;
    }

    public static partial class BreakpointApi
    {
        public enum EntryKind : uint
        {
            Blank = 0,
            VideoClip = 1, Video = 1,
            StillImage = 2, Picture = 2,
            Container = 3,
            Rectangle = 4,
            Ellipse = 5,
            Line = 6,
            Caption = 7, Text = 7,
            Image = 8,
            GaugeDial = 9, Gauge = 9,
            Meter = 10,
            Counter = 11,
            DataPlot = 12, Graph = 12,
            TrackMap = 13,
            Indicator = 14,
            LapTimer = 15, Timer = 15,
            LapList = 16, Lap = 16,
            SplitTimer = 17, Split = 17,
            Sound = 18,
            Bar = 19,
            Effect = 20,
            Transition = 21,
            Filter = 22
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Unicode)]
        public struct DeviceInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public char[] Name;
            public EntryKind Kind;
            public int Type;
            public uint Parent;
            public byte Enabled;
            public byte ChannelIndex;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public char[] FormatName;
            public float fLeft;
            public float fTop;
            public float fWidth;
            public float fHeight;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Unicode)]
        public struct EntryRecord
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public char[] szText;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public char[] szFontName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public char[] szAttachParamString;
            public uint colColor;
            public float nSize;
            public double fMinHideRange;
            public double fMaxHideRange;
            public byte dwShowFlags;
            public byte nAlignFlags;
            public byte nAttachType;
            public byte nThickness;
            public byte nHighlight;
            public byte dwLabelHighlightAlpha;
            public byte nFlags;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Unicode)]
        public struct SettingsRecord
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public char[] Field;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public char[] Label;
            public float Min;
            public float Max;
            public uint BackColor;
            public uint BarColor;
            public uint TrimColor;
            public uint LabelColor;
            public uint MarkerColor;
            public float LabelSize;
            public float MarkerValue;
            public byte Options;
            public byte TrimSize;
            public byte BarWidth;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Unicode)]
        public struct SettingsRecord2
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public char[] fieldName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public char[] label;
            public float minValue;
            public float maxValue;
            public double zoneStart;
            public double secondZoneStart;
            public ushort startAngle;
            public ushort arc;
            public uint labelColor;
            public uint valueColor;
            public uint faceColor;
            public uint rimColor;
            public uint flashColor;
            public uint tickColor;
            public uint secondZoneColor;
            public uint needleColor;
            public uint hubColor;
            public uint arcColor;
            public uint zoneColor;
            public float labelSize;
            public float valueSize;
            public byte flags;
            public byte toggleMode;
            public byte zoneFlags;
        }
    }

    public static partial class DeviceTable
    {
        [StructLayout(LayoutKind.Sequential, Pack = 8, CharSet = CharSet.Unicode)]
        public struct ChannelInfo
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
            public char[] Name;
            public byte Kind;
            public byte Parent;
            public uint ArraySize;
            public float StartOffset;
            public float DataOffset;
        }
    }

    public static partial class EntryLookup
    {
        [Flags]
        public enum TariffFlags : uint
        {
            TIME = 1, N1 = 2, TPS = 4, DISTANCE = 8, GMETER = 16, GEAR = 32, AFR = 64, N2 = 128,
            RPM = 256, TPSBAR = 512, SPEED = 1024, GPSACQ = 2048, EXTRA = 4096
        }
    }

    public static partial class AccessChecker
    {
        public enum LicenseStatus : uint
        {
            Unregistered = 0,
            Evaluation = 1,
            Expired = 2,
            Registered = 3,
            PRODUCT_RACERENDER2 = 100,
            PRODUCT_DRAGRACELITE = 101,
            PRODUCT_DRAGRACEPRO = 102
        }
    }

    public static partial class BusyState { }
    public static partial class PlaybackEngine { }
    public static partial class PageRenderer { }
    public static partial class FieldResolver { }
    public static partial class FileIo { }
    public static partial class Preview { }

    public static partial class ValueFormatter
    {
        // hh:mm:ss.ff, rounded to 0.01 s
        public static string FormatTime(float seconds)
        {
            long hundredths = (long)Math.Round(Math.Abs((double)seconds) * 100.0);
            string text = string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}:{2:00}.{3:00}",
                hundredths / 360000, hundredths / 6000 % 60, hundredths / 100 % 60, hundredths % 100);
            return seconds < 0 && hundredths > 0 ? "-" + text : text;
        }

        // [-]h:mm:ss.ff, mm:ss.ff, ss.ff or plain seconds, with '.' or ','; empty or invalid text is 0
        public static float ParseTime(string text)
        {
            text = (text ?? "").Trim().Replace(',', '.');
            bool negative = text.StartsWith("-");
            if (negative)
                text = text.Substring(1);
            double total = 0;
            foreach (string part in text.Split(':'))
            {
                double value;
                if (!double.TryParse(part, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out value))
                    return 0;
                total = total * 60 + value;
            }
            return (float)(negative ? -total : total);
        }
    }

    public static partial class ErrorReporter
    {
        public static void ReportLastError()
        {
            int code = GetLastErrorCode();
            if (code == 0)
                return;
            string text = LastMessage();
            if (!string.IsNullOrEmpty(LastSource()))
                text += "\n\n" + LastSource();
            text += "\n\n(" + code + ")";
            ClearLastError();
            MessageBox.Show(text, AccessChecker.ProductTitle(), MessageBoxButtons.OK,
                code < 0 ? MessageBoxIcon.Error : MessageBoxIcon.Warning);
        }

        public static void updateRegKey(int result)
        {
            if (result < 0)
                ReportLastError();
            else
                MessageBox.Show("Thank you for registering " + AccessChecker.ProductTitle() + ".",
                    AccessChecker.ProductTitle(), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}

public enum UploadCategory
{
    Video = 0,
    Project = 1,
    Data = 2
}

public sealed partial class ImageParamDialog
{
    public enum InputMode : byte
    {
        None = 0,
        ImageLevel = 1,
        ImagePercent = 2,
        ImageLed = 3
    }

    public enum OutputKind : byte
    {
        None = 0,
        OutputLevel = 1,
        OutputPercent = 2,
        OutputColorBytes = 3,
        OutputEffectSpeed = 4
    }
}
