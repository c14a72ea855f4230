using UGui;
using UnityEngine;

/// <summary>
/// The battle menu: the main story's pages (chapter list and a chapter's stage map), with Andy standing on the
/// focused stage.
/// </summary>
public class BattleMenuPanel : BaseUiPanel
{
    public const string Name = "UGuiPrefabs/BattleMenuPanel";

    public MainBattlePage MainBattlePage;
    public MeshRenderer AndyRenderer;

    /// <summary>
    /// Set once a stage's battle has been started from the menu.
    /// </summary>
    public bool IsExecEvent;

    /// <summary>
    /// Back to the chapter list, refreshed.
    /// </summary>
    public void Refresh()
    {
        MainBattlePage.ResetMainBattleUI();
        MainBattlePage.Refresh();
    }

    public void OnClosePanel()
    {
        UIAudioHelper.Play(eAudioType.Cancel);
        ClosePanel();
    }
}
