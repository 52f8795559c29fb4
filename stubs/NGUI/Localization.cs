// Stand-in for NGUI's Localization: Get(key) reads Resources/Localization.txt, a CSV table
// "KEY,English,Japanese,..." (double-quoted fields allowed, "\n" in a text is a line break), and answers
// the text in the current language, else the English one, else the key itself.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
    public static string language = "English";

    static string[] _languages;
    static Dictionary<string, List<string>> _texts;

    public static string Get(string key)
    {
        Load();
        List<string> row;
        if (key == null || _texts == null || !_texts.TryGetValue(key, out row)) return key;
        var text = Column(row, language);
        return string.IsNullOrEmpty(text) ? Column(row, "English") ?? key : text;
    }

    static string Column(List<string> row, string name)
    {
        int i = Array.IndexOf(_languages, name);
        return i > 0 && i < row.Count ? row[i] : null;
    }

    static void Load()
    {
        if (_texts != null) return;
        var asset = Resources.Load("Localization", typeof(TextAsset)) as TextAsset;
        if (asset == null) return;
        var rows = ParseCsv(asset.text);
        if (rows.Count == 0) return;
        _languages = rows[0].ToArray();
        _texts = new Dictionary<string, List<string>>();
        for (int i = 1; i < rows.Count; i++)
            if (rows[i][0] != "") _texts[rows[i][0]] = rows[i].ConvertAll(s => s.Replace("\\n", "\n"));
    }

    static List<List<string>> ParseCsv(string s)
    {
        var rows = new List<List<string>>();
        var row = new List<string>();
        var field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < s.Length; i++)
        {
            char c = s[i];
            if (quoted)
            {
                if (c != '"') field.Append(c);
                else if (i + 1 < s.Length && s[i + 1] == '"') { field.Append('"'); i++; }
                else quoted = false;
            }
            else if (c == '"') quoted = true;
            else if (c == ',') { row.Add(field.ToString()); field.Clear(); }
            else if (c == '\n') { row.Add(field.ToString()); field.Clear(); rows.Add(row); row = new List<string>(); }
            else if (c != '\r') field.Append(c);
        }
        if (field.Length > 0 || row.Count > 0) { row.Add(field.ToString()); rows.Add(row); }
        return rows;
    }
}
