using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Reads a tab-separated table Resources/Config/&lt;name&gt;.txt: one string[] per line, the
/// header row first.
/// </summary>
public static class ConfigReader
{
    public static string[][] Read(string name)
    {
        TextAsset ta = Resources.Load("Config/" + name, typeof(TextAsset)) as TextAsset;
        string[] lines = ta.text.Replace("\r", "").Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        string[][] rows = new string[lines.Length][];
        for (int i = 0; i < lines.Length; i++)
        {
            rows[i] = lines[i].Split('\t');
        }
        return rows;
    }

    // Enums by name or number, other fields by Convert.
    public static object Parse(Type t, string v)
    {
        if (t.IsEnum)
        {
            return Enum.Parse(t, v);
        }
        return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
    }
}
