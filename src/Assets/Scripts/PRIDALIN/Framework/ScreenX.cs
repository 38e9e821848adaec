using System;
using UnityEngine;

namespace PRIDALIN
{
    public static class ScreenX
    {
        public static float aspectRatio => (float)Screen.width / Screen.height;

        // The screen rectangle a quad (a unit square scaled by localScale) covers in that camera.
        public static Rect FindRectFromQuad(Transform quad, Camera camera)
        {
            var a = camera.WorldToScreenPoint(quad.position - quad.localScale * 0.5f);
            var b = camera.WorldToScreenPoint(quad.position + quad.localScale * 0.5f);
            return new Rect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Abs(b.x - a.x), Math.Abs(b.y - a.y));
        }
    }
}
