/*
 * Keeps a static list of live instances, added in Awake and removed in OnDestroy, so that
 * ReapplyPreferences can push each instance's saved integer for its key into its UnityEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class PreferenceValueApplier : MonoBehaviour
{
    [Serializable]
    public class IntEvent : UnityEvent<int> { }

    public string key;
    public IntEvent valueSetter;

    static List<PreferenceValueApplier> preferences = new List<PreferenceValueApplier>();

    internal static void ReapplyPreferences()
        => preferences.ForEach(e => e.Apply());

    void Awake()
        => preferences.Add(this);
    void OnDestroy()
        => preferences.Remove(this);
    void Apply()
    {
        // A null key skips both the save lookup and the event.
        if (key != null)
            valueSetter.Invoke(SaveManager.Saves[key]);
    }
}
