/*
 * Color interpolation per channel, alpha included. Unity's Mathf.Lerp clamps t, so t=0.5 between
 * black and white gives gray 0.5.
 */
using UnityEngine;

namespace Assets.Project.Scripts.Views.Common
{
    public static class ColorExtention 
    {
        public static Color Lerp(this Color from, Color to, float t)
        {
            var res = from;
            res.r = Mathf.Lerp(from.r, to.r, t);
            res.g = Mathf.Lerp(from.g, to.g, t);
            res.b = Mathf.Lerp(from.b, to.b, t);
            res.a = Mathf.Lerp(from.a, to.a, t);
            return res;
        }
    }
}
