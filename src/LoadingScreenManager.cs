/*
 * Fades every Image under this object in or out by setting its alpha, either instantly or with a
 * 0.5-second eased Pixelplacement tween. ShowLoadingScreen runs its callback once the images are
 * fully opaque, so a caller can start work only when the screen covers the view. HideLoadingScreen
 * has no callback.
 */
using Pixelplacement;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreenManager : MonoBehaviour
{
    [SerializeField]
    private Canvas m_LoadingScreen;

    private List<Image> m_Images;
    
    private void Awake()
    {
        // Collected once in Awake, so Images added later are not faded.
        m_Images = new List<Image>(GetComponentsInChildren<Image>());
    }

    public void ShowLoadingScreen(bool instant = false, Action action = null)
    {
        if (instant)
        {
            foreach (var img in m_Images)
            {
                var color = img.color;
                color.a = 1;
                img.color = color;
            }

            if (action != null)
            {
                action();
            }
        }
        else
        {
            // Tween.Value feeds HandleImage eased values from 0 to 1. The action is the completion
            // callback, so it runs after the fade ends.
            Tween.Value(0f, 1f, HandleImage, 0.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, action);
        }
    }

    public void HideLoadingScreen(bool instant = false)
    {
        if (instant)
        {
            foreach (var img in m_Images)
            {
                var color = img.color;
                color.a = 0;
                img.color = color;
            }
        }
        else
        {
            Tween.Value(1f, 0f, HandleImage, 0.5f, 0f, Tween.EaseInOut, Tween.LoopType.None, null, null);
        }
    }

    /// <summary>
    /// Applies the same alpha to every image and keeps each one's RGB.
    /// </summary>
    private void HandleImage(float value)
    {
        foreach (var img in m_Images)
        {
            var color = img.color;
            color.a = value;
            img.color = color;
        }
    }
}
