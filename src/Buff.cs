/*
 * Base for timed power-ups. Each subclass builds a DOTween Sequence in Activate, with its length
 * scaled by a duration modifier. Before building it, the subclass can reload duration from saved
 * upgrade data stored under buffDurationKey.
 */
using DG.Tweening;
using UnityEngine;

public abstract class Buff : MonoBehaviour
{
    [SerializeField]
    BUFF_TYPE buffType;
    [SerializeField]
    protected float duration;
    [SerializeField]
    protected string buffDurationKey;
    [SerializeField]
    AudioClip clip;
    public BUFF_TYPE BuffType
    {
        get
        {
            return buffType;
        }
    }

    public string audioID
    {
        get
        {
            return clip.name;
        }
    }

    public enum BUFF_TYPE
    {
        GAME_SPEED,
        SLASH_COUNT_MODIFIER,
        SCORE_MULTIPLIER
    }

    public float Duration
    {
        get
        {
            return duration;
        }

        set
        {
            duration = value;
        }
    }

    public abstract Sequence Activate( float durationModifier );

    /// <summary>
    /// Passes duration by ref to SaveManager.ApplyToField with buffDurationKey, so saved upgrade
    /// data can replace the serialized value before each activation.
    /// </summary>
    public virtual void ApplyUpgradeValuesFromKey()
    {
        SaveManager.ApplyToField( ref duration, buffDurationKey );
    }
}
