using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A dress-up character. It wears one item a slot and saves it under "&lt;character&gt;_&lt;slot&gt;",
/// where WardrobeSelector.FillSelection reads it back. The costumes it has for each slot are scene
/// data; the standard one is always there.
/// </summary>
[RequireComponent(typeof(Animator))]
public class SyteraCharacterController : MonoBehaviour
{
    public Character m_Character;

    public List<WardrobeSelector.Costumes> m_HatCostumes = new List<WardrobeSelector.Costumes>();
    public List<WardrobeSelector.Costumes> m_AccCostumes = new List<WardrobeSelector.Costumes>();
    public List<WardrobeSelector.Costumes> m_BodyCostumes = new List<WardrobeSelector.Costumes>();

    Dictionary<WardrobeSelector.Slot, string> _Dressables = new Dictionary<WardrobeSelector.Slot, string>();

    /// <summary>
    /// A user's change (init false) plays the "change" animation.
    /// </summary>
    public void SetDressable(string item, WardrobeSelector.Slot slot, bool init)
    {
        _Dressables[slot] = item;
        PlayerPrefs.SetString(m_Character.ToString() + "_" + slot.ToString(), item);
        Debug.Log(m_Character + " wears " + string.Join(", ", _Dressables.Values));

        if (!init)
        {
            GetComponent<Animator>().SetTrigger("change");
        }
    }

    public enum Character
    {
        frd,
        bon,
        kty,
        doo
    }
}
