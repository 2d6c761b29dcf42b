/*
 * Makes the serialized camera draw into a screen-sized render texture that the RawImage on this
 * object displays.
 */
using UnityEngine;

public class CharacterRenderTextureHandler : MonoBehaviour
{
    [SerializeField] private Camera m_CharacterCamera;
    private RenderTexture _renderTexture;

    void Start()
    {
        UnityEngine.UI.RawImage img = GetComponent<UnityEngine.UI.RawImage>();

        // The size uses the screen dimensions read at Start, with a 24-bit depth buffer.
        RenderTexture rt = new RenderTexture(Screen.width, Screen.height, 24);
        
        img.texture = rt;
        
        m_CharacterCamera.targetTexture = rt;
        _renderTexture = rt;
    }

    void OnDestroy()
    {
        // Frees the texture made at Start, which nothing else releases.
        _renderTexture.Release();
    }
}
