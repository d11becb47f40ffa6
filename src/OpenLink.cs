using UnityEngine;

/// <summary>
/// Opens whatever URL the button passes in; adrs is never read.
/// </summary>
public class OpenLink : MonoBehaviour
{
    string adrs="www.google.ca";
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// On mobile this hands the URL to the system browser.
    /// </summary>
    public void OpenUrl(string url) {
        Application.OpenURL(url);
    }
}
