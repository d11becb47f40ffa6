using UnityEngine;
using UnityEngine.UI;
public class PushSliderValueToText : MonoBehaviour {

  public Slider slider;         // a reference to the slider UI component
  public Text   text;           // a reference to the text UI component

  // Use this for initialization
  void Start() {
    // An unassigned slider falls back to one on the same object.
    if(slider == null) {
      slider = GetComponent<Slider>();
    }
  }

  public void PushText() {
    // Call this from the slider's value-changed event, since the text is never refreshed on its
    // own.
    text.text = slider.value.ToString();
  }
}
