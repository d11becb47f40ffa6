/*
 * Power-up pickup. On contact with a Player-tagged collider, it hands every Buff component on this
 * object to PowerUpManager, then hides itself.
 */
using UnityEngine;

public class PowerUps : MonoBehaviour
{
    PowerUpManager thePowerUpManager;
    // Use this for initialization
    void Start()
    {
        thePowerUpManager = PowerUpManager.Instance;
    }


    private void OnTriggerEnter2D( Collider2D other )
    {
        if ( other.tag == "Player" )
        {
            Buff[] buffList = GetComponents<Buff>();
            foreach ( Buff buff in buffList )
            {
                thePowerUpManager.ApplyBuff( buff );
            }
            gameObject.SetActive( false );
        }
    }
}
