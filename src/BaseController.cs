/*
 * Gives derived controllers Lean Touch finger callbacks and a helper that finds an animation
 * clip's length. The handlers subscribe while the component is enabled and unsubscribe when it is
 * disabled. Derived classes override the empty virtual handlers they need.
 */
using UnityEngine;

public class BaseController : MonoBehaviour
{
    /// <summary>
    /// Overrides must call base.OnEnable and base.OnDisable, or the handlers are never attached or
    /// stay attached after disable.
    /// </summary>
    protected virtual void OnEnable()
    {
        Lean.Touch.LeanTouch.OnFingerDown += OnFingerDown;
        Lean.Touch.LeanTouch.OnFingerDrag += OnFingerDrag;
        Lean.Touch.LeanTouch.OnFingerUp += OnFingerUp;
        Lean.Touch.LeanTouch.OnFingerTap += OnFingerTap;
        Lean.Touch.LeanTouch.OnFingerSwipe += OnFingerSwipe;
    }

    protected virtual void OnDisable()
    {
        Lean.Touch.LeanTouch.OnFingerDown -= OnFingerDown;
        Lean.Touch.LeanTouch.OnFingerDrag -= OnFingerDrag;
        Lean.Touch.LeanTouch.OnFingerUp -= OnFingerUp;
        Lean.Touch.LeanTouch.OnFingerTap -= OnFingerTap;
        Lean.Touch.LeanTouch.OnFingerSwipe -= OnFingerSwipe;
    }

    protected virtual void OnFingerDrag(Lean.Touch.LeanFinger finger)
    {
    }

    protected virtual void OnFingerDown(Lean.Touch.LeanFinger finger)
    {
    }
    
    protected virtual void OnFingerUp(Lean.Touch.LeanFinger finger)
    {
    }

    // Called when a finger quickly taps and releases the screen (Swipe won't call this)
    protected virtual void OnFingerTap(Lean.Touch.LeanFinger finger)
    {
    }

    // called when finger swipes
    protected virtual void OnFingerSwipe(Lean.Touch.LeanFinger finger)
    {
    }

    /// <summary>
    /// An exact name match is tried first and the last such clip wins. A clip length of 0 then
    /// triggers a substring search. For example, with clips "Idle" and "Walk_Fast", the name "Walk"
    /// has no exact match and returns Walk_Fast's length. The default "" is contained in every
    /// name, so it returns the last clip's length. The method returns 0 when no clip matches.
    /// </summary>
    protected float GetAnimationLength(Animator anim, string name = "")
    {
        AnimationClip[] clips = anim.runtimeAnimatorController.animationClips;

        float toReturn = 0;

        for (int i = 0; i < clips.Length; i++)
        {
            if (clips[i].name == name)
            {
                AnimationClip c = clips[i];
                if (c != null)
                {
                    toReturn = c.length;
                    Debug.Log("Animation:" + c.name + ":" + toReturn);
                }
            }
        }

        if (toReturn == 0)
        {
            for (int i = 0; i < clips.Length; i++)
            {
                if (clips[i].name.Contains(name))
                {
                    AnimationClip c = clips[i];
                    if (c != null)
                    {
                        toReturn = c.length;
                        Debug.Log("Animation:" + c.name + ":" + toReturn);
                    }
                }
            }
        }

        return toReturn;
    }
}
