using System;
using UGui;
using UnityEngine.UI;

/// <summary>
/// Plays a conversation line by line: a click on the talk shows the next line; after the last one the panel
/// closes and calls back.
/// </summary>
public class TalkPanel : BaseUiPanel
{
    public Text TextTalk;

    private baseConversation mData;
    private int mLine;
    private Action mOnFinished;

    public void Play(int inConversationID, Action inOnFinished)
    {
        mData = ManagerData.GameData.GetConversation(inConversationID);
        mOnFinished = inOnFinished;
        mLine = -1;
        OnTalkClicked();
    }

    public void OnTalkClicked()
    {
        if (++mLine < mData.Lines.Count)
            UIHelper.SetText(TextTalk, mData.Lines[mLine]);
        else
            ClosePanel(mOnFinished);
    }
}
