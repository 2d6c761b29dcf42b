/*
 * Base class for the scene tests. It loads scenes, hands typed command lines to Program.Do and
 * returns the console output line by line. Tests run one at a time because the console,
 * PlayerPrefs and the stub player are shared static state.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game as the start does: the example's scenes, its typed commands, and what it printed.
public abstract class GameTest
{
    readonly StringWriter _output = new StringWriter();

    static GameTest()
    {
        Scenes.Add();
        // The German UI culture is why the link test expects the /de/ address.
        CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.GetCultureInfo("de");
    }

    protected GameTest()
    {
        Console.SetOut(_output);
        PlayerPrefs.UseFile(Path.GetTempFileName());
        Application.platform = RuntimePlatform.Android;
    }

    protected void Load(string scene)
    {
        SceneManager.LoadSceneAsync(scene);
        // 0.1 seconds is five frames of 0.02. The load happens at the start of the first frame, so
        // on return the scene has had Start and five Updates.
        Player.Run(0.1f);
    }

    protected static void Do(params string[] lines)
    {
        foreach (var line in lines)
            Program.Do(line);
    }

    // The lines printed since the last call.
    protected string[] Printed()
    {
        var lines = _output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        _output.GetStringBuilder().Clear();
        return lines;
    }

    protected static T Find<T>() where T : Component => (T)UnityEngine.Object.FindObjectOfType(typeof(T));

    protected static AudioSource Source(string name) => GameManager.Instance.AudioManager.GetComponentsInChildren<AudioSource>().Single(s => s.name == name);

    protected static GameObject Parent(string button) => Scenes.Buttons[button].transform.parent.gameObject;
}
