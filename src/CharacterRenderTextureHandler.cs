using UnityEngine;

public class CharacterRenderTextureHandler : MonoBehaviour
{
    [SerializeField] private Camera m_CharacterCamera;

    void Start()
    {
        UnityEngine.UI.RawImage img = GetComponent<UnityEngine.UI.RawImage>();

        // Sized to the screen at Start, with a 24-bit depth buffer.
        RenderTexture rt = new RenderTexture(Screen.width, Screen.height, 24);
        
        img.texture = rt;
        
        m_CharacterCamera.targetTexture = rt;
    }
}
