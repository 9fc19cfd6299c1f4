using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh world: the engine and every static put back, saved data in a new folder.
/// Start builds the example's scene, as the program does.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameObject root;

    protected GameTest()
    {
        EngineHost.Reset(typeof(Config).Assembly, typeof(UILabel).Assembly, typeof(Billing).Assembly, typeof(Scene).Assembly);
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    }

    public void Dispose()
    {
        if (Directory.Exists(Application.persistentDataPath))
        {
            Directory.Delete(Application.persistentDataPath, true);
        }
    }

    protected void Start()
    {
        root = Scene.Build();
        EngineHost.Wait(0.1f);
    }

    /// <summary>
    /// Ends this run and starts the program again over the same saved data.
    /// </summary>
    protected void Restart()
    {
        string data = Application.persistentDataPath;
        EngineHost.Quit();
        EngineHost.Reset(typeof(Config).Assembly, typeof(UILabel).Assembly, typeof(Billing).Assembly, typeof(Scene).Assembly);
        Application.persistentDataPath = data;
        Start();
    }

    /// <summary>
    /// What the action writes to the console: standard output and the engine's log alike.
    /// </summary>
    protected static string Logged(Action action)
    {
        StringWriter log = new StringWriter();
        TextWriter output = Console.Out, error = Console.Error;
        Console.SetOut(log);
        Console.SetError(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(output);
            Console.SetError(error);
        }
        return log.ToString();
    }

    protected GameObject Page(string path)
    {
        return root.transform.FindChild("Camera/Pages/" + path).gameObject;
    }

    protected void Tap(string path)
    {
        EngineHost.Tap(Page(path));
        EngineHost.Wait(0.1f);
    }

    /// <summary>
    /// Taps from the home page through track 1 and its first mode to the race setup page.
    /// </summary>
    protected void ToRaceSetup()
    {
        foreach (string p in new[] { "Page1HomePage/StartButton", "Page3ShowPage/GamePlayButton", "Page4SelectScenes/Scenes/BtnScenes1", "Page5ModePage/Bottom/goonGame" })
        {
            Tap(p);
        }
    }

    protected void Back()
    {
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Wait(0.1f);
    }

    protected string Text(string path)
    {
        return Page(path).GetComponent<UILabel>().text;
    }

    protected bool Shown(string path)
    {
        return Page(path).activeInHierarchy;
    }

    /// <summary>
    /// The one page shown: fails when a switch leaves another page shown.
    /// </summary>
    protected string ActivePage()
    {
        Transform pages = root.transform.FindChild("Camera/Pages");
        return Enumerable.Range(0, pages.childCount).Select(i => pages.GetChild(i).gameObject)
            .Single(p => p.activeSelf && Enum.IsDefined(typeof(UIPageName), p.name)).name;
    }
}
