using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Base of the XxxManager tables: S reads Config/xxx.txt (from the manager's name) on first use;
/// each row fills the model's public fields named by the header; dic is keyed by the first column.
/// </summary>
public class ConfigTable<M, T> where M : ConfigTable<M, T>, new() where T : new()
{
    private static M _s = null;
    public Dictionary<int, T> dic = new Dictionary<int, T>();

    public static M S
    {
        get
        {
            if (_s == null)
            {
                M m = new M();
                string[][] rows = ConfigReader.Read(typeof(M).Name.Replace("Manager", "").ToLower());
                string[] head = rows[0];
                for (int r = 1; r < rows.Length; r++)
                {
                    T row = new T();
                    for (int c = 0; c < head.Length && c < rows[r].Length; c++)
                    {
                        FieldInfo f = typeof(T).GetField(head[c]);
                        if (f != null)
                        {
                            f.SetValue(row, ConfigReader.Parse(f.FieldType, rows[r][c]));
                        }
                    }
                    m.dic.Add(int.Parse(rows[r][0]), row);
                }
                _s = m;
            }
            return _s;
        }
    }
}
