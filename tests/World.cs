using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh world with its own prefs file and zeroed GlobalVar.</summary>
public abstract class World : IDisposable
{
    protected readonly string prefs = Path.GetTempFileName();

    protected World()
    {
        Engine.Reset(prefs);
        Engine.buildScenes = new[] { "MainMenu", "map", "garage", "Race", "Settlement" };
        GlobalVar.Armor = GlobalVar.Nitro = GlobalVar.ArmorMP = GlobalVar.NitroMP = 0;
        GlobalVar.MoneyMP = 0;
    }

    public void Dispose() { File.Delete(prefs); }

    /// <summary>A new scene object with the given tag.</summary>
    protected static GameObject Obj(string name, string tag = "Untagged")
    {
        return new GameObject(name) { tag = tag };
    }

    /// <summary>A new scene object holding one component of the given type.</summary>
    protected static T Add<T>(string name = null) where T : Component
    {
        return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
    }

    /// <summary>Loads the scene at the end of one frame, so the active scene's name is set.</summary>
    protected static void Open(string scene)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        Engine.Frame();
    }
}
