using UnityEngine;

/// <summary>
/// One in each scene. Gives the other scripts the scene's managers, found on its own object or its
/// children.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    // Set in the DressUp scene only.
    public DressUpController m_DressUpController;

    public AudioManager AudioManager
    {
        get
        {
            return GetComponentInChildren<AudioManager>(true);
        }
    }

    public SceneLoadingManager SceneLoadingManager
    {
        get
        {
            return GetComponentInChildren<SceneLoadingManager>(true);
        }
    }

    public LoadingScreenManager LoadingScreenManager
    {
        get
        {
            return GetComponentInChildren<LoadingScreenManager>(true);
        }
    }
}
