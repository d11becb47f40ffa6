using UnityEngine;

public class Test : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Freezes all scaled time for as long as this object lives.
        Time.timeScale = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Writes the high score every frame.
        SaveManager.HighScore.setValue(1);
    }
}
