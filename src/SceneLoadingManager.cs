/*
 * Loads a scene asynchronously behind the loading screen. LoadSceneByName stores the name,
 * subscribes to sceneLoaded and starts the fade-in, whose completion callback, LoadScene, begins
 * the load. OnSceneLoaded then fades the screen out and unsubscribes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoadingManager : MonoBehaviour
{
    /// <summary>
    /// Held until the fade-in completes, so a later call made before then replaces it.
    /// </summary>
    private string _SceneToLoad;

    public void LoadSceneByName(bool instantLoadingScreen, string sceneName)
    {
        _SceneToLoad = sceneName;
        SceneManager.sceneLoaded += OnSceneLoaded;

        GameManager.Instance.LoadingScreenManager.ShowLoadingScreen(instantLoadingScreen, LoadScene);

        GameManager.Instance.AudioManager.StopPlaySFX();
    }

    private void LoadScene()
    {
        SceneManager.LoadSceneAsync(_SceneToLoad);
    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        GameManager.Instance.LoadingScreenManager.HideLoadingScreen();
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }
}
