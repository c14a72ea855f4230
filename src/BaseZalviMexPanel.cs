using System.Collections.Generic;
using UGui;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A panel on a board with page buttons (tabs) and a close button. A page button selects its page: the tabs are
/// toggled and OnPageShow shows the page. The close button and the back key close through OnPanelClose.
/// </summary>
public class BaseZalviMexPanel : BaseUiPanel
{
    public ZalviMexBoardUi MainBoardUi;

    public void SetDefaultPage(int inPageIndex)
    {
        for (int i = 0; i < MainBoardUi.PageButtons.Count; i++)
            MainBoardUi.PageButtons[i].Toggle(i == inPageIndex);
        OnPageShow(inPageIndex);
    }

    protected virtual void OnPageShow(int inPageIndex) { }

    protected virtual void OnPanelClose()
    {
        ClosePanel();
    }

    public override void OnBackButtonClicked()
    {
        OnPanelClose();
    }

    public void OnPageButtonClicked(int inPageIndex)
    {
        UIAudioHelper.Play(eAudioType.Select);
        SetDefaultPage(inPageIndex);
    }

    public void OnBoardCloseButtonClicked()
    {
        UIAudioHelper.Play(eAudioType.Cancel);
        OnPanelClose();
    }
}

/// <summary>
/// The board of a BaseZalviMexPanel: its page buttons, in page order.
/// </summary>
public class ZalviMexBoardUi : MonoBehaviour
{
    public List<ZalviMexPageButton> PageButtons = new List<ZalviMexPageButton>();
}

/// <summary>
/// A page button: its selected mark and its hint mark (something new on the page).
/// </summary>
public class ZalviMexPageButton : MonoBehaviour
{
    public Button ButtonPage;
    public GameObject ImageSelect;
    public GameObject ImageHint;

    public void Toggle(bool inOn)
    {
        UIHelper.SetActive(ImageSelect, inOn);
    }

    public void SetPageButtonHintActive(bool inActive)
    {
        UIHelper.SetActive(ImageHint, inActive);
    }

    /// <summary>
    /// ButtonPage's click: the panel shows this button's page.
    /// </summary>
    public void OnButtonPageClicked()
    {
        BaseZalviMexPanel panel = GetComponentInParent<BaseZalviMexPanel>();
        panel.OnPageButtonClicked(panel.MainBoardUi.PageButtons.IndexOf(this));
    }
}
