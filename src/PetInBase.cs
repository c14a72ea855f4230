/*
 * Drives one pet placed in a room. Inital stores its unitCharacter and uses FriendFlag to choose
 * which overhead item is shown: the mood icon, the friend name or the visit-reward image. Each
 * Update sizes the click button to the pet's mesh bounds, and once those bounds have height it
 * lifts the overhead UI above the pet. Clicks go either to a friend-reward server request or to
 * PetInteractivePanel. Play runs a timed animation and then falls back to Idle. The sibling
 * components are fetched lazily and cached on first access.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ManagerSound;
using ObrivelExtensions;
using SimpleJSON;
using UGui;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 房內寵物基底
/// </summary>
public class PetInBase : MonoBehaviour
{
    /// <summary>
    /// 是否已初始化
    /// </summary>
    private bool _initialized;

    /// <summary>
    /// NotFriend marks the player's own pet. Reward marks a friend's pet whose visit gift can still
    /// be claimed. NoReward marks a friend's pet whose gift is gone, so OnClicked ignores it.
    /// </summary>
    public enum FriendFlag
    {
        NotFriend = 0,
        Reward = 1,
        NoReward = 2
    }

    public unitCharacter Character { get; protected set; }

    public EnumIcon MoodIcon;

    public Canvas MoodCanvas;

    private bool _firstUpdate;

    /// <summary>
    /// 好友名稱文字
    /// </summary>
    public Text FriendNameText;

    /// <summary>
    /// 好友名稱文字 Canvas
    /// </summary>
    public Canvas FriendNameCanvas;

    /// <summary>
    /// 好友飽贈道具
    /// </summary>
    public FriendFlag IsFriend;

    /// <summary>
    /// 訪問獎勵貼圖
    /// </summary>
    public Image VisitReward;

    public Button ButtonPet;

    private RectTransform _buttonRectTrans;

    private PetWanderScript _wander;
    private SourceLoader _source;
    private SkeletonAnimation _animation;
    private MeshRenderer _meshRenderer;

    /// <summary>
    /// Only the first call moves the pet to inPos; later calls keep its position but replace the
    /// character, flags and icons. Setting _firstUpdate makes Update place the overhead UI again.
    /// Example: Reward shows the name and reward image and hides the mood icon, while NotFriend
    /// shows only the mood icon.
    /// </summary>
    public void Inital(Vector3 inPos, unitCharacter inCharacater, string friendname = "", FriendFlag isfriend = FriendFlag.NotFriend)
    {
        if (!_initialized)
        {
            //init 
            transform.localPosition = inPos;
        }

        Character = inCharacater;
        _initialized = true;
        _firstUpdate = true;

        UIHelper.SetEnum(MoodIcon, (int)inCharacater.Mood);
        
        UIHelper.SetText(FriendNameText, friendname);
        IsFriend = isfriend;

        UIHelper.SetActive(FriendNameText, isfriend != FriendFlag.NotFriend);
        UIHelper.SetActive(MoodIcon, isfriend == FriendFlag.NotFriend);
        UIHelper.SetActive(VisitReward, isfriend == FriendFlag.Reward);
    }

    /// <summary>
    /// Re-reads Mood from the stored character, and does nothing until Inital has supplied one.
    /// </summary>
    public void RefreshMood()
    {
        if (Character == null)
            return;

        UIHelper.SetEnum(MoodIcon, (int)Character.Mood);
    }

    /// <summary>
    /// Copies the mesh's layer and sorting layer onto both overhead canvases, one sorting order
    /// above the mesh so the name and mood icon draw over the pet. Each canvas is skipped on its
    /// own when it is missing.
    /// </summary>
    public void Resort()
    {
        if (FriendNameCanvas != null && MeshRenderer != null)
        {
            FriendNameCanvas.gameObject.layer = MeshRenderer.gameObject.layer;
            FriendNameCanvas.sortingLayerID = MeshRenderer.sortingLayerID;
            FriendNameCanvas.sortingOrder = MeshRenderer.sortingOrder + 1;
        }

        if (MoodCanvas == null || MeshRenderer == null)
            return;

        MoodCanvas.gameObject.layer = MeshRenderer.gameObject.layer;
        MoodCanvas.sortingLayerID = MeshRenderer.sortingLayerID;
        MoodCanvas.sortingOrder = MeshRenderer.sortingOrder + 1;
    }

    /// <summary>
    /// Cached on first read. ButtonPet must be assigned before the first Update, because
    /// ConvertUiPosition reads this every frame.
    /// </summary>
    public RectTransform ButtonRectTrans
    {
        get { return _buttonRectTrans ?? (_buttonRectTrans = ButtonPet.GetComponent<RectTransform>()); }
    }

    public PetWanderScript Wander
    {
        get { return _wander ?? (_wander = GetComponent<PetWanderScript>()); }
    }

    public SourceLoader Source
    {
        get { return _source ?? (_source = GetComponent<SourceLoader>()); }
    }

    public SkeletonAnimation Animation
    {
        get { return _animation ?? (_animation = GetComponent<SkeletonAnimation>()); }
    }

    public MeshRenderer MeshRenderer
    {
        get { return _meshRenderer ?? (_meshRenderer = GetComponent<MeshRenderer>()); }
    }

    /// <summary>
    /// Runs every frame, so the click area follows the current bounds and the name stays readable
    /// when the pet is mirrored.
    /// </summary>
    private void Update()
    {
        ConvertUiPosition();
        UpdateTextRotation();
    }

    private void UpdateTextRotation()
    {
        if (IsFriend != FriendFlag.NotFriend)
        {
            // A negative x scale mirrors the pet and its children, and turning the text 180
            // degrees about y undoes that mirror on the name.
            FriendNameText.transform.localEulerAngles = transform.localScale.x > 0 ? Vector3.zero : new Vector3(0, 180, 0);
        }
    }

    private void ConvertUiPosition()
    {
        // The button covers the rendered bounds enlarged by 20%, so bounds of 2 x 3 give a 2.4 x
        // 3.6 hit area. It is recomputed each frame so it follows bounds that change with
        // animation or flipping.
        var size = MeshRenderer.bounds.size * 1.2f;
        ButtonRectTrans.SetWidth(size.x);
        ButtonRectTrans.SetHeight(size.y);

        if (_firstUpdate)
        {
            // Bounds can have zero height until the mesh has content, so placement is retried each
            // frame until the height is positive and then done once. The reward image sits 0.7
            // units above the name and mood icon.
            if (MeshRenderer.bounds.size.y > 0)
            {
                _firstUpdate = false;
                if (MoodIcon != null)
                    MoodIcon.transform.localPosition = new Vector3(0, MeshRenderer.bounds.size.y, 0);

                if (FriendNameText != null)
                    FriendNameText.transform.localPosition = new Vector3(0, MeshRenderer.bounds.size.y, 0);

                if (VisitReward != null)
                    VisitReward.transform.localPosition = new Vector3(0, MeshRenderer.bounds.size.y + 0.7f, 0);
            }
        }
    }

    /// <summary>
    /// Ignored while the interaction panel is open. It is also ignored while rooms are switching,
    /// unless the room is Right.
    /// </summary>
    public void OnClicked()
    {
        if (CanvasControl.Instance.IsPanelShow<PetInteractivePanel>())
            return;

        if (MainGameBasePanel.Instance.RoomSwitching && MainGameBasePanel.Instance.Room != UGui.MainGameBasePanel.EBaseRoom.Right)
            return;
        if (IsFriend == FriendFlag.NoReward)
            return;
        if (IsFriend != FriendFlag.NotFriend)
        {
            //點擊的是好友寵物 - 朋友朋友送禮物
            ManagerConnect.Friend.WhoComingRward(_value =>
            {
                string error = LocalizeManager.Instance.GetMessage("EventObj_Error");
                // On a failed reply nothing changes, so the pet keeps Reward and can be clicked
                // again.
                if (!ManagerInfo.ServerCallbackCheck(error, _value))
                    return;

                // After a successful reply the flag becomes NoReward whether or not a reward came
                // back, which hides the gift image and blocks later clicks.
                IsFriend = PetInBase.FriendFlag.NoReward;
                UIHelper.SetActive(VisitReward, IsFriend == FriendFlag.Reward);

                if (_value.HasField("reward") && _value["reward"].Count > 0)
                {
                    // The reward JSON is applied to the player's save and logged. The message
                    // shows only the first reward string, and confirming it opens RewardPanel with
                    // the whole reward.
                    var reward = ManagerSave.Player.UpdateReward(_value["reward"], new LogParam { Event = eTrackerEvent.Friend.ToString(), Action = "WhoComingRward", Label = string.Empty, Value = 0 });
                    string rewardMsg = string.Format(LocalizeManager.Instance.GetMessage("FriendVisit_WhoComingReward"), FriendNameText.text, reward.ToRewardStrings()[0]);
                    MessageBox.ShowMessage(
                        LocalizeManager.Instance.GetMessage("FriendVisit_OmiyageTitle"),
                        rewardMsg,
                        () =>
                        {
                            RewardPanel panel = CanvasControl.Instance.ShowPanel<RewardPanel>("UGuiPrefabs/RewardPanel");
                            panel.Refresh(reward);
                        });
                }
                // Stores the visiting friend's id under the who-coming cache key after every
                // successful reply.
                MainGameBasePanel.Instance.SetPlayerIdCahce(MainGameBasePanel.strWhoComingPref, MainGameBasePanel.Instance.FriendComingId);
            });
        }
        else
        {
            PetInteractivePanel panel = CanvasControl.Instance.ShowPanel<PetInteractivePanel>("UGuiPrefabs/PetInteractivePanel");
            panel.ResetPet(this);
        }
    }

    /// <summary>
    /// Unlike OnClicked, any room switching blocks this. Only NotFriend pets open the panel, and
    /// they go through ResetFriendPet rather than ResetPet.
    /// </summary>
    public void OnFriendMemberClicked()
    {
        if (CanvasControl.Instance.IsPanelShow<PetInteractivePanel>())
            return;

        if (MainGameBasePanel.Instance.RoomSwitching || IsFriend != FriendFlag.NotFriend)
            return;

        PetInteractivePanel panel = CanvasControl.Instance.ShowPanel<PetInteractivePanel>("UGuiPrefabs/PetInteractivePanel");
        panel.ResetFriendPet(this);
    }

    /// <summary>
    /// Stopping every coroutine on this component first cancels an earlier Play, so its Idle
    /// fallback and callback never run.
    /// </summary>
    public void Play(string inAniName, float inSeconds, Action inCallback = null)
    {
        base.StopAllCoroutines();
        base.StartCoroutine(ProcessPlay(inAniName, inSeconds, inCallback));
    }

    /// <summary>
    /// Loops inAniName for inSeconds, then loops Idle and invokes the callback if one was given.
    /// </summary>
    private IEnumerator ProcessPlay(string inAniName, float inSeconds, Action inCallback)
    {
        Animation.PlayAnim(inAniName, 1f, true);
        yield return new WaitForSeconds(inSeconds);

        Animation.PlayAnim("Idle", 1f, true);
        if (inCallback != null)
            inCallback();
    }
}
