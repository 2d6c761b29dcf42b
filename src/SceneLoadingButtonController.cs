/*
 * Makes its Button load sceneToLoad through the GameManager's SceneLoadingManager and show the
 * loading screen. When the name is empty, it logs a warning instead.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class SceneLoadingButtonController : MonoBehaviour
{
    [Tooltip("Name of the scene to load, but without prefix")]
    public string sceneToLoad = string.Empty;
    
    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            if (!string.IsNullOrEmpty(sceneToLoad))
            {
                GameManager.Instance.LoadingScreenManager.ShowLoadingScreen();
                GameManager.Instance.SceneLoadingManager.LoadSceneByName(false, sceneToLoad);
            }
            else
            {
                Debug.LogWarning("Scene name is empty in "+gameObject.name);
            }
        });
    }

    private void OnDestroy()
    {
        // Removes every listener on the Button, not only the lambda added in Awake.
        GetComponent<Button>().onClick.RemoveAllListeners();
    }
}
