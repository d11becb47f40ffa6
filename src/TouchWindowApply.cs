using UnityEngine;
using UnityEngine.UI;
using WelveDor.Utilities;
using Guid = System.Runtime.InteropServices.GuidAttribute;

#if UNITY_EDITOR
using UnityEditor;
#endif

[Guid("A9B799C3-D5AF-4504-84EF-9BC2BA6D8164")]
public class TouchWindowApply : MonoBehaviour
{
    
    [SerializeField] Slider dragThresholdSlider;
    [SerializeField] Slider touchWindowSlider;
    [SerializeField] Toggle touchTaptoggle;

    public void UpdateDragThreshold()
    {
        SettingsManager.Instance.DragThreshold = dragThresholdSlider.value;
    }

    public void UpdateTouchWindow()
    {
        SettingsManager.Instance.TouchWindow = touchWindowSlider.value;
    }
    public void UpdateSlideValues()
    {
        var settings = SettingsManager.Instance;
        dragThresholdSlider.value = settings.DragThreshold;
        touchWindowSlider.value = settings.TouchWindow;
        touchTaptoggle.isOn = settings.TapSlashToggle;
    }
    public void ToggleTouch()
    {
        var settings = SettingsManager.Instance;
        settings.TapSlashToggle = touchTaptoggle.isOn;
    }

}
