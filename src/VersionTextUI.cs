/*
 * On start, writes a one-line version label into a Text component, taking it from the same object
 * when none is assigned.
 */
using Assets.Scripts.VersionEditor;
using System;
using UnityEngine;
using UnityEngine.UI;

public class VersionTextUI : MonoBehaviour
{
    public Text TextUI;
    void Start()
    {
        if(TextUI == null)
        {
            TextUI = GetComponent<Text>();
        }
        // Without a game main object the server part is empty, so two spaces separate the version
        // and the platform.
        string versionText = string.Format("{0} {1} {2} {3}", "Version", VersionInformation.ToString(), ManagerMain.GameMain != null ? ((E_ServerIdx)ManagerMain.GameMain.ServerIndex).ToString() : string.Empty, Application.platform.ToString());       
        if (TextUI != null)
        {
            TextUI.text = versionText;
        }
    }
}
