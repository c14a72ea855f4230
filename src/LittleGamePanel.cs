using System;
using System.Collections;
using DG.Tweening;
using UGui;
using UnityEngine;
using UnityEngine.UI;
using ZalviMex;

/// <summary>
/// A mini-game's grades.
/// </summary>
public enum eLittleGameResult
{
    Bad,
    Good,
    Great,
    Perfect,
}

/// <summary>
/// The hints a mini-game shows; each is the text "LittleGameHint_" + its name.
/// </summary>
public enum eLittleHintType
{
    None,
    FastClick,
    GoodClick,
    GreatClick,
    PerfectClick,
}

/// <summary>
/// The panel that owns a mini-game: it sets the game up, starts it after ReadyTime, shows its tap image, hint and
/// time bar, and when the game has ended and may return, closes and hands its grade and value to the caller.
/// </summary>
public class LittleGamePanel : BaseUiPanel
{
    public const string Name = "UGuiPrefabs/LittleGamePanel";

    public LittleGameBase Game;
    /// <summary>
    /// The tap image, one sprite a grade.
    /// </summary>
    public EnumIcon TapIcon;
    public Image TapGhostImage;
    public Text TextHint;
    public GameObject TimeBar;
    public Image ImageTime;
    public Button ButtonReturn;
    public float ReadyTime = 1f;
    public float FadeTime = 0.3f;

    public Tween GhostScaleTween { get; set; }
    public Tween GhostFadeTweenl { get; set; }

    private Tween TapScaleTween;
    private Tween TapFadeTween;
    private Tween TimeTween;
    private Action<eLittleGameResult, int> Callback;

    /// <summary>
    /// Plays the game for inTime seconds with its parameters; inCallback gets its grade and value.
    /// </summary>
    public void Play(float inTime, JSONObject inParam, Action<eLittleGameResult, int> inCallback)
    {
        Callback = inCallback;
        UIHelper.SetActive(ButtonReturn, false);
        Game.SetData(inTime, inParam, OnGameEnd);
        Game.GameInit(this);
        StartCoroutine(StartGame());
    }

    private IEnumerator StartGame()
    {
        yield return new WaitForSeconds(ReadyTime);
        Game.GameStart();
    }

    private void OnGameEnd()
    {
        UIHelper.SetActive(ButtonReturn, !Game.AutoReturn);
        StartCoroutine(WaitReturn());
    }

    private IEnumerator WaitReturn()
    {
        yield return new WaitUntil(() => Game.AutoReturn);
        Game.ClosePanel();
        ClosePanel(() => Callback(Game.GetResult(), Game.GetValue()));
    }

    /// <summary>
    /// The return button, for a game that holds its result.
    /// </summary>
    public void OnReturnClick()
    {
        UIHelper.SetActive(ButtonReturn, false);
        Game.DoManualReturn();
    }

    /// <summary>
    /// Pops the tap image in to inScale over inTime; without inPlay it just takes that scale.
    /// </summary>
    public void TapScalePlay(bool inPlay, Vector3 inScale, float inTime)
    {
        TapScaleTween.Kill();
        TapIcon.transform.localScale = inPlay ? Vector3.zero : inScale;
        if (inPlay)
            TapScaleTween = TapIcon.transform.DOScale(inScale, inTime);
    }

    /// <summary>
    /// Fades the tap image in, or out.
    /// </summary>
    public void TapFadePlay(bool inShow)
    {
        TapFadeTween.Kill();
        TapFadeTween = TapIcon.MyImage.DOFade(inShow ? 1f : 0f, FadeTime);
    }

    public void SetTapImage(eLittleGameResult inResult, bool inNativeSize)
    {
        UIHelper.SetEnum(TapIcon, (int)inResult, inNativeSize);
        TapGhostImage.sprite = TapIcon.MyImage.sprite;
    }

    /// <summary>
    /// Stops the tap image's pop and fade, leaving it shown.
    /// </summary>
    public void EndTap()
    {
        TapScaleTween.Kill();
        TapFadeTween.Kill();
        TapIcon.transform.localScale = Vector3.one;
        TapIcon.MyImage.color = Color.white;
    }

    public void ShowTimeBar(bool inShow, eLittleHintType inHint)
    {
        UIHelper.SetActive(TimeBar, inShow);
        SetGameHintMessage(inHint);
    }

    /// <summary>
    /// Empties the time bar over inTime seconds, then calls inTimeout.
    /// </summary>
    public void PlayTimeBar(float inTime, Action inTimeout)
    {
        ImageTime.fillAmount = 1f;
        TimeTween = DOTween.To(() => ImageTime.fillAmount, x => ImageTime.fillAmount = x, 0f, inTime).SetEase(Ease.Linear).OnComplete(() => inTimeout());
    }

    public void StopTimeBar()
    {
        TimeTween.Kill();
    }

    public void SetGameHintMessage(eLittleHintType inHint)
    {
        UIHelper.SetText(TextHint, inHint == eLittleHintType.None ? string.Empty : LocalizeManager.Instance.GetMessage("LittleGameHint_" + inHint));
    }
}
