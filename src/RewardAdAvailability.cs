/*
 * Holds a flag saying whether the reward ad may be offered; Start sets it true, and only
 * isAvailable changes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardAdAvailability : MonoBehaviour
{
  private bool AvailabilityState;

  void Start()
  {
    AvailabilityState = true;
  }

  public void isAvailable(bool setState)
  {
    AvailabilityState = setState;
  }

  public bool checkAvailablity()
  {
    return AvailabilityState;
  }

  // Update is called once per frame
  void Update()
  {

  }
}
