/*
 * Fills a key-to-text dictionary from the texts table on first access to instance; Get then looks
 * keys up.
 */
using System.Collections.Generic;

/// <summary>
/// UI texts by key, from Config/texts.txt (key, text).
/// </summary>
public class TextResManager
{
    static TextResManager s;
    Dictionary<string, string> texts = new Dictionary<string, string>();

    public static TextResManager instance
    {
        get
        {
            if (s == null)
            {
                s = new TextResManager();
                string[][] rows = ConfigReader.Read("texts");
                for (int i = 1; i < rows.Length; i++)
                {
                    // The header row is skipped, and a repeated key keeps its last text.
                    s.texts[rows[i][0]] = rows[i][1];
                }
            }
            return s;
        }
    }

    public string Get(string key)
    {
        // An unknown key throws KeyNotFoundException.
        return texts[key];
    }
}
