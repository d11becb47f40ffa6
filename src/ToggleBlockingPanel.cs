/*
 * While enabled, places the panel just before this object among its siblings, and resets it on
 * disable.
 */
using UnityEngine;

public class ToggleBlockingPanel : MonoBehaviour
{
    public GameObject BlockingPanel;

    private void OnEnable()
    {
        int siblingIndex = transform.GetSiblingIndex();
        // At index 0 there is no earlier slot, so the panel is not moved.
        if (siblingIndex != 0)
        {
            BlockingPanel.transform.SetSiblingIndex(siblingIndex - 1);
        }
        BlockingPanel.SetActive(true);
    }

    private void OnDisable()
    {
        BlockingPanel.transform.SetAsFirstSibling();
        BlockingPanel.SetActive(false);
    }
}
