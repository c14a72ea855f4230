using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game's start: it loads the tables and logs in to fill the save, and holds the settings. GameMain is null
/// until it is made.
/// </summary>
public class ManagerMain : MonoBehaviour
{
    public static ManagerMain GameMain;

    // Server settings
    public int ServerIndex = (int)E_ServerIdx.Local;
    public string SocketServerIP = "http://127.0.0.1:3000";

    public string PlayerID { get; private set; }
    public string GetSocketServerIP => SocketServerIP;
    public DateTime ServerTime => DateTime.UtcNow + ServerTimeOffset;

    private TimeSpan ServerTimeOffset;

    /// <summary>
    /// Makes the game object that holds GameMain; Awake starts it.
    /// </summary>
    public static ManagerMain Begin()
    {
        return new GameObject("ManagerMain").AddComponent<ManagerMain>();
    }

    void Awake()
    {
        GameMain = this;
        DontDestroyOnLoad(gameObject);
        ManagerData.GameData.Load();
        Login();
    }

    /// <summary>
    /// Logs in with the saved account and fills the save from the answer.
    /// </summary>
    public void Login()
    {
        JSONObject json = new JSONObject();
        json.AddField("acc", PlayerPrefs.GetString("accountName", string.Empty));
        ManagerConnect.Login.DoLogin(json, _value =>
        {
            PlayerID = _value["player_id"].str;
            ServerTimeOffset = DateTimeOffset.FromUnixTimeSeconds(_value["server_time"].LongNum).UtcDateTime - DateTime.UtcNow;
            ManagerSave.GameSave.SetLoginData(_value);
        });
    }

    /// <summary>
    /// Loads the scene; GameMain stays, as it is kept through scene loads.
    /// </summary>
    public void ChangeScene(E_Scene inScene, string inParam)
    {
        SceneManager.LoadScene(inScene.ToString());
    }

    /// <summary>
    /// Loads an event's scene (a battle's or a mission's map) by its scenery id.
    /// </summary>
    public void ChangeEventScene(string inSceneryID)
    {
        SceneManager.LoadScene(inSceneryID);
    }
}
