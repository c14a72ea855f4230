using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// A grade of the gift box: reached while the hits are at most HitCount.
/// </summary>
[Serializable]
public class GiftAttackParam
{
    public int HitCount;
    public eLittleGameResult Result;
}

/// <summary>
/// The gift box of the tap mini-game: it counts the hits and jolts at each.
/// </summary>
public class GiftAttack : MonoBehaviour
{
    /// <summary>
    /// The grades by rising HitCount; the last one breaks the box.
    /// </summary>
    public List<GiftAttackParam> Params = new List<GiftAttackParam>();

    public int HitCount { get; private set; }

    public void Reset()
    {
        HitCount = 0;
        transform.localScale = Vector3.one;
    }

    public void OnHit()
    {
        HitCount++;
        transform.localScale = Vector3.one * 0.9f;
        transform.DOScale(1f, 0.1f);
    }
}
