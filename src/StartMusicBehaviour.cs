/*
 * Animator state behaviour that starts m_Music through the AudioManager each time its state is
 * entered. Leaving the state does nothing, and unlike PlayOneShotSFX it does not check for a
 * missing GameManager.
 */
using UnityEngine;

public class StartMusicBehaviour : StateMachineBehaviour
{
    [SerializeField]
    private AudioManager.Music m_Music;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameManager.Instance.AudioManager.PlayMusic(m_Music);
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
}
