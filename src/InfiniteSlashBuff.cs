/*
 * Power-up that, for the scaled duration, hides the slash toggle and raises both the slash
 * behaviour's and the player state's slash limits to 9999. Afterwards it restores the player's
 * base maximum and refills slashes.
 */
using DG.Tweening;
using UnityEngine;

public class InfiniteSlashBuff : Buff
{
    public override Sequence Activate( float durationModifier )
    {
        ApplyUpgradeValuesFromKey();

        GameManager gameManager = GameManager.Instance;
        SlashBehaviour slashBehaviour = FindObjectOfType<SlashBehaviour>();
        PlayerController player = FindObjectOfType<PlayerController>();
        float newDuration = durationModifier * duration;

        return DOTween.Sequence()
            .AppendCallback( () => {
                slashBehaviour.slashtoggle.SetActive( false );
                // The chained assignments keep SlashBehaviour and the player state at the same
                // values; available slashes are then filled to the new maximum.
                player.currentPlayerState.maxSlashes = slashBehaviour.maxSlashes = 9999;
                player.currentPlayerState.availableSlashes = slashBehaviour.availableSlashes = slashBehaviour.maxSlashes;
            } )
            .AppendInterval( newDuration )
            .OnComplete( () => {
                // On completion, both maxima return to basePlayerState.maxSlashes, available
                // slashes are set to that maximum, and ResetSlash receives it.
                slashBehaviour.maxSlashes = player.currentPlayerState.maxSlashes = player.basePlayerState.maxSlashes;
                slashBehaviour.availableSlashes = player.currentPlayerState.availableSlashes = player.currentPlayerState.maxSlashes;
                slashBehaviour.ResetSlash( slashBehaviour.maxSlashes );
            } );
    }
}
