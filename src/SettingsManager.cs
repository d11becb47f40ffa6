/*
 * A singleton that holds touch-input tuning: a touch window, a drag threshold and a tap-slash
 * toggle. Each has an inspector default and a plain get/set property, and a static flag is kept
 * beside them.
 */
using WelveDor.Utilities;
using UnityEngine;

public class SettingsManager : Singleton<SettingsManager> 
{
	[SerializeField] float touchWindow = 0.07f;
    [SerializeField] private float dragThreshold = 3f;
    [SerializeField] bool tapSlashToggle;

    public float TouchWindow
    {
        get {return touchWindow;}
        set{touchWindow = value;}
    }
    public float DragThreshold
    {
        get {return dragThreshold;}
        set{dragThreshold = value;}
    }
    public bool TapSlashToggle
    {
        get {return tapSlashToggle;}
        set{tapSlashToggle = value;}
    }
    /// <summary>
    /// Being static, this flag is shared across instances and scene loads; TutorialEndTrigger sets
    /// it to true.
    /// </summary>
    public static bool PreventFirstAd = true;
}
