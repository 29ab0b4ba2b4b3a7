using System;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Diagnostics;

/// <summary>
/// Holds the entry point, splash state, folder lookup and registry helpers.
/// </summary>
internal static class AppHelper
{
  private static SplashForm sf = null;
  private static bool sfActive = false;

  public static bool IsWindows7OrLater = false;

  public static int fontCount = 0;
  public static string[] fontFamilies;

  /// <summary>
  /// The main entry point for the application.
  /// </summary>
  [STAThread]
  static void Main(string[] args)
  {
    string dataFile = string.Empty;

    Application.EnableVisualStyles();
    Application.SetCompatibleTextRenderingDefault(false);
    Cursor.Current = Cursors.AppStarting;

    // show splash form
    sf = new SplashForm();
    sfActive = true;
    sf.Show();
    // Lets the splash paint before the blocking startup work.
    Application.DoEvents();

    UpdateSplashStatus("App Init");
    LoadFontFamilies();

    UpdateSplashStatus("Win Check");
    // Windows 7 determination
    OperatingSystem os = Environment.OSVersion;
    // Windows 7 is NT 6.1, so major 6 needs minor 1 or more, and any later major such as 10.0
    // passes.
    if ((os.Platform == PlatformID.Win32NT) && ((os.Version.Major == 6 && os.Version.Minor >= 1) || (os.Version.Major > 6)))
      IsWindows7OrLater = true;

    // Database check
    if (Core.getNumRaces() <= 0)
    {
      // The splash is closed first so it does not stay over the message box, and returning ends
      // the program without the main form.
      CloseSplash();
      MessageBox.Show("No races have been defined to program!", Application.ProductName);
      return;
    }

    // process commmand line params
    if (args.Length >= 1)
    {
      // Only the first argument is used, and an empty dataFile means no file was given.
      dataFile = args[0];
    }

    UpdateSplashStatus("Program Start");
    Application.Run(new MainForm(dataFile));
  }

  public static void CloseSplash()
  {
    if (sfActive && sf != null)
    {
      sf.Close();
      sf.Dispose();
      sf = null;
    }

    sfActive = false;

    Cursor.Current = Cursors.Default;
  }

  public static void UpdateSplashStatus(string xText)
  {
    if (sfActive && sf != null)
    {
      sf.SetStatus(xText);
    }
  }

  /// <summary>
  /// aName is sized for all families, then fontFamilies is trimmed to the fontCount families that
  /// have a Regular style. fontCount is reset each call.
  /// </summary>
  public static void LoadFontFamilies()
  {
    InstalledFontCollection ifc = new InstalledFontCollection();

    int famSize = ifc.Families.Length, ifCnt;
    string[] aName = new string[famSize];
    for (ifCnt = 0, fontCount = 0; ifCnt < famSize; ++ifCnt)
    {
      if (ifc.Families[ifCnt].IsStyleAvailable(FontStyle.Regular))
      {
        aName[fontCount++] = ifc.Families[ifCnt].Name;
      }
    }

    fontFamilies = new string[fontCount];
    for (ifCnt = 0; ifCnt < fontCount; ++ifCnt)
    {
      fontFamilies[ifCnt] = aName[ifCnt];
    }
  }

