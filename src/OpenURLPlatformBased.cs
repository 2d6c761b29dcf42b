using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class OpenURLPlatformBased : MonoBehaviour
{
    private Button button;

    public string urlLocaKeyAndroid = string.Empty;
    public string urlLocaKeyIOS = string.Empty;

    private void Awake()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(OnButtonClicked);

        // Loads translations so the first lookup finds them.
        LocalizationManager.InitializeIfNeeded();
    }

    private void OnDestroy()
    {
        button.onClick.RemoveListener(OnButtonClicked);
    }

    private void OnButtonClicked()
    {
        // The platform's key goes through I2 Localization, so the link follows the current
        // language. An empty translation opens nothing.
        var key = Application.platform == RuntimePlatform.IPhonePlayer ? urlLocaKeyIOS : urlLocaKeyAndroid;
        var url = LocalizationManager.GetTranslation(key);
        if (!string.IsNullOrEmpty(url))
        {
            Application.OpenURL(url);
        }
    }
}
