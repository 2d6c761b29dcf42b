/*
 * Toggles a chest on tap: Lean Touch's tap event, subscribed in Awake and removed in OnDestroy, is
 * raycast into 2D physics, and a chest hit flips the animator flag and plays a matching sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class ChestController : MonoBehaviour
{
    public Animator m_Animator;
    private bool _IsChestOpen = false;


    private void Awake()
    {
        Lean.Touch.LeanTouch.OnFingerTap += OnFingerTap;
    }
    private void OnDestroy()
    {
        Lean.Touch.LeanTouch.OnFingerTap -= OnFingerTap;
    }

    private void OnFingerTap(Lean.Touch.LeanFinger finger)
    {
        var ray = Camera.main.ScreenPointToRay(finger.ScreenPosition);
        var hit = Physics2D.GetRayIntersection(ray, Mathf.Infinity);

        // Counts only taps hitting a Chest-layer collider while the pointer is not over UI.
        if (hit.collider != null && hit.collider.gameObject.layer == LayerMask.NameToLayer("Chest") && !EventSystem.current.IsPointerOverGameObject())
        {
            ChangeChestState(!_IsChestOpen);

            // Checked after the toggle, so the new state picks the sound.
            if (_IsChestOpen)
            {
                GameManager.Instance.AudioManager.PlayOneShot(AudioManager.Sound.ChestOpen);
            }
            else { GameManager.Instance.AudioManager.PlayOneShot(AudioManager.Sound.ChestClose); }
        }
    }

    public void ChangeChestState(bool open)
    {
        if (_IsChestOpen != open)
        {
            _IsChestOpen = open;
            m_Animator.SetBool("chest_open", _IsChestOpen);
        }
    }
}
