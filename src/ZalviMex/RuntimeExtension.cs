/*
 * AttackInfo holds an ordered list of integer entries and a flag, and can be reset for reuse.
 * FighterCommanderHelper adds extension methods to FighterCommander that look up a talent by ID,
 * randomly pick an active or passive skill ID, strip buffs while keeping immunity-style kinds, and
 * scale an effect value by the fighter's mark count. Each skill picker falls back to the fighter's
 * normal attack ID when no talent qualifies. The helpers keep no state of their own and read or
 * change only the fighter passed in.
 */
using System.Linq;

namespace ZalviMex
{
    public class AttackInfo
    {
        public bool IsEnemyAI;
        /// <summary>
        /// Entries stay in the order they were added, and duplicates are kept.
        /// </summary>
        public System.Collections.Generic.List<int> OrderList;

        public AttackInfo()
        {
            IsEnemyAI = false;
            OrderList = new System.Collections.Generic.List<int>();
        }

        public void Reset()
        {
            IsEnemyAI = false;
            // Reset empties the existing list rather than allocating a new one, so the same
            // instance is kept.
            ClearOrder();
        }

        public void ClearOrder()
        {
            OrderList.Clear();
        }

        public void AddAttack(int inIdx)
        {
            OrderList.Add(inIdx);
        }

        public void AddAttack(System.Collections.Generic.List<int> inList)
        {
            // This overload replaces the whole order with a copy of inList instead of appending,
            // so later changes to inList do not reach OrderList.
            OrderList = new System.Collections.Generic.List<int>(inList);
        }

        public void SetIsEnemyAI(bool inValue)
        {
            IsEnemyAI = inValue;
        }
    }

    public static class FighterCommanderHelper
    {
        public static baseSkill GetNowTalent(this FighterCommander fighter, int inSkillID)
        {
            // The first talent with a matching ID wins, and an unknown ID yields the NormalAttack
            // skill rather than null.
            for (int i = 0; i < fighter.Talents.Count; ++i)
            {
                if (fighter.Talents[i].ID == inSkillID)
                {
                    return fighter.Talents[i];
                }
            }

            return fighter.NormalAttack;
        }

        public static int PickActiveSkillId(this FighterCommander fighter)
        {
            System.Collections.Generic.List<int> skillList = new System.Collections.Generic.List<int>();
            int rndIndex = 0;
            for (int i = 0; i < fighter.Talents.Count; ++i)
            {
                if (fighter.Talents[i].SkillStartup == E_Skill_Startup.Initiative)
                {
                    // The talent index is stored rather than its ID, and it is resolved back to an
                    // ID after the random pick.
                    skillList.Add(i);
                }
            }

            // When no talent is Initiative, the normal attack ID is returned instead.
            if (skillList.Count == 0)
            {
                return fighter.NormalAttackID;
            }

            // Range with int arguments excludes the maximum, so the index stays within skillList.
            rndIndex = UnityEngine.Random.Range(0, skillList.Count);
            return fighter.Talents[skillList[rndIndex]].ID;
        }

        public static int PickPassiveSkillId(this FighterCommander fighter, FighterCommander refFighter = null)
        {
            // An Imprison debuff forces the normal attack before any chance roll or condition
            // check runs.
            if (fighter.IsDebuffExist(E_SkillKind_Target.Imprison) == true)
            {
                return fighter.NormalAttackID;
            }

            System.Collections.Generic.List<int> skillList = new System.Collections.Generic.List<int>();
            for (int i = 0; i < fighter.Talents.Count; ++i)
            {
                if (fighter.Talents[i].SkillStartup == E_Skill_Startup.Passive)
                {
                    baseSkill skill = fighter.Talents[i];
                    if (skill.LaunchCondition.Timing == E_LaunchTiming.Permanent)
                    {
                        // Each permanent passive talent first needs a successful chance roll on
                        // UseChance, then its launch condition. For example, if two of three such
                        // talents pass, one of those two is chosen uniformly.
                        if (BattleHelper.RandomRange100(fighter.Talents[i].UseChance) == true)
                        {
                            if (BattleHelper.SkillConditionCheck(fighter.Talents[i].LaunchCondition, fighter, refFighter, 0) == true)
                            {
                                skillList.Add(i);
                            }
                        }
                    }
                }
            }

            if (skillList.Count == 0)
            {
                return fighter.NormalAttackID;
            }

            return fighter.Talents[skillList[UnityEngine.Random.Range(0, skillList.Count)]].ID;
        }

        public static void RemoveAllBuffExceptInvalidType(this FighterCommander fighter)
        {
            // The keys are copied first, so the loop does not walk BuffMap's own key collection
            // while RemoveBuff is called.
            System.Collections.Generic.List<E_SkillKind_Target> targetTypeList = fighter.BuffMap.Keys.ToList();
            for (int i = 0; i < targetTypeList.Count; ++i)
            {
                // Invisible and the ten "...Invalid" kinds survive; every other kind is removed.
                if (targetTypeList[i] != E_SkillKind_Target.Invisible
                    && targetTypeList[i] != E_SkillKind_Target.ConfusionInvalid
                    && targetTypeList[i] != E_SkillKind_Target.FascinationInvalid
                    && targetTypeList[i] != E_SkillKind_Target.PoisonInvalid
                    && targetTypeList[i] != E_SkillKind_Target.ParalysisInvalid
                    && targetTypeList[i] != E_SkillKind_Target.ImprisonInvalid
                    && targetTypeList[i] != E_SkillKind_Target.FreezeInvalid
                    && targetTypeList[i] != E_SkillKind_Target.BurnInvalid
                    && targetTypeList[i] != E_SkillKind_Target.DisableInvalid
                    && targetTypeList[i] != E_SkillKind_Target.ControlInvalid
                    && targetTypeList[i] != E_SkillKind_Target.SwitchPropertyInvalid
                    )
                {
                    fighter.RemoveBuff(targetTypeList[i]);
                }
            }
        }

        public static int GetEffectValueByMark(this FighterCommander fighter, int inEffectValue, int inMarkValue)
        {
            int ret = inEffectValue;
            // The bonus grows linearly with the number of MarkSymbol debuffs: an effect of 100, a
            // mark value of 20 and 3 marks give 160.
            ret += inMarkValue * fighter.GetDebuffStatusCount(E_SkillKind_Target.MarkSymbol);

            return ret;
        }
    };
}
