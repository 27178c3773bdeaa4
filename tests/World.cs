using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh world with its own prefs file and zeroed GlobalVar.</summary>
public abstract class World : IDisposable
{
    protected readonly string prefs = Path.GetTempFileName();

    protected World() { Fresh(); }

    /// <summary>A new world, as after a fresh install.</summary>
    protected void Fresh()
    {
        File.Delete(prefs);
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

    protected static Component Add(GameObject o, Type type)
    {
        return (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(o, null);
    }

    /// <summary>
    /// Fills each public GameObject, component and audio clip field that the component leaves empty with a new object
    /// named after the field, as the scene would.
    /// </summary>
    protected static T Wire<T>(T c) where T : Component
    {
        foreach (FieldInfo f in c.GetType().GetFields())
            if (f.GetValue(c) == null)
            {
                if (f.FieldType == typeof(GameObject))
                    f.SetValue(c, Obj(f.Name));
                else if (f.FieldType == typeof(AudioClip))
                    f.SetValue(c, new AudioClip(f.Name));
                else if (typeof(Component).IsAssignableFrom(f.FieldType))
                    f.SetValue(c, Add(Obj(f.Name), f.FieldType));
            }
        return c;
    }

    /// <summary>Loads the scene at the end of one frame, so the active scene's name is set.</summary>
    protected static void Open(string scene)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        Engine.Frame();
    }
}
