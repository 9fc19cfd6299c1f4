// Stand-in for NGUI's Localization: reads the game's Resources/Localization (KEY,Text CSV).
using System.Collections.Generic;
using UnityEngine;

public static class Localization
{
    static Dictionary<string, string> table;

    public static string Get(string key)
    {
        if (table == null)
        {
            table = new Dictionary<string, string>();
            TextAsset asset = Resources.Load("Localization") as TextAsset;
            if (asset != null)
            {
                string[] lines = asset.text.Split('\n');
                for (int i = 1; i < lines.Length; i++)
                {
                    string line = lines[i].TrimEnd('\r');
                    int comma = line.IndexOf(',');
                    if (comma > 0)
                    {
                        // Everything after the first comma becomes the text, with no CSV quoting
                        // or language columns, unlike NGUI.
                        table[line.Substring(0, comma)] = line.Substring(comma + 1);
                    }
                }
            }
        }
        string value;
        return table.TryGetValue(key, out value) ? value : key;
    }
}
