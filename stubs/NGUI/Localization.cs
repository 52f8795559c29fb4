// Stand-in for NGUI's Localization: Get(key) reads Resources/Localization.txt, a CSV table
// "KEY,English,Japanese,..." (a field may be double-quoted, as ","), and answers the text in the current
// language, else the English one, else the key itself.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
    public static string language = "English";

    static List<string> _languages;
    static Dictionary<string, List<string>> _texts;

    public static string Get(string key)
    {
        Load();
        List<string> row;
        if (key == null || !_texts.TryGetValue(key, out row)) return key;
        var text = Column(row, language);
        return string.IsNullOrEmpty(text) ? Column(row, "English") : text;
    }

    static string Column(List<string> row, string name)
    {
        int i = _languages.IndexOf(name);
        return i > 0 ? row[i] : null;
    }

    static void Load()
    {
        if (_texts != null) return;
        var rows = ParseCsv(((TextAsset)Resources.Load("Localization", typeof(TextAsset))).text);
        _languages = rows[0];
        _texts = new Dictionary<string, List<string>>();
        for (int i = 1; i < rows.Count; i++) _texts[rows[i][0]] = rows[i];
    }

    static List<List<string>> ParseCsv(string s)
    {
        var rows = new List<List<string>>();
        var row = new List<string>();
        var field = new StringBuilder();
        bool quoted = false;
        foreach (var c in s)
        {
            if (c == '"') quoted = !quoted;
            else if (quoted) field.Append(c);
            else if (c == ',') { row.Add(field.ToString()); field.Clear(); }
            else if (c == '\n') { row.Add(field.ToString()); field.Clear(); rows.Add(row); row = new List<string>(); }
            else field.Append(c);
        }
        return rows;
    }
}
