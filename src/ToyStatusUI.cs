/*
 * Shows the status icon for a toy slot. Refresh stores the shop item and buff, hides the UI when
 * there is no item, swaps its icon particle effects and calls RefreshStatus. RefreshStatus works
 * out Idle, Working or Collect and drives the collect tween, the grey idle look, the countdown
 * timers, the icon and the effects. It also refreshes the linked ToyInBase and the player's
 * finished-buff count. The countdown calls RefreshStatus again when it ends, so the display moves
 * on by itself.
 */
using DG.Tweening;
using ZalviMex.NetworkData;
using ManagerSound;
using SimpleJSON;
using UGui;
using UnityEngine;
using UnityEngine.UI;
using TextUtil = Util.TextUtil;

/// <summary>
/// 道具狀態 - UI
/// </summary>
public class ToyStatusUI : MonoBehaviour
{
    /// <summary>
    /// 圖示 - 實際貼圖
    /// </summary>
    public Image ImageIcon;

    protected Sprite SpriteIdle;
    protected Sprite SpriteWorking;
    protected Sprite SpriteCollect;

    /// <summary>
    /// 道具
    /// </summary>
    public ToyInBase Toy;

    public Canvas PanelCanvas { get; set; }

    public unitShopItem ShopItem { get; protected set; }

    public BuffData Buff { get; protected set; }

    public DOTweenAnimation AniCollect;
    public ImageMaterialSwapRecursive BwCollect;

    /// <summary>
    /// 點擊區域
    /// </summary>
    public Button ButtonStatus;

    /// <summary>
    /// 進行中 - 特效
    /// </summary>
    protected ParticleSystem WorkingFx;
    /// <summary>
    /// 可領取 - 特效
    /// </summary>
    protected ParticleSystem CollectFx;

    /// <summary>
    /// No item or no buff counts as Idle; otherwise the buff decides.
    /// </summary>
    public E_ToyStatus GetStatus()
    {
        if (ShopItem == null || Buff == null)
            return E_ToyStatus.Idle;

        return Buff.ToyStatus;
    }


    /// <summary>
    /// Effects are swapped before RefreshStatus so its RefreshFx toggles the new ones, and the
    /// object is activated last.
    /// </summary>
    public void Refresh(unitShopItem inShopItem, BuffData inBuff)
    {
        ShopItem = inShopItem;
        Buff = inBuff;

        if (ShopItem == null)
        {
            this.gameObject.SetActive(false);
            return;
        }

        ResetFx(ref WorkingFx, ShopItem.Info.IconWorkingFx);
        ResetFx(ref CollectFx, ShopItem.Info.IconCollectFx);

        RefreshStatus();

        this.gameObject.SetActive(true);
    }

    private void ResortParticle()
    {

    }


    public void RefreshFx()
    {
        UIHelper.SetActive(WorkingFx, (Buff != null) && !Buff.IsTimeOut);
        // Unlike the room toy, the collect effect here depends on IsCollectable.
        UIHelper.SetActive(CollectFx, (Buff != null) && Buff.IsTimeOut && ShopItem.Info.IsCollectable);
    }

    /// <summary>
    /// No buff shows IdleIcon and a running buff shows WorkingIcon. A timed-out buff shows
    /// CollectIcon only for collectable items and otherwise stays on WorkingIcon. ShopItem must be
    /// set.
    /// </summary>
    public void RefreshIcon()
    {
        if (Buff == null)
        {
            ManagerBundle.GameBundle.GetSpriteAsync(ShopItem.Info.IdleIcon, E_BundleKind.Icon_Others, ImageIcon);
        }
        else
        {
            if (Buff.IsTimeOut)
            {
                if (ShopItem.Info.IsCollectable)
                {
                    ManagerBundle.GameBundle.GetSpriteAsync(ShopItem.Info.CollectIcon, E_BundleKind.Icon_Others, ImageIcon);
                }
                else
                {
                    ManagerBundle.GameBundle.GetSpriteAsync(ShopItem.Info.WorkingIcon, E_BundleKind.Icon_Others, ImageIcon);
                }
            }
            else
            {
                ManagerBundle.GameBundle.GetSpriteAsync(ShopItem.Info.WorkingIcon, E_BundleKind.Icon_Others, ImageIcon);
            }
        }
    }

    public Text TextIdle;
    public TimerUI TimerUi;
    public TimerProgressUI TimerProgress;
    public Image ImageProgress;
    public void RefreshStatus()
    {
        if (ShopItem == null)
        {
            this.gameObject.SetActive(false);
            return;
        }

        // The collect tween's object is reset to the origin before each play or pause, so pausing
        // does not leave it displaced.
        AniCollect.gameObject.transform.localPosition = Vector3.zero;

        var status = GetStatus();

        if (status == E_ToyStatus.Collect)
        {
            AniCollect.DOPlay();
        }
        else
        {
            AniCollect.DOPause();
        }

        // The black-and-white material swap is on only while idle.
        this.BwCollect.Active = status == E_ToyStatus.Idle;

        UIHelper.SetActive(TextIdle, status == E_ToyStatus.Idle);

        // Timers run only while working with an effect end time and a positive ShopTime, which the
        // progress bar takes as its total length. When the countdown ends it calls RefreshStatus,
        // which finds the new status.
        if (status == E_ToyStatus.Working && this.Buff != null && this.Buff.buff_effect != null && this.ShopItem.Info.ShopTime > 0)
        {
            TimerUi.SetCountdownDateTime(this.Buff.buff_effect.EndTime, this.RefreshStatus);
            TimerProgress.SetCountdownDateTime(this.Buff.buff_effect.EndTime, this.ShopItem.Info.ShopTime);
            UIHelper.SetActive(TimerUi, true);
            UIHelper.SetActive(TimerProgress, true);
        }
        else
        {
            UIHelper.SetActive(TimerUi, false);
            UIHelper.SetActive(TimerProgress, false);
        }

        RefreshIcon();
        RefreshFx();

        // Toy must be assigned; this keeps the room toy's effects matched to the status shown
        // here.
        Toy.RefreshFx();

        ManagerSave.Player.Buffs.RefreshBuffsFinishCount();
    }

    /// <summary>
    /// Keeps a sprite already named inName; otherwise it loads icons/others/ plus the name from
    /// Resources, and a missing resource leaves the field null.
    /// </summary>
    private void ResetIcon(ref Sprite refSprite, string inName)
    {
        if (refSprite != null)
        {
            if (refSprite.name == inName)
                return;

            refSprite = null;
        }
        refSprite = Resources.Load<Sprite>("icons/others/" + inName);
    }

    /// <summary>
    /// Same swap rule as the room toy, but the effect is parented to the icon at its centre, offset
    /// by -0.01 in z.
    /// </summary>
    private void ResetFx(ref ParticleSystem refPartical, string inName)
    {
        if (refPartical != null)
        {
            if (refPartical.name == inName)
                return;

            Destroy(refPartical.gameObject);
            refPartical = null;
        }

        if (string.IsNullOrEmpty(inName))
            return;
        refPartical = Util.ResourceHelper.Load<ParticleSystem>(ManagerInfo.NewUiFxPath + inName);
        if (refPartical != null)
        {
            refPartical.gameObject.SetActive(false);
            refPartical.transform.SetParent(this.ImageIcon.transform, false);
            refPartical.transform.localPosition = new Vector3(0, 0, -0.01f);
            refPartical.gameObject.layer = this.gameObject.layer;
        }
    }
}
