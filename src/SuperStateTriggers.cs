/*
 * Hides its own object, looks up PowerUpManager to activate the super slash and plays the
 * activation sound.
 */
using UnityEngine;
using WelveDor.Utilities;

public class SuperStateTriggers : MonoBehaviour
{
    public AudioSource SuperActivatedSound;
    private PowerUpManager thePowerUpManager;
    private SuperSystemScript theSuperSystem;
    public void SuperSlashActivate()
    {
        gameObject.SetActive( false );

        thePowerUpManager = FindObjectOfType<PowerUpManager>();
        thePowerUpManager.ActivateSuperSlash();

        SuperActivatedSound.Play();
    }
}
