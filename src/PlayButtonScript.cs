/*
 * Loads the "DressUp" scene through the GameManager's SceneLoadingManager with a faded loading
 * screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayButtonScript : MonoBehaviour {

    public void StartGame()
    {
        GameManager.Instance.SceneLoadingManager.LoadSceneByName(false, "DressUp");
    }
}
