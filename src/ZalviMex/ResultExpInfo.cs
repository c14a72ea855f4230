/*
 * Holds a serializable lineup entry for one character and a container of starting battle items.
 * AvatarSetting is filled from a live unitCharacter through Set. From its ID it can build a fresh
 * unitCharacter or look up the static character data. InitBattleItemData keeps items and their
 * counts in two parallel lists, which AddData appends to together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZalviMex
{
    /// <summary>
    /// 武将阵营设置
    /// </summary>
    [Serializable]
    public class AvatarSetting
    {
        /// <summary>
        /// 武将的DataID
        /// </summary>
        public int ID;
        /// <summary>
        /// 武将的等级
        /// </summary>
        public int Level = 1;

        //装备相关
        /// <summary>
        /// 武器的dataid
        /// </summary>
        public int EquipID;
        /// <summary>
        /// 武器的等级
        /// </summary>
        public int EquipLevel = 1;

        /// <summary>
        /// 武将的技能等级
        /// </summary>
        public List<int> SkillLv;

        /// <summary>
        /// 友情的等级
        /// </summary>
        public int FriendShipRank = 3;

        public AvatarSetting()
        {
            // Three skill-level slots start at zero. Set replaces this list with a new list copied
            // from the character's training values.
            SkillLv = new List<int> { 0, 0, 0 };
        }

        /// <summary>
        /// 根据武将数值设置本身
        /// </summary>
        public void Set(unitCharacter inChar)
        {
            this.ID = inChar.DataID;
            this.Level = inChar.Level;
            this.EquipID = inChar.Equip.DataID;
            this.EquipLevel = inChar.Equip.Level;
            this.SkillLv = inChar.Training.SkillTraining.ToList();
        }

        /// <summary>
        /// 生成武将副本
        /// </summary>
        public unitCharacter NewUnitCharacter
        {
            get
            {
                unitCharacter character = new unitCharacter();
                character.SetData(this.ID);
                // Only ID and Level are applied here. Equipment, skill levels and friendship rank
                // are not copied onto the new character.
                character.Level = this.Level;
                return character;
            }
        }

        /// <summary>
        /// 武将静态数据
        /// </summary>
        public baseCharacter CharacterData
        {
            get { return ManagerData.GameData.GetCharacter(this.ID); }
        }

    }

    public class InitBattleItemData
    {
        public List<unitItem> Item;
        public List<int> Count;

        public InitBattleItemData()
        {
            Item = new List<unitItem>();
            Count = new List<int>();
        }

        public void AddData(unitItem inItem, int inCount)
        {
            // The count for Item[i] is Count[i], so both lists must grow together to stay
            // index-aligned.
            Item.Add(inItem);
            Count.Add(inCount);
        }
    }
}
