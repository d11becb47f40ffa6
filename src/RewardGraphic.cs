/*
 * Shows its graphic while the saved reward under saveID is 0 and hides it once redeemed. It
 * rechecks whenever RewardPanel raises its static event.
 */
using UnityEngine;

public class RewardGraphic : MonoBehaviour
{
    [SerializeField] GameObject rewardGraphics;
    [Tooltip("Name of reward key in SaveManager.saves")]
    public string saveID = "web";
    // Start is called before the first frame update
    void Start()
    {
        RewardPanel.rewardChangeEvent += OnRewardChange;    
        if (SaveManager.Saves[saveID] != 0)
        {
            rewardGraphics.SetActive(false);
        }
    }

    private void OnDestroy()
    {
        // The event is static, so without this it would keep calling a destroyed object.
        RewardPanel.rewardChangeEvent -= OnRewardChange;

    }
    void OnRewardChange()
    {
        if (SaveManager.Saves[saveID] == 0)
        {
            rewardGraphics.SetActive(true);
        }
        else
        {
            rewardGraphics.SetActive(false);
        }
    }
}
