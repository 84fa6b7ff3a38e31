/*
 * Test helpers: each test starts from a fresh engine and its own save folder, loads scenes
 * through the player's own table and runs the player's own commands.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
    protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected SceneTest()
    {
        Engine.Reset();
        Application.persistentDataPath = SaveFolder;
        Application.platform = RuntimePlatform.Android;
        Application.QuitRequested = false;
        Engine.SceneLoader = Player.Build;
    }

    /// <summary>Loads a scene through the player's table, with the first scene's managers (not its title fade) kept beside it, and lets it start.</summary>
    protected void Load(string scene)
    {
        foreach (var (path, scripts, _) in Player.Scenes[Player.FirstScene])
        {
            if (path == "PlayTitle") continue;
            foreach (Type type in scripts) GameObject.Find(path).AddComponent(type);
        }
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>Runs player commands, one a line.</summary>
    protected void Run(params string[] lines)
    {
        foreach (string line in lines) Player.Run(line);
    }

    /// <summary>What the player's show command prints, a line each.</summary>
    protected static string[] Shown()
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        Player.Run("show");
        Console.SetOut(console);
        return output.ToString().Split(Environment.NewLine);
    }

    /// <summary>The AudioManager's first source, the one that plays the BGM.</summary>
    protected static AudioSource Bgm => AudioManager.Instance.gameObject.GetComponents<AudioSource>()[0];

    protected static string TextAt(string path) => GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text;

    protected static float YOf(string path) => GameObject.Find(path).transform.localPosition.y;

    public void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(SaveFolder)) Directory.Delete(SaveFolder, true);
    }
}
