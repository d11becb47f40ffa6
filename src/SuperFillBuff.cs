/*
 * Adds 9999 to the super meter unless a super is already active, and returns an empty sequence, so
 * the buff has no timed part.
 */
using DG.Tweening;
using UnityEngine;

public class SuperFillBuff : Buff
{
    public override Sequence Activate( float durationModifier )
    {
        ApplyUpgradeValuesFromKey();

        SuperSystemScript theSuperSystem = FindObjectOfType<SuperSystemScript>();
        PowerUpManager pm = FindObjectOfType<PowerUpManager>();
        if( pm.superIsActive == false ) theSuperSystem.AddMeter( 9999 );

        return DOTween.Sequence();
    }
}
