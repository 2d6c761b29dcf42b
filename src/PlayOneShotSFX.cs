/*
 * Animator state behaviour that plays m_Sound once through the AudioManager each time its state is
 * entered. It does nothing when no GameManager exists.
 */
using UnityEngine;

public class PlayOneShotSFX : StateMachineBehaviour
{
    [SerializeField]
    private AudioManager.Sound m_Sound;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (GameManager.Instance != null)
        {
            GameManager.Instance.AudioManager.PlayOneShot(m_Sound);
        }
    }
}
