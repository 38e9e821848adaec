using UnityEngine;

namespace PRIDALIN
{
    // The curve a scene sets on a script: its keys (time, value) joined linearly; linear 0 to 1 when it has none.
    [System.Serializable]
    public class PRIDALINAnimationCurve
    {
        public Vector2[] keys;

        public PRIDALINAnimationCurve(params Vector2[] keys)
        {
            this.keys = keys;
        }

        public float Evaluate(float t)
        {
            if (keys.Length == 0) return System.Math.Clamp(t, 0f, 1f);
            if (t <= keys[0].x) return keys[0].y;
            for (int i = 1; i < keys.Length; i++)
            {
                if (t <= keys[i].x)
                {
                    var a = keys[i - 1];
                    var b = keys[i];
                    return b.x == a.x ? b.y : a.y + (b.y - a.y) * (t - a.x) / (b.x - a.x);
                }
            }
            return keys[keys.Length - 1].y;
        }
    }
}
