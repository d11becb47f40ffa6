/*
 * Trigger on the player's slash that tracks slashed enemies and a combo count. When kills are
 * enabled, it awards score and kills per enemy. It passes every new combo count to subscribed
 * listeners, such as the super meter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SlashCollisionCheck : MonoBehaviour
{
    public LayerMask mask;
    public PlayerGroundCheck GroundCC;
    public bool hitSolidObj = false;

    List<IComboListener> _comboListeners = new List<IComboListener>();
    List<GameObject> _currentEnemies = new List<GameObject>();
    bool _killsEnabled;

    [SerializeField]
    int comboResetValue;

    int _lastComboCount;
    [SerializeField]
    int _comboCount;

    /// <summary>
    /// True once any enemy has been recorded since the last clearEnemies.
    /// </summary>
    public bool hitEnemy
    {
        get
        {
            return _currentEnemies.Count > 0;
        }
    }
    public bool killsEnabled
    {
        get
        {
            return _killsEnabled;
        }

        // Any assignment zeroes both counters if the combo hasn't moved since they were last set
        // equal. For example, with comboResetValue 3, a solid hit sets both to 3; with no kill
        // afterwards the combo resets to 0, but after one kill it is 4 and carries on.
        set
        {
            if(_comboCount == _lastComboCount)
            {
                _comboCount = _lastComboCount = 0;
            }
            _killsEnabled = value;
        }
    }

    public int ComboCount
    {
        get
        {
            return _comboCount;
        }

        set
        {
            _comboCount = value;
        }
    }

    internal void SubscribeToComboCount(IComboListener comboListener)
    {
        _comboListeners.Add(comboListener);
    }

    int killScoreReward;
    ScoreManagerScript theScoreManager;
    // Use this for initialization
    void Start()
    {
        theScoreManager = FindObjectOfType<ScoreManagerScript>();
        killScoreReward = 0;
        linkSuperFillRate();
    }

    /// <summary>
    /// Starts from 0 and takes the saved Super FillRate value, truncated to an int, as the score
    /// awarded per kill.
    /// </summary>
    public void linkSuperFillRate()
    {
        float value = 0;
        SaveManager.ApplyToField(ref value, "Super FillRate");
        killScoreReward = (int)value;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // A layer-9 collider touched while not grounded sets the solid-hit flag and puts both
        // counters at comboResetValue, without notifying listeners.
        if (other.gameObject.layer == 9 && GroundCC.IsGrounded == false) // if sliding
        {
            hitSolidObj = true;
            _comboCount = _lastComboCount = comboResetValue;
        }
        else if (GroundCC.IsGrounded == true) // if NOT sliding
        {
            // Any trigger while grounded zeroes the combo and informs listeners; the super meter
            // ignores this because it only fills on counts above 0.
            _comboCount = 0;

            _comboListeners.ForEach(cl => cl.apply(_comboCount));
        }

        // The solid and grounded checks above run even when kills are disabled; only scoring and
        // enemy tracking stop here.
        if (killsEnabled == false)
        {
            return;
        }
        if (other.gameObject.tag == "Enemy")
        {
            // Each entry adds killScoreReward to the score and one kill, then records the enemy
            // and raises the combo; the same enemy entering twice is counted and listed twice.
            theScoreManager.AddScore(killScoreReward);
            theScoreManager.Addkill(1);
            _currentEnemies.Add(other.gameObject);
            _comboCount++;
            _comboListeners.ForEach(cl => cl.apply(_comboCount));
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.layer == 9)
        {
            hitSolidObj = false;
        }
        
    }

    public GameObject[] getCurrentEnemies()
    {
        return _currentEnemies.ToArray();
    }

    public void clearEnemies()
    {
        _currentEnemies.Clear();
    }

    /// <summary>
    /// Clears the enemy list and disables kills; going through the killsEnabled setter can also
    /// zero the combo.
    /// </summary>
    internal void reset()
    {
        clearEnemies();
        killsEnabled = false;
    }
}
