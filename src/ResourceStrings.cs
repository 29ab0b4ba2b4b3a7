using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

// The string table: embedded ResourceStrings.txt, lines "id<TAB>text" with \n, \r, \t and \\ escapes.
internal static class ResourceStrings
{
    private static Dictionary<int, string> table;

    public static string LoadStringResource(int id)
    {
        if (table == null)
        {
            Dictionary<int, string> lines = new Dictionary<int, string>();
            using (StreamReader reader = new StreamReader(typeof(ResourceStrings).Assembly.GetManifestResourceStream("ResourceStrings.txt")))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0)
                        lines[int.Parse(line.Substring(0, tab))] = Regex.Replace(line.Substring(tab + 1), @"\\(.)", m => m.Groups[1].Value switch { "n" => "\n", "r" => "\r", "t" => "\t", var c => c });
                }
            }
            table = lines;
        }
        string text;
        return table.TryGetValue(id, out text) ? text : "";
    }
}
