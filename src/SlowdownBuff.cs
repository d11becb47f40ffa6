/*
 * Power-up that eases Time.timeScale down to minimumTimescale, holds it there, then eases it back
 * to 1. Music pitch, music volume and the player's SlashSpeed animator value follow the time
 * scale.
 */
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;

public class SlowdownBuff : Buff
{
    [SerializeField]
    float minimumTimescale;

    [Space]
    [SerializeField]
    Ease startupEase;

    [Range( 0, 1 )]
    [SerializeField]
    float inPercent;

    [Space]
    [SerializeField]
    public Ease endEase;

    [Range( 0, 1 )]
    [SerializeField]
    float outPercent;

    public override Sequence Activate( float durationModifier )
    {
        ApplyUpgradeValuesFromKey();

        // The in and out percentages split the scaled duration. For example, a total of 10 with in
        // 0.2 and out 0.3 gives a 2 s ramp down, a 5 s hold and a 3 s ramp up.
        float totalDuration = duration * durationModifier;
        float inDuration = totalDuration * inPercent;
        float outDuration = totalDuration * outPercent;

        GameManager gameManager = GameManager.Instance;
        AudioSource music = gameManager.repeatingBGMsample;
        PlayerController player = FindObjectOfType<PlayerController>();

        Sequence result = DOTween.Sequence();

        DOSetter<float> setMusicAndTime = newSpeed => {

            Time.timeScale = newSpeed;

            // Pitch maps time scale 1 to 1 and 0 to 0.75, so 0.5 gives 0.875; volume equals the
            // time scale.
            float modifiedNewSpeed = ( newSpeed + 3 ) * 0.25f;
            music.pitch = modifiedNewSpeed;

            music.volume = newSpeed;

            // SlashSpeed is the inverse of the time scale, so time scale 0.5 gives 2.
            player.myAnimator.SetFloat( "SlashSpeed", 1f / newSpeed );
        };

        result.Append( DOTween.To( () => Time.timeScale, setMusicAndTime, minimumTimescale, inDuration ).SetEase( startupEase ) )
            .AppendInterval( totalDuration - inDuration - outDuration )
            .Append( DOTween.To( () => Time.timeScale, setMusicAndTime, 1, outDuration ).SetEase( endEase ) )
            .OnComplete( () => player.myAnimator.SetFloat( "SlashSpeed", 1 ) );

        return result;
    }
}
