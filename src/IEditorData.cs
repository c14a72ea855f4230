using System;
using System.Collections.Generic;

/// <summary>
/// valvatecCryptography.CutStrBeforeKey splits the `;` rows of the tables.
/// </summary>
public static class valvatecCryptography
{
    /// <summary>
    /// Returns the text before the first key and removes it and the key from the line; without a key it returns the
    /// rest and empties the line.
    /// </summary>
    public static string CutStrBeforeKey(ref string line, string key)
    {
        int index = line.IndexOf(key, StringComparison.Ordinal);
        string result = index < 0 ? line : line.Substring(0, index);
        line = index < 0 ? string.Empty : line.Substring(index + key.Length);
        return result;
    }
}

/// <summary>
/// A table row the data editor reads and writes.
/// </summary>
public interface IEditorData
{
    IEditorData Clone();
    int DataEditorId();
    string DataEditorName();
    void SetData(IEditorData inOther);
    void ReadCsvLine(string inLine);
    string WriteCsvTitle();
    string WriteCsvLine();
    void ReadCsvLineLocalize(EditorLocalizeData inLocalizeDatas);
    void WriteCsvLineLocalize(ref Dictionary<string, baseLocalMessage> outLocalizeDatas);
}

/// <summary>
/// Wraps a list for JsonUtility, which takes no list at the top level.
/// </summary>
[Serializable]
public class ListData<T>
{
    public List<T> Datas;

    public ListData() { Datas = new List<T>(); }

    public ListData(List<T> inDatas) { Datas = inDatas; }
}
