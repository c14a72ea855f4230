using System.Collections.Generic;
using UnityEngine;
using ZalviMex.NetworkData;

namespace ManagerData
{
    public static partial class GameData
    {
        private static List<ShopProduct> ShopProducts = new List<ShopProduct>();
        private static Dictionary<int, baseSkill> Skills = new Dictionary<int, baseSkill>();

        private static void LoadShop()
        {
            ShopProducts.Clear();
            ShopProducts.AddRange(ReadRows<ShopProduct>("Tables/ShopProduct"));
            foreach (baseSkill skill in ReadRows<baseSkill>("Tables/Skill"))
            {
                Skills[skill.ID] = skill;
            }
        }

        /// <summary>
        /// The products of a type, in table order.
        /// </summary>
        public static List<ShopProduct> GetShopProducts(EShopType inType)
        {
            return ShopProducts.FindAll(x => x.ShopType == inType);
        }

        /// <summary>
        /// An unknown id gives null.
        /// </summary>
        public static baseSkill GetSkill(int inId)
        {
            baseSkill skill;
            Skills.TryGetValue(inId, out skill);
            return skill;
        }

        /// <summary>
        /// The description (a format of the three parameters) of a leader skill kind.
        /// </summary>
        public static string GetLeaderSkillDescription(eLeaderSkill inSkill)
        {
            return LocalizeManager.Instance.GetMessage("LeaderSkill_" + inSkill);
        }
    }
}
