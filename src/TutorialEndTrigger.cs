/*
 * When a collider on a layer in layerMask with the player tag enters this trigger, it runs the
 * player's default death and hides the tutorial and canvas objects. It then stores the tutorial as
 * done in the save data and sets the static ad flag.
 */
using UnityEngine;

using WelveDor.Utilities;

public class TutorialEndTrigger : MonoBehaviour
{
    [SerializeField] LayerMask layerMask;
    [SerializeField,TagSelector] string playerTag;
    [SerializeField] GameObject tutorialObjectToDisable;
    [SerializeField] GameObject CanvasObjectToDisable;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (layerMask.IsInMask(collision.gameObject) && collision.gameObject.CompareTag(playerTag))
        {
            FindObjectOfType<PlayerController>().DefaultDeathImplementation();
            tutorialObjectToDisable.SetActive(false);
            CanvasObjectToDisable.SetActive(false);
            SaveManager.IsTutorialDone.setValue(1);
            SettingsManager.PreventFirstAd = true;
        }
    }
}
