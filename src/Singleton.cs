/*
 * Generic lazy accessor. Instance returns the cached T, or searches the loaded scenes with
 * FindObjectOfType on first use or after the cached object was destroyed. When no instance exists,
 * it logs a warning and returns null.
 */
using UnityEngine;

public class Singleton<T>  : MonoBehaviour where T : MonoBehaviour {

    protected static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
                if (instance == null)
                {
                    Debug.LogWarning("An instance of " + typeof(T) + " is needed in the scene, but there is none.");
                }
            }

            return instance;
        }
    }
}
