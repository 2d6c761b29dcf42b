/*
 * Calls AudioManager.StopPlaySFX whenever its animator state is exited, pairing with
 * StartSFXBehaviour.
 */
using UnityEngine;

public class StopSFXBehaviour : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameManager.Instance.AudioManager.StopPlaySFX();
    }
}
