// Does the Unity host's part: loads the scenes, reads key presses from standard input, runs the
// frames and prints a status line after each input line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Input lines: "N [KeyCode ...]" runs N frames holding those keys; "click NAME" calls that
    /// MainMenu method; "slide music V" or "slide sfx V" moves that slider.
    /// </summary>
    public static void Main()
    {
        Scenes.Setup();
        SceneManager.LoadScene("MainMenu");
        Engine.Frame();
        var seen = new Dictionary<GameObject, string>();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            if (words[0] == "click")
            {
                typeof(MainMenu).GetMethod(words[1]).Invoke(UnityEngine.Object.FindObjectOfType<MainMenu>(), null);
            }
            else if (words[0] == "slide")
            {
                AudioManager audio = AudioManager.instance;
                Slider slider = words[1] == "music" ? audio.music : audio.sfx;
                slider.value = float.Parse(words[2], CultureInfo.InvariantCulture);
                if (slider == audio.music)
                {
                    audio.SetVolumeMusic();
                }
                else
                {
                    audio.SetVolumeSFX();
                }
            }
            else
            {
                KeyCode[] keys = words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray();
                for (int i = int.Parse(words[0]); i > 0 && !Engine.quit; i--)
                {
                    Engine.Frame(keys);
                    foreach (GameObject shown in Engine.objects)
                    {
                        seen.TryAdd(shown, Describe(shown));
                    }
                }
            }
            Console.WriteLine(Status(seen));
        }
    }

    /// <summary>
    /// The scene, the time, and each top-level object that moved since the last status line, with
    /// the camera's size and the ring's fill.
    /// </summary>
    private static string Status(Dictionary<GameObject, string> seen)
    {
        var moved = new List<string>();
        foreach (GameObject shown in Engine.objects.Where(o => o.transform.parent == null))
        {
            string now = Describe(shown);
            if (seen.TryGetValue(shown, out string before) && before != now)
            {
                moved.Add(shown.name + " " + now);
            }
            seen[shown] = now;
        }
        return $"[{SceneManager.GetActiveScene().name} t={Engine.time:F2}] " + string.Join(", ", moved);
    }

    private static string Describe(GameObject shown)
    {
        Camera camera = shown.GetComponent<Camera>();
        Image image = shown.GetComponent<Image>();
        return (Vector2)shown.transform.position + (camera ? $" size {camera.orthographicSize:F2}" : "") + (image ? $" fill {image.fillAmount:F2}" : "");
    }
}
