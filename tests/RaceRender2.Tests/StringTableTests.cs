using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class StringTableTests
{
    private static string S(int id) => ResourceStrings.LoadStringResource(id);

    [Fact]
    public void EveryUsedIdHasALine()
    {
        HashSet<int> table = new HashSet<int>();
        using (StreamReader reader = new StreamReader(typeof(ResourceStrings).Assembly.GetManifestResourceStream("ResourceStrings.txt")))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
                table.Add(int.Parse(line.Substring(0, line.IndexOf('\t'))));
        }
        List<int> used = Directory.GetFiles(Path.Combine(Ui.Repo, "src"), "*.cs")
            .SelectMany(f => Regex.Matches(File.ReadAllText(f), @"LoadStringResource\(\s*(\d+)\s*\)").Cast<Match>())
            .Select(m => int.Parse(m.Groups[1].Value)).Distinct().ToList();
        Assert.NotEmpty(used);
        Assert.Empty(used.Except(table));
    }

    [Fact]
    public void LogicStringsHaveTheFormTheirCallersNeed()
    {
        string options = File.ReadAllText(Path.Combine(Path.Combine(Ui.Repo, "src"), "CaptureSettingsForm.cs"));
        foreach (int id in new[] { 1183593844, 1183593601, 1183593624, 1183593643, 1183593658, 1183593685, 1183593724, 1183593502 })
            Assert.Contains("WriteRegistryInt(\"" + S(id) + "\"", options);

        foreach (int id in new[] { 1183594284, 1183594359, 1183635469, 1183590808, 1183592170 })
            Assert.Matches(@"^[^()|]+ \((\*\.[\w*]+)\)\|\1(\|[^()|]+ \((\*\.[\w*]+)\)\|\3)*$", S(id));

        foreach (int id in new[] { 1183594137, 1183635518, 1183627607, 1183591953 })
            Assert.Matches(@"^\.[a-z0-9]+$", S(id));
        Assert.Equal(S(1183594137).ToUpper(), S(1183590901));
        Assert.Equal(S(1183635518).ToUpper(), S(1183590904));

        foreach (int id in new[] { 1183619837, 1183583821, 1183595038 })
            Assert.Equal("Microsoft Sans Serif", S(id));

        Assert.Equal(TimeSpan.Zero, TimeSpan.Parse(S(1183618051), CultureInfo.InvariantCulture));
    }
}
