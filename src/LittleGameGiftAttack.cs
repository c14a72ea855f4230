/*
 * Runs a timed tap minigame in which each press of ButtonTap hits the Gift, and the hit count is
 * graded against the Gift.Params thresholds. The expected order is SetData from the base, which
 * passes CharacterId through SetParam, then GameInit to reset state and load the character, then
 * GameStart to enable tapping and start the timer. The round ends when the hit count reaches the
 * last threshold or when the timer calls OnTimeOut. GameEnd then grades the count, plays the Win
 * or Weak animation, and after one second hands off to the base end callback.
 */
using System.Collections;
using DG.Tweening;
using DG.Tweening.Core;
using Obrivel;
using ZalviMex;
using Spine.Unity;
using UGui;
using UnityEngine;
using UnityEngine.UI;

public class LittleGameGiftAttack : LittleGameBase
{
    public const string PetModuleData = "11001 SData";
    public const string PetModuleName = "11001";

    public Button ButtonTap;
    public GameObject DestroyVfx;
    public GameObject HitVfx;
    public Vector2 VfxRandomOffset;
    public GameObject Audio;

    public int ClickCount => Gift.HitCount;
    public int CharacterId { get; protected set; }
    public int LotteryId { get; protected set; }
    public bool IsGameEnd { get; protected set; }
    public bool IsRewardFinshed { get; protected set; }
    public bool IsCompletelyDestroyed { get; protected set; }

    /// <summary>
    /// Hit count at which the gift counts as destroyed, read from the last entry of Gift.Params.
    /// This assumes Params is non-empty and sorted with the largest threshold last, which
    /// ProcessResult also relies on.
    /// </summary>
    public int DestroyCount => Gift.Params[Gift.Params.Count - 1].HitCount;

    public GiftAttack Gift;
    public SourceLoader CharacterLoader;
    public MeshRenderer CharacterRenderer;
    public SkeletonAnimation CharacterSkeletion;
    public GameObject CharacterRoot;

    protected override void SetParam(JSONObject inParam)
    {
        base.SetParam(inParam);
        CharacterId = inParam.GetIntValue("CharacterId");
    }

    public void LoadCharacter(Canvas inPanelCanvas, int inCharacterId)
    {
        var characterData = ManagerData.GameData.GetCharacter(inCharacterId);

        //LoadCharacter
        CharacterLoader.SetLoader(SourceLoader.E_SourceType.SpineData, characterData.BattleMold.sData, characterData.BattleMold.sName);

        //Player face to right or left
        var eulerAngles = CharacterLoader.transform.localEulerAngles;
        // A battle mold whose data name contains "(R)" keeps yaw 0. Any other mold is turned 180
        // degrees to face the other way.
        eulerAngles.y = characterData.BattleMold.sData.Contains("(R)") ? 0 : 180;
        CharacterLoader.transform.localEulerAngles = eulerAngles;

        //scale must be positive
        var scale = CharacterLoader.transform.localScale;
        // Facing is set only by the yaw above. A negative x scale would mirror the character again
        // and undo that turn.
        scale.x = Mathf.Abs(scale.x);
        CharacterLoader.transform.localScale = scale;
        CharacterRenderer.sortingLayerID = inPanelCanvas.sortingLayerID;
        // One above the panel canvas, so the character draws over the panel's UI.
        CharacterRenderer.sortingOrder = inPanelCanvas.sortingOrder + 1;

        CharacterSkeletion.PlayAnim(E_Anim.Idle.ToString(), 1f, true);
    }

    public override void GameInit(LittleGamePanel inPanel)
    {
        base.GameInit(inPanel);

        IsGameEnd = false;
        IsCompletelyDestroyed = false;
        Gift.Reset();

        LoadCharacter(inPanel.PanelCanvas, CharacterId);

        LotteryId = 0;
        IsRewardFinshed = false;
        // Tapping stays off until GameStart, so presses during the intro are not counted.
        ButtonTap.SetInteractable(false);
        RootPanel.TapScalePlay(true, Vector3.one, 1f);
        RootPanel.TapFadePlay(true);
        RootPanel.SetTapImage(eLittleGameResult.Good, true);
        RootPanel.ShowTimeBar(true, eLittleHintType.FastClick);
        Singleton<AudioSingleton>.Instance.PlayPool(Audio, 0f);
    }

    public override int GetValue()
    {
        return LotteryId;
    }

    public override void GameStart()
    {
        ButtonTap.SetInteractable(true);
        RootPanel.TapScalePlay(true, Vector3.one, 1f);
        RootPanel.TapFadePlay(true);
        RootPanel.PlayTimeBar(Duration, OnTimeOut);
    }

    /// <summary>
    /// The panel returns on its own only after DoManualReturn has set IsRewardFinshed.
    /// </summary>
    public override bool AutoReturn => IsRewardFinshed;

    public override void DoManualReturn()
    {
        IsRewardFinshed = true;
        FadeScore();
    }

    protected void OnTimeOut()
    {
        // The timer can still fire after a destroy has already ended the round. This guard stops
        // GameEnd from running a second time.
        if (IsGameEnd)
        {
            return;
        }
        GameEnd();
    }

