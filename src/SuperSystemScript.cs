using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SuperSystemScript : MonoBehaviour, IComboListener
{
    public GameObject SuperButton;
    public AudioSource FullSuperMeterSound;
    float fillRate = 1;         //How quickly the super meter recharges
    float fillMax = 10;         //Inversely determines how many kills it will take to fill the meter 
    public float currentMeter { get; set; }         //Is your current super meter
    public float fullMeterValue { get; set; }  //Is the total value your super meter will reach (always 100)
    public bool IsDraining { get; internal set; }

    List<Tween> tweenLIST;

    public Slider superBar;

    // Use this for initialization
    void Start ()
    {
        IsDraining = false;
        SuperButton.SetActive(false);
        fullMeterValue = 100;
        currentMeter = 0;
        tweenLIST = new List<Tween>();
        GameManager.Instance.thePlayer.GetComponentInChildren<SlashCollisionCheck>(true).SubscribeToComboCount(this);
    }

    /// <summary>Each kill of a combo fills the meter by fillRate / fillMax of a full meter.</summary>
    public void apply(int currentCombo)
    {
        if (currentCombo > 0)
        {
            AddMeter(fillRate * fullMeterValue / fillMax);
        }
    }

    // Update is called once per frame
    void Update ()
    {
        superBar.value = CalculateMeter();

        // Fires once per fill: while the button is active the sound does not repeat.
        if ( CalculateMeter() >= 1 && SuperButton.activeInHierarchy == false)
        {
            ActivateSuperButton();
            FullSuperMeterSound.Play();
        }
    }

    public void AddMeter(float incrementValue)
    {
        // Ignored while draining or full. Pending meter tweens are completed first so currentMeter
        // is at its target before the new one is computed; at 40 with +10 pending, the meter jumps
        // to 50 and then tweens to 60 over 1 s.
        if ( !IsDraining && CalculateMeter() < 1 )
        {
            tweenLIST = DOTween.TweensById( "Supertweenbacklog", true );
            if (tweenLIST != null)
            {
                foreach ( Tween t in tweenLIST)
                {
                    t.Complete();
                }
            }

            DOTween.To( () => currentMeter, x => currentMeter = x, currentMeter + incrementValue, 1 ).SetId( "Supertweenbacklog" );
        }
    }

    /// <summary>
    /// A fraction of full: 0 is empty and 1 is full; a large AddMeter can push it above 1.
    /// </summary>
    public float CalculateMeter()
    {
        return currentMeter / fullMeterValue;
    }

    void ActivateSuperButton()
    {
        SuperButton.SetActive(true);
    }

    /// <summary>Stops the pending meter tweens where they are.</summary>
    internal void KillMeterTweens()
    {
        tweenLIST = DOTween.TweensById( "Supertweenbacklog", true );
        if (tweenLIST != null)
        {
            foreach ( Tween t in tweenLIST)
            {
                t.Kill();
            }
        }
    }

    internal void DoReset()
    {
        KillMeterTweens();
        SuperButton.SetActive( false );
        currentMeter  = 0;
    }
}