  /// <summary>
  /// Creation failures are ignored, so the returned path may not exist. An empty FolderPath returns
  /// the base folder, and a null one throws at Length.
  /// </summary>
  public static String GetDataFolder(String FolderPath)
  {
    string dataFolder = "RaceRender2";
    if (Core.prodVersion == 1)
      dataFolder = "DragRaceLite";

    String Path =
      System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), dataFolder);

    if (!System.IO.Directory.Exists(Path))
    {
      try
      {
        System.IO.Directory.CreateDirectory(Path);
      }
      catch (Exception E)
      {
      }
    }

    if (FolderPath.Length > 0)
    {
      Path = System.IO.Path.Combine(Path, FolderPath);
      if (!System.IO.Directory.Exists(Path))
      {
        try
        {
          System.IO.Directory.CreateDirectory(Path);
        }
        catch (Exception E)
        {
        }
      }
    }

    return Path;
  }

  /// <summary>
  /// Sources are tried in order: the user setting, App Paths, the product key, then the 32-bit
  /// registry node. The first existing directory wins, and the result is empty if none exists. A
  /// missing value comes back null, fails Directory.Exists and becomes empty.
  /// </summary>
  public static String FindExistingFolder(String keyName)
  {
    String Path = ReadRegistryString(keyName, string.Empty);
    if (!System.IO.Directory.Exists(Path))
    {
      Path = string.Empty;
    }

    if (Path == String.Empty)
    {
      Path = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\RaceRender2.exe", "Path", string.Empty) as string;
      if (!System.IO.Directory.Exists(Path))
      {
        Path = string.Empty;
      }
    }

    if (Path == String.Empty)
    {
      Path = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\RaceRender2", "Path", string.Empty) as string;
      if (!System.IO.Directory.Exists(Path))
      {
        Path = string.Empty;
      }
    }
    if (Path == String.Empty)
    {
      Path = Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\RaceRender2", "Path", string.Empty) as string;
      if (!System.IO.Directory.Exists(Path))
      {
        Path = String.Empty;
      }
    }
    return Path;
  }

  public static void StoreRegistryString(String xKey, String val)
  {
    WriteRegistryString(xKey, val);
  }

  public static int ReadRegistryInt(string xKey, int xDefault)
  {
    int ret = xDefault;
    try
    {
      string subKeyName = @"SOFTWARE\TelbeVel Software\RaceRender2";
      if (Core.prodVersion == 1)
      {
        subKeyName = @"SOFTWARE\TelbeVel Software\DragRaceLite";
      }

      using RegistryKey rk = Registry.CurrentUser.OpenSubKey(subKeyName, false);

      // A missing key leaves rk null and a missing value throws. Both are caught, as is a wrong
      // value kind, so xDefault is returned.
      if (rk.GetValueKind(xKey) == RegistryValueKind.DWord)
      {
        ret = System.Convert.ToInt32(rk.GetValue(xKey, xDefault));
      }

      rk.Close();
    }
    catch (Exception E)
    {
    }

    return ret;
  }

  public static void WriteRegistryInt(string xKey, int xVal)
  {
    try
    {
      string subKeyName = @"SOFTWARE\TelbeVel Software\RaceRender2";
      if (Core.prodVersion == 1)
      {
        subKeyName = @"SOFTWARE\TelbeVel Software\DragRaceLite";
      }

      // CreateSubKey opens the key, or creates it if absent.
      RegistryKey rk = Registry.CurrentUser.CreateSubKey(subKeyName);
      rk.SetValue(xKey, xVal, RegistryValueKind.DWord);
      rk.Close();
    }
    catch (Exception E)
    {

    }
  }

  public static string ReadRegistryString(string xKey, string xDefault)
  {
    string ret = xDefault;
    try
    {
      string subKeyName = @"SOFTWARE\TelbeVel Software\RaceRender2";
      if (Core.prodVersion == 1)
      {
        subKeyName = @"SOFTWARE\TelbeVel Software\DragRaceLite";
      }

      using RegistryKey rk = Registry.CurrentUser.OpenSubKey(subKeyName, false);

      if (rk.GetValueKind(xKey) == RegistryValueKind.String)
      {
        ret = System.Convert.ToString(rk.GetValue(xKey, xDefault));
      }

      rk.Close();
    }
    catch (Exception E)
    {
    }

    return ret;
  }

  public static void WriteRegistryString(string xKey, string xVal)
  {
    try
    {
      string subKeyName = @"SOFTWARE\TelbeVel Software\RaceRender2";
      if (Core.prodVersion == 1)
      {
        subKeyName = @"SOFTWARE\TelbeVel Software\DragRaceLite";
      }

      RegistryKey rk = Registry.CurrentUser.CreateSubKey(subKeyName);
      rk.SetValue(xKey, xVal, RegistryValueKind.String);
      rk.Close();
    }
    catch (Exception E)
    {

    }
  }

  public static void OpenLink(string file)
  {
    OpenPath(file, "Error");
  }

  public static void OpenPath(string file, string errTitle)
  {
    String url = file;
    try
    {
      // A path with no scheme that is not rooted is resolved against the executable's folder.
      if (!file.Contains("://") && !Path.IsPathRooted(file))
        url = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), file);


      using Process p = new Process();
      p.StartInfo.UseShellExecute = true;
      p.StartInfo.FileName = url;
      if (Environment.OSVersion.Platform == PlatformID.Unix)
      {
        // Mono's shell execute never reaches xdg-open (mono/mono#19836): run it, and report when it cannot open the target
        p.StartInfo.UseShellExecute = false;
        p.StartInfo.FileName = "xdg-open";
        p.StartInfo.Arguments = "\"" + url + "\"";
      }
      p.Start();
      // Only a launcher that exits non-zero within 3 seconds is reported; a slower one counts as
      // success.
      if (!p.StartInfo.UseShellExecute && p.WaitForExit(3000) && p.ExitCode != 0)
        throw new FileNotFoundException();
    }
    catch (Exception E)
    {
      MessageBox.Show("The file: " + url + " could not be found. Error: " + E.Message, errTitle,
        MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
  }

  /// <summary>
  /// Shifts each char by the key char plus its index, and RemoveCharOffset undoes it. For example,
  /// 65 with key 66 at index 1 gives 132. A NUL char stops the shift and the rest is copied
  /// unchanged. An empty key throws on the first shifted char.
  /// </summary>
  public static string ApplyCharOffset(string Text, string KeyWord)
  {
    char[] data = Text.ToCharArray();
    char[] key = KeyWord.ToCharArray();

    for (int num = 0; num < data.Length; ++num)
    {
      if (data[num] == 0) // stop processing at the end of string
        break;

      long temp = data[num];
      temp += (key[num % key.Length] + num);

      // Wrapping by 0xffff rather than 0x10000 is mirrored in RemoveCharOffset, so the pair
      // round-trips.
      if (temp > 0xffff)
        temp -= 0xffff;

      data[num] = (char)temp;
    }

    return new string(data);

  }

  public static string RemoveCharOffset(string Text, string KeyWord)
  {
    char[] data = Text.ToCharArray();
    char[] key = KeyWord.ToCharArray();

    for (int num = 0; num < data.Length; ++num)
    {
      if (data[num] == 0) // stop processing at the end of string
        break;

      long temp = data[num];
      temp -= (key[num % key.Length] + num);

      if (temp < 0)
        temp += 0xffff;

      data[num] = (char)temp;
    }

    return new string(data);

  }

  public static class NativeMethods
  {
    [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage")]
    public static extern int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam);

    // Plain layout suspension: SendMessage(WM_SETREDRAW) is Win32 only and throws on Mono.
    public static void SuspendDrawing(Control c)
    {
      c.SuspendLayout();
    }

    public static void ResumeDrawing(Control c)
    {
      c.ResumeLayout(true);
      c.Refresh();
    }
  }
}
