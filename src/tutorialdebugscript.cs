using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps a GameManager reference and two text fields, and does nothing else each frame.
/// </summary>
public class tutorialdebugscript : MonoBehaviour
{
public Text debugtutorialstuck;
public Text debugtutorialstuck1;
GameManager thegame;
    // Start is called before the first frame update
    void Start()
    {
        // Searched once at start, so a GameManager created later is not found.
        thegame = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
