using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Each test lays out its scenes through host/ and plays them with typed lines; the console is captured.</summary>
public abstract class SceneTest : IDisposable
{
    private readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();

    /// <summary>Starts like a fresh install: the last test's scene is dropped and nothing is saved.</summary>
    protected SceneTest()
    {
        Engine.objects = new List<GameObject>();
        PlayerPrefs.DeleteAll();
        Engine.quit = false;
        Console.SetOut(output);
        Scenes.Register();
    }

    /// <summary>Loads the scene and runs its first frame (Start, then Update).</summary>
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
        Engine.Frame();
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Commands.Run(line);
        }
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static Vector3 At(string name) => Find(name).transform.position;

    public virtual void Dispose() => Console.SetOut(console);
}