    protected override void GameEnd()
    {
        IsGameEnd = true;
        ButtonTap.SetInteractable(false);
        // ProcessResult must run before the panel calls below, because SetTapImage reads the
        // MyResult it sets.
        ProcessResult();
        if (RootPanel != null)
        {
            RootPanel.StopTimeBar();
            RootPanel.ShowTimeBar(false, eLittleHintType.None);
            RootPanel.EndTap();
            RootPanel.SetTapImage(MyResult, false);
            ShowScore();
        }

        string anim = MyResult == eLittleGameResult.Perfect ? E_Anim.Win.ToString() : E_Anim.Weak.ToString();
        CharacterSkeletion.PlayAnim(anim, 1f, true);
        // The base GameEnd, which fires the end callback, waits one second so the result image and
        // animation can play first.
        StartCoroutine(DelayGameEnd(1));
    }

    private IEnumerator DelayGameEnd(float inSec)
    {
        yield return new WaitForSeconds(inSec);
        base.GameEnd();
    }

    protected void ShowScore()
    {
        // Earlier ghost tweens are forced to their end so they cannot keep changing the image
        // while the new scale tween runs.
        if (RootPanel.GhostScaleTween != null)
        {
            RootPanel.GhostScaleTween.Complete();
        }
        if (RootPanel.GhostFadeTweenl != null)
        {
            RootPanel.GhostFadeTweenl.Complete();
        }

        RootPanel.TapGhostImage.color = Color.white;
        RootPanel.TapGhostImage.rectTransform.localScale = Vector3.one;
        RootPanel.GhostScaleTween =
            RootPanel.TapGhostImage.rectTransform.DOScale(3, 1f).SetEase(Ease.Linear);
    }

    protected void FadeScore()
    {
        RootPanel.GhostFadeTweenl =
            RootPanel.TapGhostImage.DOFade(0, 1).SetEase(Ease.InOutSine);
    }

    public override void ClosePanel()
    {
    }

    /// <summary>
    /// Picks the first Params entry whose HitCount is at least the hit count and uses its index as
    /// LotteryId. With thresholds 10, 20, 30 and 15 hits, index 0 is skipped and index 1 matches,
    /// so LotteryId is 1. With 30 hits the match is index 2. A count above every threshold falls
    /// through to Perfect with LotteryId 5.
    /// </summary>
    private void ProcessResult()
    {
        var count = ClickCount;
        for (int i = 0; i < Gift.Params.Count; i++)
        {
            var param = Gift.Params[i];
            if (count > param.HitCount)
            {
                continue;
            }
            MyResult = param.Result;
            LotteryId = i;
            return;
        }
        MyResult = eLittleGameResult.Perfect;
        LotteryId = 5;
    }

    public void OnButtonTapClicked()
    {
        Gift.OnHit();
        RefreshText();

        // IsCompletelyDestroyed makes the destroy branch run only once, even if the handler fires
        // again before the button is disabled.
        if (!IsCompletelyDestroyed && ClickCount >= DestroyCount)
        {
            IsCompletelyDestroyed = true;
            PlayVfx(DestroyVfx, Gift.transform, Vector3.zero, 3);
            GameEnd();
        }
        else
        {
            CharacterSkeletion.PlayAnim(E_Anim.Atk.ToString(), 3f, false);
            // Scatters each hit effect within plus or minus VfxRandomOffset on x and y.
            var pos = new Vector3(Random.Range(-VfxRandomOffset.x, VfxRandomOffset.x), Random.Range(-VfxRandomOffset.y, VfxRandomOffset.y), 0);
            PlayVfx(HitVfx, Gift.transform, pos, 3);
        }
    }

    /// <summary>
    /// Uses the same first-matching-threshold search as ProcessResult to update the tap image and
    /// hint. A Bad entry, or a count past every threshold, leaves them unchanged.
    /// </summary>
    public void RefreshText()
    {
        var count = ClickCount;
        foreach (var param in Gift.Params)
        {
            if (count > param.HitCount)
            {
                continue;
            }
            switch (param.Result)
            {
                case eLittleGameResult.Good:
                    RootPanel.SetTapImage(eLittleGameResult.Good, false);
                    RootPanel.SetGameHintMessage(eLittleHintType.GoodClick);
                    break;
                case eLittleGameResult.Great:
                    RootPanel.SetTapImage(eLittleGameResult.Great, false);
                    RootPanel.SetGameHintMessage(eLittleHintType.GreatClick);
                    break;
                case eLittleGameResult.Perfect:
                    RootPanel.SetTapImage(eLittleGameResult.Perfect, false);
                    RootPanel.SetGameHintMessage(eLittleHintType.PerfectClick);
                    break;
            }
            break;
        }
    }

    /// <summary>
    /// Spawns inPrefab through the effect pool, sorts its renderers inSortOrderOffset above the
    /// canvas order, and parents it under inParent. Returns null when there is no prefab or the
    /// pool gives nothing back.
    /// </summary>
    public GameObject PlayVfx(GameObject inPrefab, Transform inParent, Vector3 inPos, int inSortOrderOffset)
    {
        if (inPrefab == null)
        {
            return null;
        }

        var particle = Singleton<VisualEffectSingleton>.Instance.Play(inPrefab, inPos, Vector3.zero, true, 0);
        if (particle == null)
        {
            return null;
        }

        // Without a panel, the shared canvas and its last sort order are used instead.
        var canvas = RootPanel == null ? CanvasControl.Instance.Canvas : RootPanel.PanelCanvas;
        var sortOrder = RootPanel == null ? CanvasControl.Instance.LastSortOrder : RootPanel.PanelCanvas.sortingOrder;
        CanvasControl.ParticleRendererResort(particle, gameObject.layer, canvas.sortingLayerName, sortOrder + inSortOrderOffset);
        particle.transform.SetParent(inParent, false);

        return particle;
    }
}
