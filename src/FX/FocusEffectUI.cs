using System;
using DG.Tweening;
using UnityEngine;

namespace FX
{
    /// <summary>
    /// An effect that flies from a point to its target, then calls back.
    /// </summary>
    public class FocusEffectUI : MonoBehaviour
    {
        public Transform Target;
        public float Duration = 0.5f;

        public void Play(Vector3 inFrom, Action inOnArrive)
        {
            gameObject.SetActive(true);
            transform.position = inFrom;
            transform.DOMove(Target.position, Duration).OnComplete(() =>
            {
                gameObject.SetActive(false);
                if (inOnArrive != null)
                    inOnArrive();
            });
        }
    }
}
