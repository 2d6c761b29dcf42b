/*
 * Click handler that waits 0.1 seconds, then activates m_InfoPage and deactivates
 * m_CurrentInfoPage to switch between two page objects. Either page may be null, and a null page
 * is skipped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OpenInfoPage : MonoBehaviour
{
    public GameObject m_CurrentInfoPage;

    public GameObject m_InfoPage;

    private Button button;

    private void Awake()
    {
        // Expects a Button on the same object. The listener is removed again in OnDestroy.
        button = GetComponent<Button>();
        button.onClick.AddListener(OnButtonClicked);
    }

    private void OnDestroy()
    {
        button.onClick.RemoveListener(OnButtonClicked);
    }

    public void OnButtonClicked()
    {
        StartCoroutine(CoOnButtonClickedDelayed());
    }

    private IEnumerator CoOnButtonClickedDelayed()
    {
        yield return new WaitForSeconds(0.1f);

        if (m_InfoPage != null)
        {
            m_InfoPage.SetActive(true);
        }

        if (m_CurrentInfoPage != null)
        {
            m_CurrentInfoPage.SetActive(false);
        }
    }
}
