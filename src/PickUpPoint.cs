/*
 * Coin pickup. When the player's kill-check collider touches it, it adds one coin, hides itself,
 * emits the CoinCollect effect and restarts the shared coin sound.
 */
using UnityEngine;
using WelveDor.Utilities;

public class PickUpPoint : MonoBehaviour {

    private int scoreToGive;
    private ScoreManagerScript theScoreManager;
    private AudioSource coinSound;

	// Use this for initialization
	void Start () {
        scoreToGive = 1;
        theScoreManager = FindObjectOfType<ScoreManagerScript>();
        coinSound = GameObject.Find("CoinSound").GetComponent<AudioSource>();
	}

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Both the Player tag and the name PlayerKilledCheck must match, so only that collider
        // collects the coin.
        if (other.gameObject.tag == "Player" && other.gameObject.name == "PlayerKilledCheck")
        {
            theScoreManager.AddCoin(scoreToGive);
            gameObject.SetActive(false);

            Singleton<EffectsController>.Instance.GetEffectByID( "CoinCollect" ).EmitFromTransform( transform );

            // Stopping first makes Play restart the clip for every coin, even when pickups come in
            // quick succession.
            if (coinSound.isPlaying)
            {
                coinSound.Stop();
            }
            coinSound.Play();
        }
    }
}
