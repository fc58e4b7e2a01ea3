// The host's part: loads scene 0, then takes typed commands, one a line, until the end of input.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    public static void Main()
    {
        // Load calls this builder with the scene index, so it has to be set first; Scenes.Build
        // turns index 0 into the menu.
        Engine.builder = Scenes.Build;
        Engine.Load(0);
        string line;
        // ReadLine gives null at the end of input, which ends the loop. Each line runs to
        // completion, frames included, before the next one is read.
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    // hold KEYS FRAMES, wait FRAMES, click X Y, button NAME or show; a wrong one prints a line.
    public static void Run(string line)
    {
        // Runs of spaces give no empty words, so a blank line has no command and falls through
        // every branch without printing anything.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.FirstOrDefault();
        if (command == "hold" && words.Length == 3 && int.TryParse(words[2], out int frames))
        {
            string[] keys = words[1].Split(',');
            // A name must match a KeyCode name exactly, case included. Checking first keeps
            // Enum.Parse from throwing, and one bad name drops the whole command.
            string unknown = keys.FirstOrDefault(k => !Enum.GetNames<KeyCode>().Contains(k));
            if (unknown != null)
            {
                Console.WriteLine("unknown key: " + unknown);
                return;
            }
            // Hold replaces any held keys, and the empty Hold afterwards releases them all, so
            // "hold W 30" keeps W down for exactly those 30 frames.
            Input.Hold(keys.Select(Enum.Parse<KeyCode>).ToArray());
            Frames(frames);
            Input.Hold();
        }
        else if (command == "wait" && words.Length == 2 && int.TryParse(words[1], out frames))
        {
            Frames(frames);
        }
        else if (command == "click" && words.Length == 3 && float.TryParse(words[1], CultureInfo.InvariantCulture, out float x)
            && float.TryParse(words[2], CultureInfo.InvariantCulture, out float y))
        {
            // Input.Click takes screen pixels, so the world point is converted first. The step is
            // needed because a click only counts in the frame after it is made.
            Input.Click(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)));
            Frames(1);
        }
        else if (command == "button" && words.Length == 2)
        {
            // A button under a hidden panel, such as Next before the end panel shows, is refused
            // just like a name that is not registered.
            if (Scenes.Buttons.TryGetValue(words[1], out var button) && button.shown.activeInHierarchy)
            {
                button.click();
                // The step lets a scene load asked for by the click take place, since loads happen
                // at the end of a frame.
                Frames(1);
            }
            else
            {
                Console.WriteLine("no button showing: " + words[1]);
            }
        }
        else if (command == "show" && words.Length == 1)
        {
            Show();
        }
        else if (command != null)
        {
            // A known command with the wrong word count or a number that does not parse also lands
            // here.
            Console.WriteLine("unknown command: " + line);
        }
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Step();
        }
    }

    /// <summary>
    /// The third section prints any value that rounds to zero as "0", so -0.001 never shows as
    /// "-0"; 2.166 gives "2.17".
    /// </summary>
    static string Number(float value) => value.ToString("0.##;-0.##;0", CultureInfo.InvariantCulture);

    // The scene index, then each showing object with what it shows; the points in one line.
    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
        // Points are only counted, since a level holds dozens of them.
        GameObject[] showing = Engine.objects.Where(o => o.activeInHierarchy).ToArray();
        foreach (GameObject o in showing.Where(o => !o.CompareTag("Point")))
        {
            Console.WriteLine(o.name + " (" + Number(o.transform.position.x) + ", " + Number(o.transform.position.y) + ")"
                + (o.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI text ? " text \"" + text.text + "\"" : "")
                + (o.GetComponent<SpriteRenderer>() is SpriteRenderer sprite ? " sprite " + sprite.sprite.name : "")
                + (o.GetComponent<rotation>() != null ? " rotation " + Number(o.transform.eulerAngles.z) : "")
                + (o.GetComponent<Animator>()?.lastTrigger is string trigger ? " animator " + trigger : ""));
        }
        Console.WriteLine("points " + showing.Count(o => o.CompareTag("Point")));
    }
}
