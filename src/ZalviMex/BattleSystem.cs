using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZalviMex
{
    /// <summary>
    /// 暴击信息
    /// </summary>
    public class CriticalInfo
    {
        /// <summary>
        /// 是不是暴击
        /// </summary>
        public bool IsCritical;
        /// <summary>
        /// 是不是替换了爆伤
        /// </summary>
        public bool IsSwap;
        /// <summary>
        /// 替换的爆伤计算
        /// </summary>
        public float SwapRate;
        /// <summary>
        /// 爆伤
        /// </summary>
        public float CriticalRate
        {
            get
            {
                // A non-critical hit always gives 1, so IsSwap and SwapRate only matter when
                // IsCritical is true. Example: critical with IsSwap and SwapRate 2.5 gives 2.5.
                return (IsCritical ? (IsSwap ? SwapRate : BattleHelper.CriticalRate) : 1f);
            }
        }
    }


    /// <summary>
    /// 存储当前battle的信息
    /// </summary>
    [Serializable]
    public class BattleInfo
    {
        /// <summary>
        /// 当前的波數
        /// </summary>
        public int CurWave;
        /// <summary>
        /// 总波次
        /// </summary>
        public int TotalWave;
        /// <summary>
        /// 每一波的信息
        /// </summary>
        public List<unitWave> WaveList = new List<unitWave>();
    }

}
