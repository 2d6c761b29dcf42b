using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the DressUp scene. At start each wardrobe selector is filled with the selected character's
/// costumes for its slot. A swipe that begins on a selector's swipe area goes to that selector. The
/// selectors and their buttons are children of this controller.
/// </summary>
public class DressUpController : BaseController
{
    public SyteraCharacterController m_SelectedCharacter;

    [SerializeField]
    WardrobeSelector m_HatSelector;

    [SerializeField]
    WardrobeSelector m_AccSelector;

    [SerializeField]
    WardrobeSelector m_BodySelector;

    /// <summary>
    /// For example frd, hat and unicorn give "frd_hat_unicorn".
    /// </summary>
    public static string GenerateCostumeString(SyteraCharacterController.Character character, WardrobeSelector.Slot slot, WardrobeSelector.Costumes costume)
    {
        return character + "_" + slot + "_" + costume;
    }

    void Start()
    {
        m_HatSelector.FillSelection(m_SelectedCharacter, m_SelectedCharacter.m_HatCostumes);
        m_AccSelector.FillSelection(m_SelectedCharacter, m_SelectedCharacter.m_AccCostumes);
        m_BodySelector.FillSelection(m_SelectedCharacter, m_SelectedCharacter.m_BodyCostumes);
    }

    protected override void OnFingerSwipe(Lean.Touch.LeanFinger finger)
    {
        var hit = Physics2D.GetRayIntersection(Camera.main.ScreenPointToRay(finger.StartScreenPosition), Mathf.Infinity);
        if (hit.collider != null)
        {
            var selector = hit.collider.GetComponentInParent<WardrobeSelector>();
            if (selector != null)
            {
                selector.HandleSwipe(finger.SwipeScreenDelta);
            }
        }
    }

    /// <summary>
    /// After a user's change the wardrobe's buttons take no clicks until the character's change
    /// animation has played. An init change blocks nothing.
    /// </summary>
    public void DisableButtons(bool init)
    {
        if (!init)
        {
            StartCoroutine(CoDisableButtons(GetAnimationLength(m_SelectedCharacter.GetComponent<Animator>(), "change")));
        }
    }

    IEnumerator CoDisableButtons(float duration)
    {
        var buttons = GetComponentsInChildren<Button>();
        foreach (var b in buttons)
        {
            b.interactable = false;
        }

        yield return new WaitForSeconds(duration);

        foreach (var b in buttons)
        {
            b.interactable = true;
        }
    }
}
