/*
 * Power-up that, for the scaled duration, doubles scoring on the score manager, turns the score
 * text red and sets the generator's coin multiplier to 2. Afterwards it restores white text and
 * multiplier 1.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DoublePointBuff : Buff
{
    public override Sequence Activate( float durationModifier )
    {
        ApplyUpgradeValuesFromKey();

        GameManager gameManager = GameManager.Instance;
        ScoreManagerScript scoreManager = gameManager.TheScoreManager;
        // The generator is optional; the coin multiplier is changed only when one is found.
        ScoreObjectGenerator scoreObj = FindObjectOfType<ScoreObjectGenerator>();

        Sequence result = DOTween.Sequence();

        // Without a score manager, only a message is printed and an empty sequence is returned, so
        // the buff has no effect.
        if ( scoreManager )
        {
            result.AppendCallback( () => {
                scoreManager.shouldDouble = true;
                scoreManager.scoreText.color = Color.red;

                if (scoreObj != null)
                {
                    scoreObj.CoinMultiplier = 2;
                }

            } )
                .AppendInterval( duration * durationModifier )
                .AppendCallback( () => {
                    scoreManager.shouldDouble = false;
                    scoreManager.scoreText.color = Color.white;

                    if (scoreObj != null)
                    {
                        scoreObj.CoinMultiplier = 1;
                    }

                } );
        }
        else
        {
            print( "score manager not found in " + GetType().Name );
        }

        return result;
    }
}
