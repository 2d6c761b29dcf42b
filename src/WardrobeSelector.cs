/*
 * Cycles through costume choices for one slot of a character. FillSelection builds the list of
 * costume strings, with standard first and then the given costumes. It restores the index saved in
 * PlayerPrefs and calls Init, which applies the current choice. IncreaseSelection and
 * DecreaseSelection wrap around the list, and HandleSwipe calls them when a horizontal swipe
 * reaches m_SwipeThreshold. SetSelection applies the chosen string to the DressUpController's
 * selected character. Except during Init, it also spawns a short-lived dust effect for that
 * character.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WardrobeSelector : MonoBehaviour
{
    [SerializeField]
    int m_CurrentSelection = 0;

    [SerializeField]
    Slot m_Slot;

    private SyteraCharacterController m_Character;

    public Costumes m_CurrentCostume
    {
        get
        {
            return _CurrentCostume;
        }

        private set
        {
            _CurrentCostume = value;
        }
    }

    /// <summary>
    /// Costume strings from DressUpController.GenerateCostumeString, compared against the value
    /// saved in PlayerPrefs.
    /// </summary>
    List<string> m_Selection = new List<string>();

    public GameObject m_FreddiePixxyDust;
    public GameObject m_BonniePixxyDust;
    public GameObject m_KittyPixxyDust;
    public GameObject m_DoodiePixxyDust;

    [SerializeField]
    private Collider2D m_SwipeArea;

    private Costumes _CurrentCostume;

    /// <summary>
    /// Minimum horizontal swipe distance, in the units of swipeDelta, needed for HandleSwipe to
    /// change the selection.
    /// </summary>
    [SerializeField]
    private float m_SwipeThreshold = 100f;

    public void FillSelection(SyteraCharacterController character, List<Costumes> selection)
    {
        m_Selection.Clear();
        m_Character = character;
        var newItems = new List<string>();

        for (int i = 0; i < selection.Count; i++)
        {
            newItems.Add(DressUpController.GenerateCostumeString(character.m_Character, m_Slot, selection[i]));
        }

        // Standard is added first whatever the given list holds, so an empty list still yields one
        // item. If the list also contains standard, it appears twice.
        m_Selection.Add(DressUpController.GenerateCostumeString(m_Character.m_Character, m_Slot, Costumes.standard));
        m_Selection.AddRange(newItems);

        m_CurrentSelection = 0;

        for (int i = 0; i < m_Selection.Count; i++)
        {
            // The saved key is character + "_" + slot. With no matching entry or no key, the index
            // stays 0. With duplicate matches, the last one wins because the loop does not break.
            if (m_Selection[i] == PlayerPrefs.GetString(m_Character.m_Character.ToString()+"_"+m_Slot.ToString(),string.Empty))
            {
                m_CurrentSelection = i;
            }

        }
        Init();
    }

    public void Init()
    {
        // With one item or none there is nothing to cycle, so every child Button is hidden. Both
        // branches then apply the current item in init mode.
        if (m_Selection.Count <= 1)
        {
            var buttons = GetComponentsInChildren<Button>();
            foreach (var b in buttons)
            {
                b.gameObject.SetActive(false);
            }

            SetSelection(true);
        }
        else
        {
            SetSelection(true);
        }
    }

    public void IncreaseSelection()
    {
        // Wraps around: with 3 items, index 2 goes to 0, and DecreaseSelection from 0 goes to 2.
        // With an empty list, DecreaseSelection sets -1, which SetSelection's empty check keeps
        // from being used.
        if (m_CurrentSelection + 1 < m_Selection.Count)
        {
            m_CurrentSelection++;
        }
        else
        {
            m_CurrentSelection = 0;
        }
        SetSelection();
    }

    public void DecreaseSelection()
    {
        if (m_CurrentSelection - 1 < 0)
        {
            m_CurrentSelection = m_Selection.Count - 1;
        }
        else
        {
            m_CurrentSelection--;
        }
        SetSelection();
    }

    private void SetSelection(bool init = false)
    {
        if (m_Selection.Count == 0)
            return;

        var item = m_Selection[m_CurrentSelection];

        DressUpController dController = null;

        // Without a GameManager, the controller is taken from a parent instead.
        if (GameManager.Instance != null)
        {
            dController = GameManager.Instance.m_DressUpController;
        }
        else
        {
            dController = transform.GetComponentInParent<DressUpController>();
        }

        // The init flag is passed through to SetDressable and DisableButtons. It also makes the
        // dust effect below be skipped.
        dController.m_SelectedCharacter.SetDressable(item, m_Slot, init);
        dController.DisableButtons(init);

        if (!init)
        {
           GameObject dust = null;
           switch (dController.m_SelectedCharacter.m_Character)
            {
                case SyteraCharacterController.Character.frd:
                    dust = m_FreddiePixxyDust;
                    break;
                case SyteraCharacterController.Character.bon:
                    dust = m_BonniePixxyDust;
                    break;
                case SyteraCharacterController.Character.kty:
                    dust = m_KittyPixxyDust;
                    break;
                case SyteraCharacterController.Character.doo:
                    dust = m_DoodiePixxyDust;
                    break;
            }

            if (dust != null)
            {
                // The dust is parented to this selector and destroyed after 2 seconds. Characters
                // other than the four listed get no dust.
                var obj = Instantiate(dust, transform);
                Destroy(obj, 2f);
            }
        }
    }

    internal void HandleSwipe(Vector2 swipeDelta)
    {
        // Both thresholds are inclusive. With the default 100, a delta.x of 100 advances, -100
        // goes back, and anything from -99 to 99 does nothing.
        if (swipeDelta.x >= m_SwipeThreshold)
        {
            IncreaseSelection();
        }

        if (swipeDelta.x <= -m_SwipeThreshold)
        {
            DecreaseSelection();
        }
    }

    public enum Slot
    {
        hat,
        acc,
        body
    }
    public enum Costumes
    {
        standard,
        naked,
        unicorn,
        swimmer,
        knight,
        robin,
        firefighter,
        botanic,
        clown,
        redriding,
        princess,
        suffragette,
        robot,
        witch,
        hippie,
        viking,
        strongman
    }
}
