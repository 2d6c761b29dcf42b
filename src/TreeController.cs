/*
 * Starts the idle animation at a random point and, on each tap, casts a 2D ray from the main
 * camera; a hit collider on the "Trees" layer, with no UI under the pointer, gets its tap trigger
 * and a sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using Lean.Touch;

public class TreeController : MonoBehaviour {
    private Vector2 m_StartDelayRange = new Vector2 (0f, 1f);

    private void Awake () {
        // A random normalized start time keeps trees' idle loops out of step.
        GetComponent<Animator> ().Play ("tree_idle", 0, Random.Range (m_StartDelayRange.x, m_StartDelayRange.y));
        LeanTouch.OnFingerTap += OnFingerTap;

    }
    private void OnDestroy () {
        // Unsubscribing keeps the static event from calling into a destroyed object.
        LeanTouch.OnFingerTap -= OnFingerTap;
    }
    private void OnFingerTap (LeanFinger finger) {
        Ray ray = Camera.main.ScreenPointToRay (finger.ScreenPosition);
        RaycastHit2D hit = Physics2D.GetRayIntersection (ray, Mathf.Infinity);
        if (hit.collider != null) {
            if (hit.collider.gameObject.layer == LayerMask.NameToLayer ("Trees")
            && !EventSystem.current.IsPointerOverGameObject ()) {
                hit.collider.GetComponent<Animator> ().SetTrigger ("tree_tap");
                GameManager.Instance.AudioManager.PlayOneShot (AudioManager.Sound.TreeTap);
            }
        }
    }
}
