// Replacement for NGUI 3's Localization, written from the game's callers and NGUI's documented
// behaviour: Get(key) answers the text in the current language from Resources/Localization.csv
// (header KEY,English,Chinese) beside the program. A missing key answers the key itself; a missing
// cell in another language falls back to English.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public static class Localization
{
    static string mLanguage = "English";
    static Dictionary<string, string[]> mDictionary;
    static string[] mLanguages;

    public static string language
    {
        get { return mLanguage; }
        set { mLanguage = value; }
    }

    public static string Get(string key)
    {
        Load();
        string[] row;
        if (key == null || !mDictionary.TryGetValue(key, out row)) return key;
        int column = Array.IndexOf(mLanguages, mLanguage);
        if (column > 0 && column < row.Length && !string.IsNullOrEmpty(row[column])) return row[column];
        int english = Array.IndexOf(mLanguages, "English");
        return english > 0 && english < row.Length ? row[english] : key;
    }

    static void Load()
    {
        if (mDictionary != null) return;
        mDictionary = new Dictionary<string, string[]>();
        mLanguages = new string[0];
        string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization.csv");
        if (!File.Exists(path)) return;
        List<string[]> rows = ReadCsv(File.ReadAllText(path));
        if (rows.Count == 0) return;
        mLanguages = rows[0];
        for (int i = 1; i < rows.Count; i++)
            if (rows[i].Length > 0 && rows[i][0] != "") mDictionary[rows[i][0]] = rows[i];
    }

    /// <summary>Rows of fields; a quoted field may hold commas, line breaks and "" for a quote.</summary>
    static List<string[]> ReadCsv(string text)
    {
        List<string[]> rows = new List<string[]>();
        List<string> fields = new List<string>();
        StringBuilder field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            if (quoted)
            {
                if (c != '"') field.Append(c);
                else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
                else quoted = false;
            }
            else if (c == '"') quoted = true;
            else if (c == ',') { fields.Add(field.ToString()); field.Clear(); }
            else if (c == '\n' || c == '\r')
            {
                if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                fields.Add(field.ToString()); field.Clear();
                rows.Add(fields.ToArray()); fields.Clear();
            }
            else field.Append(c);
        }
        if (field.Length > 0 || fields.Count > 0) { fields.Add(field.ToString()); rows.Add(fields.ToArray()); }
        return rows;
    }
}
