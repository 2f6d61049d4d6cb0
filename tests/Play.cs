/*
 * Static helpers the tests share: Load sets up and opens a scene, Run steps frames with keys held,
 * Find and Put reach objects by name, and Saw counts printed lines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes frame by frame with keys held, as the host does, and keeps what the
/// game printed.
/// </summary>
public static class Play
{
    private static StringWriter output;

    public static string Scene => SceneManager.GetActiveScene().name;

    public static void Load(string scene)
    {
        Scenes.Setup();
        SceneManager.LoadScene(scene);
        // Output is redirected after LoadScene, so Saw counts only what prints from the first
        // frame on.
        output = new StringWriter();
        Console.SetOut(output);
        Engine.Frame();
    }

    public static void Run(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(keys);
        }
    }

    public static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

    public static T Find<T>(string name) where T : Component => Find(name).GetComponent<T>();

    public static void Put(string name, float x) => Find(name).transform.position = new Vector3(x, Find(name).transform.position.y);

    /// <summary>
    /// A line counts only if it equals the text once trimmed; a longer line that contains it does
    /// not count.
    /// </summary>
    public static int Saw(string line) => output.ToString().Split('\n').Count(l => l.Trim() == line);

    public static AudioSource Sound(string name) => AudioManager.instance.sounds.First(s => s.name == name).source;
}
