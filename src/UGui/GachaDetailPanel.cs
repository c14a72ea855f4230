/*
 * Shows a gacha's odds and its distinct prizes. Refresh fills the chance texts from the lottery
 * data and hides any category with zero chance. It then collects every gift in the lottery's
 * tables once each by GiftID, sorts them by quality from highest, and binds one icon per gift. The
 * first icon is focused and mirrored in DetailIcon, and SetFocusIcon moves that focus later.
 */
namespace UGui
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class GachaDetailPanel : BaseUiPanel
    {
        public const string Name = "UGuiPrefabs/GachaDetailPanel";

        public GeneralIcon DetailIcon;     
        public GeneralIcon GachaDetailPrefab;
        public GridLayoutGroup GachaDetailContainer;

        public List<GeneralIcon> GachaDetailItems;
        public Text[] EquipChances;
        public Text MaterialChances;
        public Text FragmentChances;
        public Text ItemChances;


        public GeneralIcon FocusIcon { get; protected set; }

        public void Refresh(baseLottery gachadata)
        {
            int _qualitycount = gachadata.EquipQualityChances.Count;
            // Only slots below the lottery's quality count are written. Text slots beyond it keep
            // whatever text and visibility they had before.
            for (int _index = 0; _index < EquipChances.Length; _index++)
            {
                if (_index < _qualitycount)
                {
                    EquipChances[_index].text = string.Format(LocalizeManager.Instance.GetMessage("GachaDetailPanel_Equip"),
                        gachadata.EquipQualityChances[_index].Quality, gachadata.EquipQualityChances[_index].Chance);
                    EquipChances[_index].SetActive(gachadata.EquipQualityChances[_index].Chance > 0);
                }
            }
            MaterialChances.text = string.Format(LocalizeManager.Instance.GetMessage("GachaDetailPanel_Material"), gachadata.MaterialChance);
            FragmentChances.text = string.Format(LocalizeManager.Instance.GetMessage("GachaDetailPanel_Fragment"), gachadata.FragmentChances);
            ItemChances.text = string.Format(LocalizeManager.Instance.GetMessage("GachaDetailPanel_Item"), gachadata.ItemChances);

            MaterialChances.SetActive(gachadata.MaterialChance > 0);
            FragmentChances.SetActive(gachadata.FragmentChances > 0);
            ItemChances.SetActive(gachadata.ItemChances > 0);

            List<baseGift> tempGiftList = new List<baseGift>();
            foreach (baseLotteryTable _table in gachadata.Tables)
            {
                foreach (baseGift gift in _table.Gifts)
                {
                    // Find returns the default value when nothing matches, and a GiftID of 0
                    // counts as "not yet added". Only the first occurrence of each id is kept,
                    // while gifts whose own id is 0 are added every time.
                    baseGift _data = tempGiftList.Find(tmp => tmp.GiftID == gift.GiftID);
                    if (_data.GiftID == 0)
                    {
                        tempGiftList.Add(gift);
                    }
                }
            }

            SortOption option = new SortOption() { FieldNames = new string[] { "Quality" } };
            tempGiftList = Util.SortHelper.Sort(tempGiftList, option, ESortDirection.Desc);

            this.GachaDetailItems = GachaDetailContainer.gameObject.GetComponentsInChildren<GeneralIcon>(GachaDetailPrefab, tempGiftList.Count);
            for (int _index = 0; _index < tempGiftList.Count; _index++)
            {
                GeneralIcon detailIcon = this.GachaDetailItems[_index];
                baseGift gift = tempGiftList[_index];
                detailIcon.Refresh(new OwnerKindData()
                {
                    Kind = gift.GiftKind,
                    Id = gift.GiftID,
                    Count = 0,
                    CharacterExp = null,
                });
                detailIcon.ImageBar.SetActive(true);
                // The name text is shown only for character fragments.
                detailIcon.TextName.SetActive(detailIcon.Kind == E_OwnerKind.CharacterFragment);
            }
            // Resets the grid's y to 0, so a new gacha opens scrolled to the top.
            GachaDetailContainer.transform.localPosition = new Vector2(GachaDetailContainer.transform.localPosition.x, 0);

            if (this.GachaDetailItems.Count > 0)
            {
                FocusIcon = this.GachaDetailItems[0];
                this.GachaDetailItems[0].Focus = true;               
            }
            else
            {
                FocusIcon = null;                
            }
            SetFocusIcon(FocusIcon);
        }


        /// <summary>
        /// Exactly one icon, or none when inIcon is null, ends up focused. The detail view is
        /// refreshed with the same icon.
        /// </summary>
        public void SetFocusIcon(GeneralIcon inIcon)
        {
            foreach (GeneralIcon detailIcon in this.GachaDetailItems)
            {
                detailIcon.Focus = detailIcon == inIcon;
            }
            FocusIcon = inIcon;
            DetailIcon.Refresh(FocusIcon);
        }

        public void OnButtonCloseClicked()
        {
            UIAudioHelper.Play(eAudioType.Cancel);
            this.OnClosePanel();
        }

        private void OnClosePanel()
        {
            this.ClosePanel();
        }
    }
}
