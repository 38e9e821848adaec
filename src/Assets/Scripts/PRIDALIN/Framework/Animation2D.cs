using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PRIDALIN
{
    // Moves a transform's position, local position, local scale or euler angles to a target along a curve.
    public class Animation2D : MonoBehaviour
    {
        public enum AnimationMode { Position, LocalPosition, LocalScale, EulerAngles }

        class Tween
        {
            public Transform target;
            public AnimationMode mode;
            public Vector3 from, to, axes;
            public float startsAt, duration, elapsed;
            public bool delayed, realTime;
            public PRIDALINAnimationCurve curve;
        }

        static Animation2D runner;
        readonly List<Tween> tweens = new List<Tween>();

        public static void DoAnimate(Transform target, Vector3 to, AnimationMode mode, bool ignoreTimeScale, float delay, PRIDALINAnimationCurve curve, float duration)
        {
            DoAnimate(target, to, mode, ignoreTimeScale, delay, curve, duration, Vector3.one);
        }

        // ignoreTimeScale false: the animation runs on game time; true: on real time, which no time scale slows. axes Vector3.one: every axis moves.
        // A new animation of the same transform and mode replaces the running one.
        public static void DoAnimate(Transform target, Vector3 to, AnimationMode mode, bool ignoreTimeScale, float delay, PRIDALINAnimationCurve curve, float duration, Vector3 axes)
        {
            if (!runner)
            {
                var go = new GameObject("Animation2D");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<Animation2D>();
            }
            runner.tweens.RemoveAll(t => t.target == target && t.mode == mode);
            runner.tweens.Add(new Tween { target = target, mode = mode, to = to, realTime = ignoreTimeScale, startsAt = Now(ignoreTimeScale) + delay, delayed = delay > 0, duration = duration, curve = curve, from = Get(target, mode), axes = axes });
        }

        static Vector3 Get(Transform t, AnimationMode mode)
        {
            switch (mode)
            {
                case AnimationMode.Position: return t.position;
                case AnimationMode.LocalPosition: return t.localPosition;
                case AnimationMode.LocalScale: return t.localScale;
                default: return t.eulerAngles;
            }
        }

        // Only the axes the mask holds move; the others keep the transform's own value.
        static void Set(Transform t, AnimationMode mode, Vector3 value, Vector3 axes)
        {
            value = Vector3.Scale(value, axes) + Vector3.Scale(Get(t, mode), Vector3.one - axes);
            switch (mode)
            {
                case AnimationMode.Position: t.position = value; break;
                case AnimationMode.LocalPosition: t.localPosition = value; break;
                case AnimationMode.LocalScale: t.localScale = value; break;
                default: t.eulerAngles = value; break;
            }
        }

        // Steps after the scripts' Update each frame, so an animated value wins over one a script sets every frame.
        void Awake()
        {
            StartCoroutine(Run());
        }

        IEnumerator Run()
        {
            while (true)
            {
                Step();
                yield return null;
            }
        }

        void Step()
        {
            foreach (var tween in tweens.ToArray())
            {
                if (!tween.target)
                {
                    tweens.Remove(tween);
                    continue;
                }
                float now = Now(tween.realTime);
                if (now < tween.startsAt) continue;
                if (tween.delayed)
                {
                    tween.delayed = false;
                    tween.from = Get(tween.target, tween.mode);
                }
                tween.elapsed = tween.realTime ? now - tween.startsAt : tween.elapsed + Time.deltaTime;
                if (now - tween.startsAt >= tween.duration)
                {
                    // The last step lands exactly on from*(1-c) + to*c, so a linear curve ends exactly on the target.
                    float c = Evaluate(tween.curve, 1);
                    Set(tween.target, tween.mode, tween.from * (1 - c) + tween.to * c, tween.axes);
                    tweens.Remove(tween);
                }
                else
                {
                    float t = Math.Min(tween.elapsed / tween.duration, 1);
                    Set(tween.target, tween.mode, tween.from + (tween.to - tween.from) * Evaluate(tween.curve, t), tween.axes);
                }
            }
        }

        static float Now(bool realTime) => realTime ? Time.realtimeSinceStartup : Time.time;

        static float Evaluate(PRIDALINAnimationCurve curve, float t) => curve == null ? t : curve.Evaluate(t);
    }
}
