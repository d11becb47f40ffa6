/*
 * Pulses the Text's alpha by running a timer up to totalTime and back down to zero. The timer is
 * mapped linearly onto the range minTransparency to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuTextBlink : MonoBehaviour
{
    Text txt;
    Color color;
    float i;
    public float minTransparency;
    public float totalTime;
    private bool isIncreasing;

    // Start is called before the first frame update
    void Start()
    {
        txt = GetComponent<Text>();
        color = txt.color;
    }

    // Update is called once per frame
    void Update()
    {
        if (isIncreasing)
        {
            i += Time.deltaTime;
        }
        else
        {
            i -= Time.deltaTime;
        }

        // The timer i starts at 0 with isIncreasing false, so the first frame dips below zero and
        // flips to rising. Lerp clamps t, which keeps alpha in range when i overshoots either end.
        if (i >= totalTime)
        {
            isIncreasing = false;
        }
        if (i <= 0)
        {
            isIncreasing = true;
        }

        color.a = Mathf.Lerp(minTransparency, 1, i / totalTime);
        txt.color = color;

    }
}
