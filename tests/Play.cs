using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The engine's world and GlobalControl.Instance are static, as in Unity: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays from a fresh world, started as the example starts the game, with its saves in a new folder
// and what the game prints kept.
public abstract class Play
{
    private readonly StringWriter output = new StringWriter();

    protected Play()
    {
        // A new folder for each test, so no save from another test is found.
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        // Everything the game prints goes to output, which Count reads.
        Console.SetOut(output);
        Restart();
    }

    protected static void Restart()
    {
        // Cleared so that Game.Start makes a fresh GlobalControl instead of keeping the last
        // test's data.
        GlobalControl.Instance = null;
        Game.Start();
    }

    protected static void Do(params string[] steps)
    {
        foreach (var step in steps)
        {
            Game.Do(step);
        }
    }

    // A scene loaded through the example's list, as LoadScene does in the game, and its scripts started.
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Game.Run(2);
    }

    protected static void PassTutorial()
    {
        Do("call MainScreen.Play", "hold RightArrow 700", "wait 2.5");
    }

    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static PlayerState Player => Object.FindObjectOfType<PlayerState>();
    /// <summary>
    /// Find skips inactive objects, so hidden counts as not shown.
    /// </summary>
    protected static bool Shown(string name) => GameObject.Find(name) != null;
    protected static string Text(string name) => GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;

    // How many lines the game printed that are just this one.
    protected int Count(string line) => output.ToString().Split('\n').Count(l => l.Trim() == line);
}
