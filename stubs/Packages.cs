// Small working replacements for the asset-store packages that the game uses: Pixelplacement's
// Tween, Lean Touch, I2 Localization and Spine's SkeletonPartsRenderer (a plain stand-in for a
// renderer). Only what the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Pixelplacement
{
    public static class Tween
    {
        public enum LoopType
        {
            None
        }

        public static Func<float, float> EaseLinear => t => t;
        public static Func<float, float> EaseInOut => t => t * t * (3 - 2 * t);

        // After the delay, the callback gets the eased value each frame and endValue at the end;
        // then completeCallback runs. A tween outlives a scene load.
        public static void Value(float startValue, float endValue, Action<float> valueUpdatedCallback, float duration, float delay, Func<float, float> easeCurve, LoopType loop, Action startCallback, Action completeCallback) =>
            Player.StartRoutine(Run(startValue, endValue, valueUpdatedCallback, duration, delay, easeCurve, startCallback, completeCallback), null);

        static IEnumerator Run(float from, float to, Action<float> update, float duration, float delay, Func<float, float> ease, Action start, Action complete)
        {
            if (delay > 0)
                yield return new WaitForSeconds(delay);
            start?.Invoke();
            for (float t = 0; t < duration; t += Time.deltaTime)
            {
                update(from + (to - from) * ease(t / duration));
                yield return null;
            }
            update(to);
            complete?.Invoke();
        }
    }
}

namespace Lean.Touch
{
    public class LeanFinger
    {
        public Vector2 StartScreenPosition, ScreenPosition;
        public Vector2 SwipeScreenDelta => ScreenPosition - StartScreenPosition;
    }

    public static class LeanTouch
    {
        // A finger that moves this many pixels or more swipes instead of tapping.
        const float SwipeThreshold = 50;

        public static event Action<LeanFinger> OnFingerDown, OnFingerDrag, OnFingerUp, OnFingerTap, OnFingerSwipe;

        // A press that the host delivers, from one screen point to another.
        public static void Press(Vector2 from, Vector2 to)
        {
            var finger = new LeanFinger { StartScreenPosition = from, ScreenPosition = from };
            OnFingerDown?.Invoke(finger);
            finger.ScreenPosition = to;
            if (finger.SwipeScreenDelta.magnitude > 0)
                OnFingerDrag?.Invoke(finger);
            OnFingerUp?.Invoke(finger);
            if (finger.SwipeScreenDelta.magnitude < SwipeThreshold)
                OnFingerTap?.Invoke(finger);
            else
                OnFingerSwipe?.Invoke(finger);
        }
    }
}

namespace I2.Loc
{
    // Terms from the game's I2Languages.csv: a key, then a column a language. The current language
    // is the system's, where the file has it, else the first.
    public static class LocalizationManager
    {
        static Dictionary<string, string> _terms;

        public static void InitializeIfNeeded()
        {
            if (_terms != null)
                return;
            var rows = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "I2Languages.csv")).Select(l => l.Split(',')).ToList();
            int column = Math.Max(1, Array.IndexOf(rows[0], CultureInfo.CurrentUICulture.TwoLetterISOLanguageName));
            _terms = rows.Skip(1).ToDictionary(r => r[0], r => r[column]);
        }

        // Empty for an unknown key.
        public static string GetTranslation(string Term)
        {
            InitializeIfNeeded();
            return _terms.TryGetValue(Term, out var text) ? text : string.Empty;
        }
    }
}

namespace Spine.Unity.Modules
{
    [RequireComponent(typeof(MeshRenderer))]
    public class SkeletonPartsRenderer : MonoBehaviour
    {
        public MeshRenderer MeshRenderer => GetComponent<MeshRenderer>();
    }
}
