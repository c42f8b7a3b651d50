/*
 * Turns CSV text into rows of strings. ToList splits on newline and parses each line with a regex,
 * and ToDictionary keys each row by its first field converted to int.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class CsvReader
{
    public static Dictionary<int, List<string>> ToDictionary(string csvContent)
    {
        List<List<string>> lines = ToList(csvContent);
        Dictionary<int, List<string>> Itemset = new Dictionary<int, List<string>>();
        foreach (List<string> line in lines) {
            // An empty line, such as the one after a final newline, holds no row.
            if (line.Count == 0) {
                continue;
            }
            // Convert.ToInt32 throws on a non-numeric first field, and Add throws on a repeated
            // key.
            Itemset.Add(Convert.ToInt32(line[0]), line);
        }
        return Itemset;
    }

    public static List<List<string>> ToList(string csvContent)
    {
        string[] lines = csvContent.Split('\n');

        List<List<string>> Itemset = new List<List<string>>();
        foreach (string line in lines) {
            List<string> itemset = SplitLine(line);
            Itemset.Add(itemset);
        }

        return Itemset;
    }

    // SplitLine for "New\nLine"
    private static List<string> SplitLine(string line)
    {
        // regex 由外而內的匹配
        string regex = @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)";
        List<string> values = new List<string>();
        // Example: 1,"x,y",z gives 1, x,y and z; a leading comma yields an empty first field; an
        // empty line yields no fields.
        foreach (Match x in Regex.Matches(line, regex, RegexOptions.ExplicitCapture)) {
            values.Add(x.Groups[1].Value.Replace("\\n", "\n"));
        }

        return values;
    }
}
