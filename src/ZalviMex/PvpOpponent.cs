using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZalviMex
{
    /// <summary>
    /// Pvp 对手信息
    /// </summary>
    [Serializable]
    public class PvpOpponent
    {
        /// <summary>
        /// 对手的名字
        /// </summary>
        public string EnemyName;
        /// <summary>
        /// 对手的ID
        /// </summary>
        public string EnemyId;
        /// <summary>
        /// 领导者在阵营中的索引
        /// </summary>
        public int EnemyLeaderIdx;
        /// <summary>
        /// PVP排名
        /// </summary>
        public int Rank;
        /// <summary>
        /// 是不是友情之战
        /// </summary>
        public bool IsFriendshipGame;
        /// <summary>
        /// 是不是赢了！
        /// </summary>
        public bool Won;
        /// <summary>
        /// 阵营信息
        /// </summary>
        public List<AvatarSetting> AvatarSetting;

        public PvpOpponent()
        {
            // Read through AvatarList, which recreates the list if deserialization left it null.
            this.AvatarSetting = new List<AvatarSetting>();
        }
        /// <summary>
        /// 阵营信息
        /// </summary>
        public List<AvatarSetting> AvatarList
        {
            get
            {
                return AvatarSetting ?? (AvatarSetting = new List<AvatarSetting>());
            }
        }

        /// <summary>
        /// 拷贝对象
        /// </summary>
        /// <returns></returns>
        public PvpOpponent Clone()
        {
            // Shallow copy: the clone shares the same AvatarSetting list and its entries, so
            // editing the team through one affects both.
            return MemberwiseClone() as PvpOpponent;
        }

        /// <summary>
        /// 领导者ID
        /// </summary>
        public int LeaderAvatarId
        {
            // EnemyLeaderIdx must be within 0..AvatarList.Count-1, or this throws
            // ArgumentOutOfRangeException.
            get { return AvatarList[EnemyLeaderIdx].ID; }
        }

        /// <summary>
        /// 快捷获取当前team战斗的Id
        /// </summary>
        public List<int> TeamIdList
        {
            get
            {
                // Builds a new list per read, so callers may modify it without touching the team;
                // order matches AvatarList.
                var teamList = new List<int>();
                for (int i = 0; i < AvatarList.Count; i++)
                    teamList.Add(AvatarList[i].ID);
                return teamList;
            }
        }
    }
}
