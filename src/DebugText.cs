using UnityEngine;
using UnityEngine.UI;

public class DebugText : MonoBehaviour
{

    /// <summary>
    /// The scene's DebugText once it wakes; until then an instance made with new, which is not
    /// attached to a GameObject.
    /// </summary>
    public static DebugText instance = new DebugText();

    void Awake()
    {
        instance = this;
    }

    public void Print(string txt)
    {
        // Requires a Text component on the same object.
        GetComponent<Text>().text = txt;
    }

}
