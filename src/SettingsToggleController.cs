/*
 * Two-position switch whose state is kept in PlayerPrefs under playerPrefsKey, as 1 for left and 0
 * for right. Init and ToggleIsLeft both go through UpdateIsLeft. UpdateIsLeft saves the value,
 * plays a click, fires leftEvent or rightEvent, and sets the animator's IS_LEFT bool.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Animator))]
public class SettingsToggleController : MonoBehaviour
{
    public string playerPrefsKey;
    public UnityEvent leftEvent;
    public UnityEvent rightEvent;

    private Animator animator;

    private bool _isLeft;
    public bool defaultIsLeft = true;
    
    /// <summary>
    /// A missing key reads as defaultIsLeft. Any stored value other than 1 counts as right.
    /// </summary>
    public bool IsLeft
    {
        get
        {
            int defaultVal = 0;
            if (defaultIsLeft)
                defaultVal = 1;
            return PlayerPrefs.GetInt(playerPrefsKey, defaultVal) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(playerPrefsKey, value ? 1 : 0);
        }
    }

    public void Init()
    {
        // Init must run before ToggleIsLeft, because the animator is cached only here.
        animator = GetComponent<Animator>();
        UpdateIsLeft(IsLeft);
    }

    public void ToggleIsLeft()
    {
        UpdateIsLeft(!IsLeft);
    }

    private void UpdateIsLeft(bool newIsLeft)
    {
        IsLeft = newIsLeft;
        // This also plays during Init, so every call produces a click.
        GameManager.Instance.AudioManager.PlayOneShot(AudioManager.Sound.ButtonClick);
        if (newIsLeft)
        {
            leftEvent.Invoke();
        }
        else
        {
            rightEvent.Invoke();
        }
        animator.SetBool("IS_LEFT", IsLeft);
    }
}
