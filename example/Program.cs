using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host: builds the scene, then runs the commands typed on standard input, one a line.
/// </summary>
public static class Program
{
    const string help = "Commands: tap PATH (an object under Camera/Pages), back, wait SECONDS, screen.";

    /// <summary>
    /// Seconds run after a tap or a key, so effects delayed by a few frames or by Invoke show.
    /// </summary>
    const float settle = 0.6f;

    static Transform pages;

    public static int Main()
    {
        Console.WriteLine("Racing game front end on the engine stand-in. " + help);
        pages = Scene.Build().transform.FindChild("Camera/Pages");
        EngineHost.Wait(0.1f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
            float seconds;
            if (words.Length == 0)
            {
                continue;
            }
            else if (words[0] == "tap")
            {
                Transform target = pages.FindChild(argument);
                if (target == null)
                {
                    Console.WriteLine("No object " + argument + " under Camera/Pages.");
                    continue;
                }
                EngineHost.Tap(target.gameObject);
                EngineHost.Wait(settle);
            }
            else if (words[0] == "back")
            {
                EngineHost.PressKey(KeyCode.Escape);
                EngineHost.Wait(settle);
            }
            else if (words[0] == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            {
                EngineHost.Wait(seconds);
            }
            else if (words[0] == "screen")
            {
                ShowScreen();
            }
            else
            {
                Console.WriteLine(help);
            }
        }
        EngineHost.Quit();
        return 0;
    }

    /// <summary>
    /// The page shown first, then the other objects shown over it (the title bar, panels), each
    /// with the text of its active labels; then the labels drawn by the immediate GUI.
    /// </summary>
    static void ShowScreen()
    {
        Transform page = null;
        for (int i = 0; i < pages.childCount; i++)
        {
            Transform child = pages.GetChild(i);
            if (child.gameObject.activeSelf && Enum.IsDefined(typeof(UIPageName), child.name))
            {
                page = child;
            }
        }
        Console.WriteLine("Page: " + page.name);
        ShowLabels(page);
        for (int i = 0; i < pages.childCount; i++)
        {
            Transform child = pages.GetChild(i);
            if (child != page && child.gameObject.activeSelf)
            {
                Console.WriteLine("Shown: " + child.name);
                ShowLabels(child);
            }
        }
        foreach (string text in EngineHost.labels)
        {
            Console.WriteLine("  GUI: " + text);
        }
    }

    static void ShowLabels(Transform panel)
    {
        foreach (UILabel label in panel.GetComponentsInChildren<UILabel>())
        {
            string path = label.name;
            for (Transform t = label.transform.parent; t != panel; t = t.parent)
            {
                path = t.name + "/" + path;
            }
            Console.WriteLine("  " + path + ": " + label.text);
        }
    }
}
