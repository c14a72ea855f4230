using UGui;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bar of the main story's chapter list: the chapter's title, name and picture; a click opens its stage map
/// while the chapter is open.
/// </summary>
public class GeneralChapterBar : MonoBehaviour
{
    public Text TextChapterTitle;
    public Text TextChapterName;
    public Image ImageChapter;
    public Button ButtonChapter;

    public baseEvent ChapterFirstStage { get; protected set; }

    public void RefreshChapterBar(baseEvent inEvent)
    {
        ChapterFirstStage = inEvent;
        UIHelper.SetText(TextChapterTitle, Util.EventHelper.GetChapterTitle(inEvent));
        UIHelper.SetText(TextChapterName, Util.EventHelper.GetChapterName(inEvent));
        ManagerBundle.GameBundle.GetSpriteAsync(inEvent.ChapterBackGround, E_BundleKind.Chapters, ImageChapter);
        UIHelper.SetInteractable(ButtonChapter, Util.EventHelper.IsChapterOpen(Util.EventHelper.GetChapterIndex(inEvent)));
    }

    public void OnButtonChapterClicked()
    {
        GetComponentInParent<MainBattlePage>().OnButtonMainBattleCharterUIClicked(this);
    }
}

/// <summary>
/// A bar of the activities' chapter list: the activity's battle and picture.
/// </summary>
public class GeneralActivityChapterBar : MonoBehaviour
{
    public Text TextName;
    public Image ImageChapter;

    public baseEvent ChapterEvent { get; protected set; }

    public void RefreshChapterBar(baseEvent inEvent)
    {
        ChapterEvent = inEvent;
        UIHelper.SetText(TextName, ManagerData.GameData.GetNewBattleData(inEvent.BattleID).Name);
        ManagerBundle.GameBundle.GetSpriteAsync(inEvent.ChapterBackGround, E_BundleKind.Chapters, ImageChapter);
    }
}
