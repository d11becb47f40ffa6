/*
 * Slides a UI panel between its starting (docked) position and an expanded position, either
 * leftward or downward, and swaps the arrow's sprite to match. The two public click handlers pick
 * a direction and start a move. Update then eases the panel toward its target each frame until it
 * is within 0.1 units. At that point the expanded flag flips and the motion stops.
 */
using UnityEngine;
using UnityEngine.UI;


public class ArrowExpand : MonoBehaviour
{
    public RectTransform panel_rt;
    private Image CurrentImage;
    public Sprite Icon_dock;
    public Sprite Icon_expand;

    /// <summary>
    /// Targets are computed once in Start from the panel's initial local position, so the panel
    /// must already sit in its docked place when Start runs.
    /// </summary>
    private Vector3 PanelDockPos;
    private Vector3 PanelExpandPos;
    private Vector3 PanelExpandPos_Down;
    /// <summary>
    /// Records which end the panel last reached and so decides the direction of the next move; it
    /// changes only when the panel arrives.
    /// </summary>
    bool isExpended = false;
    bool ArrowClicked = false;
    bool ExpandLeft = false;
    bool ExpandDown = false;
    float onScreenOffset = 10.0f;
    public float slideSpeed;

    // Start is called before the first frame update
    void Start()
    {
        CurrentImage = GetComponent<Image>();
        PanelDockPos = panel_rt.localPosition;
        // Shifts left by width minus onScreenOffset; for example, a width of 300 gives a target
        // 290 units left of the dock position.
        PanelExpandPos = panel_rt.localPosition - new Vector3(panel_rt.rect.width - onScreenOffset, 0, 0);
        // The downward target uses 1.5 times the offset, so a height of 200 gives a target 185
        // units below the dock position.
        PanelExpandPos_Down = panel_rt.localPosition - new Vector3(0, panel_rt.rect.height - (onScreenOffset * 1.5f), 0);
        ExpandDown = false;
        ExpandLeft = false;
    }


    // Update is called once per frame
    void Update()
    {

        if (ArrowClicked == true)
            {
            if (isExpended == true)
            {
                CurrentImage.sprite = Icon_dock;

                if (ExpandLeft == true)
                {
                    // Lerp with t = slideSpeed * deltaTime covers a fixed fraction of the
                    // remaining distance each frame, giving an ease-out; slideSpeed 5 at 50 fps
                    // moves 10% per frame, and t is clamped at 1, so very large values snap.
                    panel_rt.localPosition = Vector3.Lerp(panel_rt.localPosition, PanelDockPos, slideSpeed * Time.deltaTime);
                }
                else if (ExpandDown == true)
                {
                    panel_rt.localPosition = Vector3.Lerp(panel_rt.localPosition, PanelDockPos, slideSpeed * Time.deltaTime);
                }

                // The exponential approach never lands exactly on the target, so this threshold is
                // what ends the motion.
                if ((panel_rt.localPosition - PanelDockPos).magnitude < 0.1f)
                {
                    isExpended = false;
                    ArrowClicked = false;
                    Debug.Log("doneC");
                }

            }
            else
            {
                CurrentImage.sprite = Icon_expand;

                if (ExpandLeft == true)
                {
                    panel_rt.localPosition = Vector3.Lerp(panel_rt.localPosition, PanelExpandPos, slideSpeed * Time.deltaTime);
                }
                else if (ExpandDown == true)
                {
                    panel_rt.localPosition = Vector3.Lerp(panel_rt.localPosition, PanelExpandPos_Down, slideSpeed * Time.deltaTime);
                }

                // Arrival is checked only against the target of the active direction.
                if (ExpandLeft == true)
                {
                    if ((panel_rt.localPosition - PanelExpandPos).magnitude < 0.1f)
                    {
                        isExpended = true;
                        ArrowClicked = false;
                        Debug.Log("doneEL");

                    }
                }

                if (ExpandDown == true)
                {
                    if ((panel_rt.localPosition - PanelExpandPos_Down).magnitude < 0.1f)
                    {
                        isExpended = true;
                        ArrowClicked = false;
                        Debug.Log("doneED");
                    }
                }
            }

        }
    }

    /// <summary>
    /// Whether this expands or docks depends on isExpended; a click during a slide keeps the same
    /// movement going, because isExpended is unchanged until arrival.
    /// </summary>
    public void OnArrowClick()
    {
        ArrowClicked = true;
        ExpandLeft = true;
        ExpandDown = false;
    }

    public void OnArrowClickDown()
    {
        ArrowClicked = true;
        ExpandDown = true;
        ExpandLeft = false;
    }

}
