using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// This runs in edit mode too, so the label follows itemName while editing in the Editor.
/// </summary>
[ExecuteInEditMode]
public class ItemName_Editor : MonoBehaviour
{
    public string itemName; 
    GameObject Name;
    // Start is called before the first frame update
    void Start()
    {
        // If "Name/Text" is missing, Find returns null and .gameObject throws before the null
        // check is reached.
        Name = transform.Find("Name/Text").gameObject;
        if (Name == null)
        {
            Debug.Log("name is null");
        }
    }

    // Update is called once per frame
    void Update()
    {
        // This writes the text every frame, so edits made to the Text component directly are
        // overwritten.
        Name.GetComponent<Text>().text = itemName;
    }
}
