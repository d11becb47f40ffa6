/*
 * Starts a super slash. It drains the super meter from 99 to 0 and marks it draining, and raises
 * the slash limits to 9999 for the scaled duration. It then ends the super through PowerUpManager
 * and restores the base slash limits.
 */
using DG.Tweening;
using UnityEngine;

public class SuperSlashBuff : Buff
{
    public override Sequence Activate( float durationModifier )
    {
        ApplyUpgradeValuesFromKey();

        SlashBehaviour slashBehaviour = FindObjectOfType<SlashBehaviour>();
        // Unlike the other lookups, PowerUpManager is read from this same object, and it is used
        // only when the sequence completes.
        PowerUpManager pm = GetComponent<PowerUpManager>();
        PlayerController player = FindObjectOfType<PlayerController>();
        // With duration 8 and modifier 1.5, the meter empties at 8 s while the super ends at 12 s.
        float newDuration = durationModifier * duration;
        SuperSystemScript theSuperSystem = FindObjectOfType<SuperSystemScript>();
        // Takes the meter over from any pending meter tween, starts it at 99 and drains it to 0
        // over the unmodified duration, under the id AddMeter completes.
        theSuperSystem.KillMeterTweens();
        theSuperSystem.currentMeter = 99;

        DOTween.To( () => theSuperSystem.currentMeter, x => theSuperSystem.currentMeter = x, 0, duration ).SetId("Supertweenbacklog");

        // While IsDraining is true, AddMeter ignores kills, so the drain is not refilled until
        // completion.
        return DOTween.Sequence()
            .AppendCallback( () => { theSuperSystem.IsDraining = true; player.currentPlayerState.maxSlashes = slashBehaviour.maxSlashes = 9999; player.currentPlayerState.availableSlashes = slashBehaviour.availableSlashes = slashBehaviour.maxSlashes; } )
            .AppendInterval( newDuration )
            .OnComplete( () => { theSuperSystem.IsDraining = false; pm.terminateSuperSlash(); slashBehaviour.availableSlashes = player.currentPlayerState.availableSlashes = slashBehaviour.maxSlashes = player.currentPlayerState.maxSlashes = player.basePlayerState.maxSlashes; } );
    }
}
