namespace UGui
{
    using UnityEngine;
    using UnityEngine.UI;
    using ZalviMex.NetworkData;

    /// <summary>
    /// A row of an activity's ranking: the player's name, leader, equipment, score and rank, with a laurel for the
    /// first three.
    /// </summary>
    public class GeneralRankInfo : MonoBehaviour
    {
        public Text NameText;
        public Text LvText;
        public Text ScoreText;
        public Text RankText;
        public EnumIcon PropertyIcon;
        public EnumIcon FlagIcons;
        public EnumIcon LaurelIcon;
        public Image EquipIcon;
        public Image CharacterIcon;

        /// <summary>
        /// Shows the loaded row of rank inRank (from 1) of the activity's ranking.
        /// </summary>
        public void RefreshGeneralRankInfo(int inRankId, int inRank)
        {
            RankData data = ManagerSave.Player.ActivityRankdataList.Find(x => x.rank_id == inRankId).rankdata_list[inRank - 1];
            baseEquip equip = ManagerData.GameData.GetEquip(data.equip_id);
            UIHelper.SetText(NameText, data.name);
            UIHelper.SetText(LvText, string.Format("LV.{0}", data.level));
            UIHelper.SetText(ScoreText, "Score:" + data.score);
            UIHelper.SetText(RankText, "Rank:" + inRank);
            UIHelper.SetEnum(PropertyIcon, (int)equip.Property);
            UIHelper.SetActive(EquipIcon, data.equip_id != 0);
            if (data.equip_id != 0)
                ManagerBundle.GameBundle.GetSpriteAsync(equip.Picture, E_BundleKind.Equips, EquipIcon, true);
            ManagerBundle.GameBundle.GetSpriteAsync(ManagerData.GameData.GetCharacter(data.leader_id).IconID, E_BundleKind.Icon_Characters, CharacterIcon, true);
            UIHelper.SetActive(LaurelIcon, inRank < 4);
            if (inRank < 4)
                UIHelper.SetEnum(LaurelIcon, inRank - 1);
        }
    }
}
