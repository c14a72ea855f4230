/*
 * Shows a battle's star conditions as localized text and lights the matching star markers. Refresh
 * writes one description per text slot from the list of conditions. GetConditionDescription builds
 * each description from a localization key plus an optional formatted argument. UpdateStar sets
 * the star objects exactly, while UpdateStarForce only ever turns them on.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UGui
{
    public class BattleConditionText : MonoBehaviour
    {
        /// <summary>
        /// 关卡条件对应的文本
        /// </summary>
        public List<Text> ConditionTextList = new List<Text>(3);
        /// <summary>
        /// 关卡星星是否亮了
        /// </summary>
        public List<GameObject> StarList = new List<GameObject>(3);

        public void Refresh(List<StarCondition> inStar)
        {
            for (int i = 0; i < ConditionTextList.Count; i++)
            {
                if (ConditionTextList[i] == null)
                {
                    continue;
                }
                // inStar is read by slot position, so it must hold at least as many conditions as
                // ConditionTextList has slots.
                ConditionTextList[i].text = GetConditionDescription(inStar[i].EndType, inStar[i].ConditionValue);
            }
        }

        /// <summary>
        /// 更新关卡反馈界面的星星
        /// </summary>
        public void UpdateStar(List<bool> inStar)
        {
            // Stops at the shorter list, so extra flags or extra star objects are ignored.
            for (int i = 0; i < inStar.Count && i < StarList.Count; i++)
            {
                UIHelper.SetActive(StarList[i], inStar[i]);
            }
        }

        /// <summary>
        /// 更新反馈界面的星星，只增不减
        /// </summary>
        public void UpdateStarForce(List<bool> inStar)
        {
            for (int i = 0; i < inStar.Count && i < StarList.Count; i++)
            {
                // False flags are skipped, so a star that is already lit stays lit.
                if (inStar[i])
                {
                    UIHelper.SetActive(StarList[i], inStar[i]);
                }
            }
        }

        /// <summary>
        /// 根据不同战斗条件显示内容
        /// </summary>
        public static string GetConditionDescription(E_BattleEndCondition eType, int inValue)
        {
            // The key is built from the enum name. For example, RoundCount looks up
            // BattleCondition_RoundCount.
            string msg = LocalizeManager.Instance.GetMessage("BattleCondition_" + eType);
            switch (eType)
            {
                // These kinds use the localized text as it is, with no argument.
                case E_BattleEndCondition.None:
                    break;
                case E_BattleEndCondition.AllSurvive:
                    break;
                case E_BattleEndCondition.NonItem:
                    break;
                case E_BattleEndCondition.BattleWin:
                    break;
                case E_BattleEndCondition.SkillKnockDown:
                    break;
                case E_BattleEndCondition.SpecificCharacterOn:
                case E_BattleEndCondition.SpecificCharacterWin:
                    {
                        // Here inValue is an ID: the character, skill or item name is looked up
                        // and put into the text's first placeholder.
                        string name = ManagerData.GameData.GetCharacter(inValue).Name;
                        msg = string.Format(msg, name);
                    }
                    break;
                case E_BattleEndCondition.SpecificSkillLaunched:
                case E_BattleEndCondition.SpecificSkillToBoss:
                    {
                        string name = ManagerData.GameData.GetSkill(inValue).Name;
                        msg = string.Format(msg, name);
                    }
                    break;
                case E_BattleEndCondition.SpecificItemUsed:
                case E_BattleEndCondition.SpecificItemToBoss:
                    {
                        string name = ManagerData.GameData.GetItem(inValue).Name;
                        msg = string.Format(msg, name);
                    }
                    break;
                case E_BattleEndCondition.TeamMemberMore:
                case E_BattleEndCondition.TeamMemberLess:
                case E_BattleEndCondition.RoundCount:
                case E_BattleEndCondition.UseItemCount:
                case E_BattleEndCondition.UseActiveSkillCount:
                    {
                        // For counting conditions, inValue itself fills the placeholder. For
                        // example, RoundCount with 5 puts 5 into the text.
                        msg = string.Format(msg, inValue);
                    }
                    break;
            }
            // Kinds not listed in the switch also return the unformatted text.
            return msg;
        }
    }
}
