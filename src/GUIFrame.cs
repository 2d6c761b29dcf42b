/*
 * Shows and hides a UI panel made of a child CanvasGroup and a list of Animators, whose "SHOW"
 * bool drives the open and close animations. Awake caches the CanvasGroup. Start stretches it to
 * its parent and then either shows the frame or hides it instantly. Show, Hide, HideInstant and
 * ToggleShowHide all check the IsShown flag first, so a repeated call does nothing. Hide lets the
 * close animation finish before deactivating, using a coroutine that watches one animator, while
 * HideInstant deactivates at once. OnFrameShow and OnFrameHide fire on each real state change,
 * before the visuals are updated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[SelectionBase]
public class GUIFrame : MonoBehaviour
{
    /// <summary>
    /// Animators whose layer-0 "SHOW" bool is set on show and hide. Show loops over this list with
    /// no null check, so it must be assigned.
    /// </summary>
    public List<Animator> animators;

    public CanvasGroup CanvasGroup { get; private set; }
    /// <summary>
    /// Both events start with empty delegates, so Invoke works without a null check even when
    /// nothing has subscribed.
    /// </summary>
    public event Action OnFrameShow = delegate { };
    public event Action OnFrameHide = delegate { };



    /// <summary>
    /// Read in Start to choose between Show and HideInstant.
    /// </summary>
    public bool showAtStart;

    bool _isShown;

    public bool IsShown
    {
        get
        {
            return _isShown;
        }
        private set
        {
            _isShown = value;
        }
    }

    public virtual void Awake()
    {
        // The true argument includes inactive children, because the group's object is deactivated
        // whenever the frame is hidden.
        CanvasGroup = GetComponentInChildren<CanvasGroup>(true);
    }

    /// <summary>
    /// Returns true when any animator's current layer-0 state has normalizedTime below 1 and it is
    /// not in a transition. A null or empty list returns false.
    /// </summary>
    public bool IsAnimationPlaying()
    {
        if (animators != null && animators.Count > 0)
        {
            foreach (var animator in animators)
            {
                if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f &&
                    animator.IsInTransition(0) == false)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public virtual void Start ()
    {
        //make sure transform is fitting perfectly good to screen limitations
        //for notch devices this is very important

	    if (CanvasGroup != null)
	    {
	        // Zero offsets make the rect fill its parent's anchors exactly.
	        RectTransform canvasGroupRt = CanvasGroup.GetComponent<RectTransform>();
	        canvasGroupRt.offsetMin = Vector2.zero;
	        canvasGroupRt.offsetMax = Vector2.zero;
	    }
	    else
	    {
	        Debug.LogError("No Canvas Group found in children of "+gameObject.name);
	    }

        // _isShown starts false, so HideInstant does nothing here because its IsShown check fails.
        // A frame not shown at start keeps whatever active state its CanvasGroup had in the scene.
        if (showAtStart)
        {
            Show();
        }
        else
        {
            HideInstant();
        }

	}

    public virtual void Show()
    {
        if (!IsShown)
        {
            IsShown = true;

            // Listeners run before the group is activated and before the animators are set.
            OnFrameShow.Invoke();

            if (CanvasGroup.gameObject != null)
                CanvasGroup.gameObject.SetActive(true);

            CanvasGroup.interactable = true;

            // An animator that is not yet initialized is skipped with a warning and does not
            // receive this SHOW.
            foreach (var animator in animators)
            {
                if (animator.isInitialized)
                {
                    animator.SetBool("SHOW", true);
                }
                else
                {
                    Debug.LogWarning("Animator is not initialized");
                }
            }
        }
    }
    
    public virtual void ToggleShowHide()
    {
        if (IsShown)
        {
            Hide();
        }
        else
        {
            Show();
        }
    }

    public virtual void HideInstant()
    {
        if (IsShown)
        {
            IsShown = false;

            OnFrameHide.Invoke();

            // Unlike Hide, this clears SHOW and deactivates the group immediately, without waiting
            // for any close animation.
            if (animators != null)
            {
                foreach (var a in animators)
                {
                    if (a != null)
                    {
                        a.SetBool("SHOW", false);
                    }
                }
            }
            if (CanvasGroup != null)
            {
                CanvasGroup.gameObject.SetActive(false);            
            }
        }
    }

    public virtual void Hide()
    {
        if (IsShown)
        {
            IsShown = false;

            OnFrameHide.Invoke();

            // Only the first initialized animator gets the coroutine, and its CLOSING state
            // decides when the whole group is deactivated. If no animator is initialized, no
            // coroutine starts and the group stays active. With no animators at all, the group is
            // deactivated at once.
            if (animators != null && animators.Count > 0)
            {
                bool coroutineCalled = false;

                foreach (var a in animators)
                {
                    if (a.isInitialized)
                    {
                        a.SetBool("SHOW", false);
                        if (coroutineCalled == false)
                        {
                            StartCoroutine(DisableCanvasGroupDelayed(a));
                            coroutineCalled = true;
                        }
                    }
                }
            }
            else
            {
                if (CanvasGroup != null)
                {
                    CanvasGroup.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Makes the group non-interactable at once. Then, at the end of each frame, it checks whether
    /// animator a is out of transition in a state named "CLOSING" with normalizedTime above 1. If
    /// SHOW becomes true again meanwhile, the loop ends and the group is left active. While the
    /// group's object is inactive, neither check runs and the loop keeps waiting.
    /// </summary>
    IEnumerator DisableCanvasGroupDelayed(Animator a)
    {
        CanvasGroup.interactable = false;

        var closedStateReached = false;
        var stillWantToClose = true;
        while (!closedStateReached && stillWantToClose)
        {
            if (CanvasGroup.gameObject.activeSelf)
            {
                if (!a.IsInTransition(0))
                {
                    closedStateReached = a.GetCurrentAnimatorStateInfo(0).normalizedTime > 1f && a.GetCurrentAnimatorStateInfo(0).IsName("CLOSING");
                }

                stillWantToClose = !a.GetBool("SHOW");
            }

            yield return new WaitForEndOfFrame();
        }

        if (stillWantToClose)
        {
            CanvasGroup.gameObject.SetActive(false);
        }
    }
}
