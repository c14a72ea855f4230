/*
 * Shows a placed shop item in the room. Refresh stores the item and its buff, hides the object
 * when there is no item, loads the placement sprite asynchronously and swaps in the working and
 * collect particle effects named by the item. RefreshFx turns on the working effect while the buff
 * runs and the collect effect once it has timed out, except for ExpRate items. Clicking shows the
 * item's description.
 */
using System;
using ZalviMex.NetworkData;
using ManagerSound;
using SimpleJSON;
using UGui;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// 房內道具基底
/// </summary>
public class ToyInBase : MonoBehaviour
{
    public BuffData Buff { get; protected set; }

    public BuffEffect Effect { get; protected set; }

    public unitShopItem ShopItem { get; protected set; }

    /// <summary>
    /// 圖示
    /// </summary>
    public Image ImageToy;

    /// <summary>
    /// 圖示 - Canvas
    /// </summary>
    public Canvas ToyCanvas;

    private Canvas _panelCanvas;
    /// <summary>
    /// Assigning a canvas moves the toy's own canvas onto that sorting layer at order 1; assigning
    /// null only clears the field.
    /// </summary>
    public Canvas PanelCanvas
    {
        get
        {
            return _panelCanvas;
        }
        set
        {
            _panelCanvas = value;
            if (_panelCanvas == null)
                return;
            ToyCanvas.sortingLayerID = _panelCanvas.sortingLayerID;
            ToyCanvas.sortingOrder = 1;
        }
    }
    /// <summary>
    /// 點擊區域
    /// </summary>
    public Button ButtonToy;


    /// <summary>
    /// 進行中 - 特效
    /// </summary>
    protected ParticleSystem WorkingFx;
    /// <summary>
    /// 可領取 - 特效
    /// </summary>
    protected ParticleSystem CollectFx;


    public void Refresh(unitShopItem inShopItem, BuffData inData)
    {
        ShopItem = inShopItem;
        Buff = inData;

        // A null item hides this toy and stops here, leaving the previous sprite and effects in
        // place.
        UIHelper.SetActive(this, ShopItem != null);
        if (ShopItem == null)
            return;

        ManagerBundle.GameBundle.GetSpriteAsync(ShopItem.Info.PlacePictureId, E_BundleKind.ShopItems, inSprite =>
        {
            if (ImageToy != null)
            {
                this.ImageToy.sprite = inSprite;
                this.ImageToy.SetNativeSize();
            }
        });

        // The Image object's name records the picture id that was last requested.
        if (this.ImageToy.name != ShopItem.Info.PlacePictureId)
        {
            ManagerBundle.GameBundle.GetSpriteAsync(ShopItem.Info.PlacePictureId, E_BundleKind.ShopItems, inSprite =>
            {
                if (ImageToy != null)
                {
                    this.ImageToy.sprite = inSprite;
                    this.ImageToy.SetNativeSize();
                }
            });
            this.ImageToy.name = ShopItem.Info.PlacePictureId;
        }
        ResetFx(ref WorkingFx, ShopItem.Info.ObjectWorkingFx);
        ResetFx(ref CollectFx, ShopItem.Info.ObjectCollectFx);

        RefreshFx();
    }

    public void RefreshFx()
    {
        UIHelper.SetActive(WorkingFx, (Buff != null) && !Buff.IsTimeOut);
        // With no buff both effects are off. A running buff shows the working effect, and a
        // timed-out one shows the collect effect unless the item is ExpRate.
        UIHelper.SetActive(CollectFx, (Buff != null) && Buff.IsTimeOut && ShopItem.Info.EffectKind != E_ShopItemEffect.ExpRate);
    }

    public void OnButtonClicked()
    {
        if (ShopItem == null)
            return;

        MessageBox.ShowMessage(MessageBox.E_MessageBoxTitle.Infomation, ShopItem.Description);
    }


    /// <summary>
    /// Keeps an existing effect whose object name equals inName; otherwise it destroys that effect
    /// and, for a non-empty name, loads one from NewUiFxPath, inactive until RefreshFx enables it.
    /// Its local y is the toy's local y negated, so a toy at y=2 puts the effect at -2, which is y
    /// 0 in the parent's space when the toy's scale is 1.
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
            refPartical.transform.SetParent(transform, false);
            refPartical.transform.localPosition = new Vector3(0, -this.transform.localPosition.y, -0.01f);
            refPartical.gameObject.layer = this.gameObject.layer;
        }
    }

    /// <summary>
    /// Puts every renderer of the effect on the toy canvas's sorting layer and adds the canvas
    /// order to its own, so canvas order 1 and renderer order 3 become 4.
    /// </summary>
    private void ResortParticle(ParticleSystem inTarget)
    {
        if (ToyCanvas == null || inTarget == null)
            return;

        var renders = inTarget.GetComponentsInChildren<Renderer>(true);
        inTarget.gameObject.layer = this.gameObject.layer;
        foreach (var item in renders)
        {
            item.sortingOrder = ToyCanvas.sortingOrder + item.sortingOrder;
            item.sortingLayerName = ToyCanvas.sortingLayerName;
        }
    }
}
