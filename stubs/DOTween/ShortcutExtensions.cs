// Stand-in for DOTween's DG.Tweening.ShortcutExtensions: the tween that the game calls.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, endValue, duration);
        }
    }
}
