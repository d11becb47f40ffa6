using UnityEngine;
using UnityEngine.UI;

public class TestScript : MonoBehaviour
{
    public Image img;

    // Start is called before the first frame update
    void Start()
    {
        // A default Touch struct, so its type is the enum's default value.
        Touch test = new Touch();
        Debug.Log(test.type);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
