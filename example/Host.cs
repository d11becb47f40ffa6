using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part: loads the game scene, runs frames at 60 a second and turns the input
/// commands into touches and clicks.
/// </summary>
public class Host
{
    public const float FrameTime = 1f / 60;

    public Host(string playerPrefsFile = "PlayerPrefs.txt")
    {
        Engine.Reset();
        PlayerPrefs.FilePath = playerPrefsFile;
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Main);
        Frame();
    }

    public void Frame(params Touch[] touches)
    {
        Input.SetTouches(touches);
        Engine.Step(FrameTime);
    }

    public void Wait(float seconds)
    {
        for (int i = 0; i < Mathf.RoundToInt(seconds / FrameTime) && !Engine.QuitRequested; i++)
        {
            Frame();
        }
    }

    static Touch At(float x, float y, TouchPhase phase) => new Touch { position = new Vector2(x, y), phase = phase };

    public void Tap(float x, float y)
    {
        Frame(At(x, y, TouchPhase.Began));
        Frame(At(x, y, TouchPhase.Ended));
    }

    public void Swipe(float x1, float y1, float x2, float y2)
    {
        Frame(At(x1, y1, TouchPhase.Began));
        for (int i = 1; i <= 3; i++)
        {
            Frame(At(x1 + (x2 - x1) * i / 3, y1 + (y2 - y1) * i / 3, TouchPhase.Moved));
        }
        Frame(At(x2, y2, TouchPhase.Ended));
    }

    static T Active<T>(string name) where T : Component
        => UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name);

    /// <summary>
    /// A tap at the place of the active button of that name: it presses the button when the
    /// topmost UI under that point is the button or one of its children.
    /// </summary>
    public void Click(string name)
    {
        Button button = Active<Button>(name);
        if (button == null || !button.interactable)
        {
            Console.WriteLine(button == null ? $"No button {name} on screen" : $"{name} can't be pressed now");
            return;
        }
        var hits = new List<RaycastResult>();
        EventSystem.current.RaycastAll(new PointerEventData(EventSystem.current) { position = button.transform.position }, hits);
        if (hits.Count == 0 || hits[0].gameObject.GetComponentInParent<Button>() != button)
        {
            Console.WriteLine($"{name} is covered");
            return;
        }
        Engine.SendInput(button.onClick.Invoke);
        Frame();
    }

    public void Slide(string name, float value)
    {
        Slider slider = Active<Slider>(name);
        if (slider == null)
        {
            Console.WriteLine($"No slider {name} on screen");
            return;
        }
        Engine.SendInput(() => slider.value = value);
        Frame();
    }

    public void Toggle(string name)
    {
        Toggle toggle = Active<Toggle>(name);
        if (toggle == null)
        {
            Console.WriteLine($"No toggle {name} on screen");
            return;
        }
        Engine.SendInput(() => toggle.isOn = !toggle.isOn);
        Frame();
    }

    /// <summary>Every active text, then where the player is.</summary>
    public string Screen()
    {
        var lines = UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled).Select(t => $"{t.name}: {t.text}").ToList();
        GameObject player = GameManager.Instance.thePlayer;
        Vector3 p = player.transform.position;
        lines.Add(player.activeSelf ? $"Player: ({p.x:F2}, {p.y:F2})" : "Player: hidden");
        return string.Join(Environment.NewLine, lines);
    }

    /// <summary>Runs one input command; false once the game has quit.</summary>
    public bool Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        string Rest(int i) => string.Join(" ", words.Skip(i));
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                case "wait":
                    Wait(Number(1));
                    break;
                case "tap":
                    Tap(Number(1), Number(2));
                    break;
                case "swipe":
                    Swipe(Number(1), Number(2), Number(3), Number(4));
                    break;
                case "click":
                    Click(Rest(1));
                    break;
                case "slide":
                    Slide(words[1], Number(2));
                    break;
                case "toggle":
                    Toggle(Rest(1));
                    break;
                case "screen":
                    Console.WriteLine(Screen());
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    Console.WriteLine($"Unknown command: {words[0]}");
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine($"Bad command: {line}");
        }
        return !Engine.QuitRequested;
    }
}
