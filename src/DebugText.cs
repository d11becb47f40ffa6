using UnityEngine;
using UnityEngine.UI;

public class DebugText : MonoBehaviour
{

    /// <summary>
    /// This instance is created with new rather than AddComponent, so it is not attached to a
    /// GameObject.
    /// </summary>
    public static DebugText instance = new DebugText();

    public void Print(string txt)
    {
        // Requires a Text component on the same object.
        GetComponent<Text>().text = txt;
    }

}
