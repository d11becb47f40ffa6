using UnityEngine;
using UnityEngine.UI;


public class QuestPanelActivate : MonoBehaviour
{
    public GameObject QuestPanel;

    // Start is called before the first frame update
    void Start()
    {
        // The quest panel starts hidden whatever its scene state, so the first trigger call shows
        // it.
        QuestPanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void triggerQuestPanel()
    {
        QuestPanel.SetActive(!QuestPanel.activeSelf);
    }
}
