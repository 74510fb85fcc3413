// Stand-in for DOTween's DG.Tweening.Tweener: moves localPosition.x in the frame loop, then calls OnComplete.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        Transform target;
        float from, to, duration, elapsed;
        Action onComplete;

        internal Tweener(Transform target, float to, float duration)
        {
            this.target = target;
            from = target.localPosition.x;
            this.to = to;
            this.duration = duration;
            EngineLoop.tweens.Add(this);
        }

        public Tweener OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>True once done; a destroyed target ends the tween.</summary>
        internal bool Step(float seconds)
        {
            if (target == null)
                return true;
            elapsed += seconds;
            float k = Math.Min(1, elapsed / duration);
            target.localPosition.x = from + (to - from) * k;
            if (k < 1)
                return false;
            if (onComplete != null)
                onComplete();
            return true;
        }
    }
}
