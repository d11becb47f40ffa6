/*
 * Power-up that switches on a magnet-field collider around the player for the scaled duration and
 * then switches it off again.
 */
using DG.Tweening;
using UnityEngine;

public class BuffMagnetField : Buff
{
    [SerializeField]
    CircleCollider2D magnetField;

    public override Sequence Activate( float durationModifier )
    {
        ApplyUpgradeValuesFromKey();

        Sequence result = DOTween.Sequence();

        GameObject player = GameManager.Instance.thePlayer;

        PowerUpManager powerUpManager = PowerUpManager.Instance;
        MagnetField instancedField = powerUpManager.MagnetField;

        // Get potential magnet field or create it
        if ( !instancedField )
        {
            // The field is instantiated only when PowerUpManager holds none. It is parented to the
            // player at zero local offset and stored on the manager, so later activations reuse it
            // instead of spawning another.
            CircleCollider2D createdMagnetField = Instantiate( magnetField );
            createdMagnetField.transform.SetParent( player.transform );
            createdMagnetField.transform.localPosition = Vector3.zero;

            instancedField = createdMagnetField.GetComponent<MagnetField>();
            powerUpManager.MagnetField = instancedField;
        }

        // Switching on and off both happen inside the sequence. With duration 5 and modifier 2,
        // the field stays active for 10 seconds before OnComplete disables it.
        result.AppendCallback( () => instancedField.gameObject.SetActive( true ) )
            .AppendInterval( duration * durationModifier )
            .OnComplete( () => instancedField.gameObject.SetActive( false ) );

        return result;
    }
}
