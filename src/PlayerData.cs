/*
 * Keeps every value as text in one static dictionary, with typed getters and setters on top; only
 * CheckSave writes to disk, so changes stay in memory until it runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The player's saved values by key. Load(name) reads the file "PlayerData_<name>.dat" under
/// Application.persistentDataPath (through TextReadAndWrite, so encoded); Set* change the values in
/// memory and CheckSave writes the whole file again when anything changed since the last save.
/// In the file each value is one line "key TAB value", with backslash, tab and line breaks escaped.
/// </summary>
public static class PlayerData
{
    private static Dictionary<string, string> sValues = new Dictionary<string, string>();
    private static string sFileName;
    private static bool sDirty;

    public static void Load(string name)
    {
        // Flushes the current file's unsaved changes before the name and values are replaced,
        // which would otherwise drop them.
        CheckSave();
        sFileName = "PlayerData_" + name + ".dat";
        // Reset before reading, so a missing or unreadable file gives an empty store instead of
        // the previous player's values.
        sValues = new Dictionary<string, string>();
        sDirty = false;
        byte[] bytes = null;
        try
        {
            bytes = TextReadAndWrite.LoadFromPersistenPath(sFileName);
        }
        catch (Exception e)
        {
            // A failed read counts as an empty file; the next save after a change overwrites it.
            Debugger.LogError("player data unreadable, starting empty : " + e.Message);
        }
        if (bytes == null || bytes.Length == 0)
        {
            return;
        }
        string text = TextReadAndWrite.ConvertBytesToString(bytes);
        // Escape turns line breaks into backslash sequences, so each '\n' ends one entry; the
        // empty piece after the final newline has no tab and is skipped.
        foreach (string line in text.Split('\n'))
        {
            int tab = line.IndexOf('\t');
            if (tab < 0)
            {
                continue;
            }
            // The first tab splits key from value, since escaped text holds no raw tab; a repeated
            // key keeps its last value.
            sValues[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
        }
    }

    /// <summary>
    /// Writes the values when they changed since the last save; nothing before Load.
    /// </summary>
    public static void CheckSave()
    {
        // sFileName stays null until the first Load.
        if (!sDirty || sFileName == null)
        {
            return;
        }
        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<string, string> kvp in sValues)
        {
            sb.Append(Escape(kvp.Key)).Append('\t').Append(Escape(kvp.Value)).Append('\n');
        }
        Directory.CreateDirectory(Application.persistentDataPath);
        TextReadAndWrite.WriteToPersistentPath(sFileName, Encoding.UTF8.GetBytes(sb.ToString()));
        // Cleared only after the write, so a throwing write leaves the data dirty for the next
        // call.
        sDirty = false;
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
        string str;
        int val;
        // A missing key and unparsable text both give defaultValue, e.g. "abc" returns
        // defaultValue.
        return TryGet(key, out str) && int.TryParse(str, out val) ? val : defaultValue;
    }

    public static void SetInt(string key, int value)
    {
        Set(key, value.ToString());
    }

    public static uint GetUint(string key, uint defaultValue = 0)
    {
        string str;
        uint val;
        return TryGet(key, out str) && uint.TryParse(str, out val) ? val : defaultValue;
    }

    public static void SetUint(string key, uint value)
    {
        Set(key, value.ToString());
    }

    public static bool GetBool(string key, bool defaultValue = false)
    {
        string str;
        if (!TryGet(key, out str))
        {
            return defaultValue;
        }
        // Only "1" and "0" are read as bools; any other text gives defaultValue.
        return str == "1" ? true : str == "0" ? false : defaultValue;
    }

    public static void SetBool(string key, bool value)
    {
        Set(key, value ? "1" : "0");
    }

    public static string GetString(string key, string defaultValue = "")
    {
        string str;
        return TryGet(key, out str) ? str : defaultValue;
    }

    public static void SetString(string key, string value)
    {
        Set(key, value ?? string.Empty);
    }

    private static bool TryGet(string key, out string value)
    {
        return sValues.TryGetValue(key, out value);
    }

    private static void Set(string key, string value)
    {
        string old;
        // Setting an unchanged value leaves sDirty alone, so CheckSave has nothing to write.
        if (sValues.TryGetValue(key, out old) && old == value)
        {
            return;
        }
        sValues[key] = value;
        sDirty = true;
    }

    private static string Escape(string s)
    {
        // Backslashes are doubled first, or the backslashes added for tab and line breaks would be
        // doubled too; "a<TAB>b" becomes "a\tb".
        return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
    }

    private static string Unescape(string s)
    {
        if (s.IndexOf('\\') < 0)
        {
            return s;
        }
        StringBuilder sb = new StringBuilder(s.Length);
        for (int i = 0; i < s.Length; i++)
        {
            char c = s[i];
            if (c == '\\' && i + 1 < s.Length)
            {
                char n = s[++i];
                // An unknown escape keeps its character ("\x" gives "x", "\\" gives "\"); a lone
                // trailing backslash fails the bounds check and is kept.
                sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
            }
            else
            {
                sb.Append(c);
            }
        }
        return sb.ToString();
    }
}
