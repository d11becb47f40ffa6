/*
 * Toggles the attached Image between two sprites on each ChangeIcon call.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonIconChange : MonoBehaviour
{
    private Image CurrentImage;
    public Sprite Icon_default;
    public Sprite Icon_new;

    // Start is called before the first frame update
    void Start()
    {
        CurrentImage = GetComponent<Image>();
    }

    public void ChangeIcon()
    {
        // Any sprite other than Icon_default, including one set in the editor, switches to
        // Icon_default.
        if (CurrentImage.sprite == Icon_default)
            CurrentImage.sprite = Icon_new;
        else
            CurrentImage.sprite = Icon_default;
    }

}
