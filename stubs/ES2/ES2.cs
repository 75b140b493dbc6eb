// Replacement for Easy Save 2 (ES2) (small working version: one key=value text file).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Keeps values by key in one file, save.txt in Application.persistentDataPath, read and written
/// on each call, so what one run saves the next one loads.
/// </summary>
public static class ES2
{
    static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "save.txt"); }
    }

    static Dictionary<string, string> Read()
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        if (File.Exists(FilePath))
        {
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int split = line.IndexOf('=');
                if (split > 0)
                    values[line.Substring(0, split)] = line.Substring(split + 1);
            }
        }
        return values;
    }

    public static void Save<T>(T value, string key)
    {
        Dictionary<string, string> values = Read();
        values[key] = System.Convert.ToString(value, CultureInfo.InvariantCulture);
        List<string> lines = new List<string>();
        foreach (KeyValuePair<string, string> pair in values)
            lines.Add(pair.Key + "=" + pair.Value);
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllLines(FilePath, lines);
    }

    /// <summary>
    /// The value saved under key; throws when there is none.
    /// </summary>
    public static T Load<T>(string key)
    {
        string text;
        if (!Read().TryGetValue(key, out text))
            throw new System.Exception("ES2: no data saved with the key \"" + key + "\" in " + FilePath);
        return (T)System.Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
    }

    public static bool Exists(string key)
    {
        return Read().ContainsKey(key);
    }
}
