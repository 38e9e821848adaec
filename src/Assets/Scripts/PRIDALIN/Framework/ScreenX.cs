using System;
using UnityEngine;

namespace PRIDALIN
{
    public static class ScreenX
    {
        public static float aspectRatio => (float)Screen.width / Screen.height;

        // The screen rectangle a quad (a unit square in its x-y plane, scaled by its world scale) covers in that camera.
        public static Rect FindRectFromQuad(Transform quad, Camera camera)
        {
            var half = Vector3.Scale(quad.lossyScale, new Vector3(0.5f, 0.5f, 0));
            var a = camera.WorldToScreenPoint(quad.position - half);
            var b = camera.WorldToScreenPoint(quad.position + half);
            return new Rect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Abs(b.x - a.x), Math.Abs(b.y - a.y));
        }
    }
}
