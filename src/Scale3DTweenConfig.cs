using System;
using DG.Tweening;
using UnityEngine;

namespace DOTweenConfigs
{
    /// <summary>
    /// A scale tween set up in the inspector: the scale it ends at and how long it takes.
    /// </summary>
    [Serializable]
    public class Scale3DTweenConfig
    {
        public Vector3 EndValue = Vector3.one;
        public float Duration = 0.5f;
    }

    public static class Scale3DTweenConfigExtensions
    {
        public static Tweener DOScale(this Transform transform, Scale3DTweenConfig config)
        {
            return transform.DOScale(config.EndValue, config.Duration);
        }
    }
}
