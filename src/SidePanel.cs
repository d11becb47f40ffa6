using UnityEngine;

/// <summary>
/// Only logs when its renderer leaves the view of every camera.
/// </summary>
public class SidePanel : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnBecameInvisible()
    {
        Debug.Log("jajaja");
    }
}
