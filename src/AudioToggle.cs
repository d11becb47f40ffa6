/*
 * Drives either the sound button or the music button, choosing its saved setting and audio tag
 * from the GameObject's name. A press flips the state and mutes or unmutes every child of "Audio
 * Sources" that carries the tag. It then saves 1 or 0 and swaps the sprite to match.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioToggle : MonoBehaviour
{
    public Sprite icon_default;
    public Sprite icon_pressed;
    private bool isToggleOn = true;
    GameObject audioSources;
    string audioTag;
    Image image;
    SaveManager.SaveData soundData;

    private void Awake()
    {
        image = GetComponent<Image>();
        audioSources = GameObject.Find("Audio Sources");
        Debug.Log(name);
        // Any name other than these two leaves soundData and audioTag unset.
        if (name == "SoundButton")
        {
            soundData = SaveManager.SoundOn;
            audioTag = "audio_sound";
        }
        else if (name == "MusicButton" ) { 
            soundData = SaveManager.MusicOn;
            audioTag = "audio_music";
        }
        Debug.Log(soundData.getValue());
    }
    void OnEnable()
    {
        UpdateToggleState();
    }

    void UpdateToggleState() {
        // Every nonzero saved value counts as on. Off shows the pressed sprite.
        isToggleOn = soundData.getValue() == 0 ? false:true;
        if(!isToggleOn)
        {
            image.sprite = icon_pressed;

        }
        else // value = 1
        {
            image.sprite = icon_default;
        }
       
        Debug.Log(soundData.getValue());


    }
    public void ToggleTriggered()
    {
        // The mute change runs before the save, and UpdateToggleState then rereads the value just
        // saved to pick the sprite.
        isToggleOn = !isToggleOn;
        ChangeAudio();
        int value = isToggleOn ? 1 : 0;
        soundData.setValue(value);
        UpdateToggleState();
    }

    /// <summary>
    /// Mutes this toggle's sources when the saved value is 0; the PreferenceValueApplier of its key
    /// calls it at launch, before the settings panel has been opened.
    /// </summary>
    public void ApplySavedValue(int value)
    {
        if (soundData == null)
        {
            // Runs Awake by hand when this object has not yet woken, so soundData, audioTag and
            // audioSources are set before ChangeAudio reads them.
            Awake();
        }
        // Only the mute state changes here. The sprite is refreshed the next time the object is
        // enabled.
        isToggleOn = value != 0;
        ChangeAudio();
    }

    private void ChangeAudio()
    {
        Debug.Log(audioTag);
        Debug.Log(isToggleOn);
        // Only direct children of "Audio Sources" are checked, and each one with the tag must have
        // an AudioSource.
        foreach (Transform child in audioSources.transform)
        {
            if (child.tag == audioTag)
            {
                if (!isToggleOn)
                {
                    child.GetComponent<AudioSource>().mute = true;

                }
                else // if true
                {
                    child.GetComponent<AudioSource>().mute = false;
                }
            }
        }
    }


}
