using System;
using System.Collections.Generic;

/// <summary>
/// A localized text. Msg0 holds the first language, the one the game shows.
/// </summary>
[Serializable]
public class baseLocalMessage
{
    public string Msg0 = string.Empty;

    public string GetMessage() { return Msg0; }

    public string GetEditorMessage() { return Msg0; }

    /// <summary>
    /// Reads a table's {"Msg0":"..."} object.
    /// </summary>
    public void Init(JSONObject _json)
    {
        Msg0 = _json.GetStrValue("Msg0");
    }
}

/// <summary>
/// A table's localized texts by key, read from `Key;Text` rows. An unknown key gives an empty message.
/// </summary>
public class EditorLocalizeData
{
    public Dictionary<string, baseLocalMessage> Datas = new Dictionary<string, baseLocalMessage>();

    public EditorLocalizeData(string inCsv)
    {
        foreach (string row in inCsv.Split('\n'))
        {
            string line = row.TrimEnd('\r');
            if (line.Length == 0)
                continue;
            string key = valvatecCryptography.CutStrBeforeKey(ref line, ";");
            Datas[key] = new baseLocalMessage { Msg0 = line };
        }
    }

    public baseLocalMessage GetMessage(string inKey)
    {
        baseLocalMessage message;
        return Datas.TryGetValue(inKey, out message) ? message : new baseLocalMessage();
    }
}

/// <summary>
/// The game's texts by key (Resources/Tables/Localize). An unknown key gives an empty string.
/// </summary>
public class LocalizeManager
{
    public static readonly LocalizeManager Instance = new LocalizeManager();

    private readonly EditorLocalizeData Table = new EditorLocalizeData(ManagerData.GameData.ReadText("Tables/Localize"));

    public string GetMessage(string inKey)
    {
        return Table.GetMessage(inKey).GetMessage();
    }
}
