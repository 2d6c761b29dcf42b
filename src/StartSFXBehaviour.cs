/*
 * Calls AudioManager.StartPlaySFX with m_Sound when its animator state is entered.
 * StopSFXBehaviour calls StopPlaySFX on exit.
 */
using UnityEngine;

public class StartSFXBehaviour : StateMachineBehaviour
{
    [SerializeField]
    private AudioManager.Sound m_Sound;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameManager.Instance.AudioManager.StartPlaySFX(m_Sound);
    }
}
