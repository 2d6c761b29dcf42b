/*
 * Connects two SettingsToggleController switches to the AudioManager, one for sound effects and
 * one for music. The left position mutes and the right position unmutes.
 */
using UnityEngine;
using UnityEngine.Events;

public class SettingsButtonController : MonoBehaviour
{
    [SerializeField]
    SettingsToggleController m_SoundButton;

    [SerializeField]
    SettingsToggleController m_MusicButton;

    private void Awake()
    {
        m_SoundButton.leftEvent.AddListener(() =>
        {
            GameManager.Instance.AudioManager.SetMuteSFX(true);
        });
        m_SoundButton.rightEvent.AddListener(() =>
        {
            GameManager.Instance.AudioManager.SetMuteSFX(false);
        });

        m_MusicButton.leftEvent.AddListener(() =>
        {
            GameManager.Instance.AudioManager.SetMuteMusic(true);
        });
        m_MusicButton.rightEvent.AddListener(() =>
        {
            GameManager.Instance.AudioManager.SetMuteMusic(false);
        });

        // Init must come after the AddListener calls. It fires the left or right event for the
        // stored setting, which applies the saved mute state at startup.
        m_SoundButton.Init();
        m_MusicButton.Init();
    }

    private void OnDestroy()
    {
        // Clears every listener on these events, including any added elsewhere.
        m_SoundButton.leftEvent.RemoveAllListeners();
        m_SoundButton.rightEvent.RemoveAllListeners();
        m_MusicButton.leftEvent.RemoveAllListeners();
        m_MusicButton.rightEvent.RemoveAllListeners();
    }
}
