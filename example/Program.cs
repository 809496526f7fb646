/*
 * Runs the game as a text session: it builds a Scene, lets one frame start the scripts, then
 * applies one command per input line until input ends. Before each command it snapshots the live
 * objects and each sound's play count. Run applies the command and advances time, and Print
 * reports the screen plus what was spawned, destroyed or heard since that snapshot. A rejected
 * command prints its error and runs no frame.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the host's part: builds the scene, runs one frame, then runs one command a line from
/// standard input and prints what the screen shows after each.
/// </summary>
public static class Program
{
    public const float frame = 0.02f;

    public static void Main()
    {
        Scene scene = new Scene();
        Host.Frame(frame);
        // Passing the current objects reports nothing as spawned, while the zeroed counts report
        // every sound played in that first frame.
        Print(scene, Host.objects.ToList(), new int[scene.sounds.Count]);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "") continue;
            List<GameObject> before = Host.objects.ToList();
            int[] played = scene.sounds.Select(s => s.playCount).ToArray();
            string error = Run(scene, line);
            if (error != null) Console.WriteLine(error);
            else Print(scene, before, played);
        }
    }

    // Runs one command; returns an error line, or null when it ran.
    public static string Run(Scene scene, string line)
    {
        // Arguments from words[1] on are parsed with the invariant culture; only key and button
        // may carry words that are not numbers, and numbers[0] stays 0.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] numbers = new float[words.Length];
        for (int i = 1; i < words.Length; i++)
            if (!float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]) && words[0] != "key" && words[0] != "button")
                return "not a number: " + words[i];
        int count = words.Length - 1;
        switch (words[0])
        {
            case "mouse" when count == 2: Host.SetInput(mouseX: numbers[1], mouseY: numbers[2]); break;
            case "click" when count == 0: Host.SetInput(click: true); break;
            // Enum.TryParse also accepts digit strings such as 7 that name no KeyCode, so
            // IsDefined keeps those out.
            case "key" when count == 1 && Enum.TryParse(words[1], out KeyCode key) && Enum.IsDefined(key): Host.SetInput(key: key); break;
            case "wait" when count == 1:
                // The loop runs one frame fewer than the rounded count because the frame after the
                // switch adds the last: wait 0.5 gives 25 frames, and wait 0 still runs one.
                for (int i = Mathf.RoundToInt(numbers[1] / frame); i > 1; i--) Host.Frame(frame);
                break;
            case "slider" when count == 1: scene.sensitivitySlider.value = numbers[1]; break;
            case "button" when count == 1 && scene.buttons.ContainsKey(words[1]): scene.buttons[words[1]](); break;
            case "layer" when count == 1: scene.player.layer = (int)numbers[1]; break;
            case "centipede" when count == 1:
                // The scene's jumpRange is 2, so centipede 1 puts the enemy in reach and centipede
                // 10 takes it out of reach.
                scene.centipede.transform.position = scene.player.transform.position + new Vector3(numbers[1], 0, 0);
                break;
            default: return "unknown command: " + line.Trim();
        }
        // Input set by mouse, click or key is read by this one frame's Update pass and then
        // cleared.
        Host.Frame(frame);
        return null;
    }

    static void Print(Scene scene, List<GameObject> before, int[] played)
    {
        Console.WriteLine("ui: " + string.Join(" ", scene.ui.Where(Scene.Shown).Select(go => go.name)));
        Console.WriteLine("texts: " + string.Join(" | ", scene.texts.Where(t => Scene.Shown(t.gameObject) && t.text != "").Select(t => t.name + " \"" + t.text + "\"")));
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "health bar {0:F2}, player {1} layer {2}, cursor {3}, rovers found {4}",
            scene.playerHealth.healthUI.fillAmount, scene.player.transform.position, scene.player.layer, Cursor.lockState, scene.mine.roversFound));
        Console.WriteLine("ores: " + string.Join(", ", scene.ores.Select(o => o.name + " " +
            (!Host.objects.Contains(o.gameObject) ? "broken" : o.bigOre.activeSelf ? "big" : o.mediumOre.activeSelf ? "medium" : o.smallOre.activeSelf ? "small" : "none"))));
        List<string> heard = scene.sounds.Where((s, i) => s.playCount > played[i]).Select(s => s.name).ToList();
        if (heard.Count > 0) Console.WriteLine("sounds: " + string.Join(" ", heard));
        string spawned = string.Join(" ", Host.objects.Except(before).Select(go => go.name));
        if (spawned != "") Console.WriteLine("spawned: " + spawned);
        string destroyed = string.Join(" ", before.Except(Host.objects).Select(go => go.name));
        if (destroyed != "") Console.WriteLine("destroyed: " + destroyed);
        if (SceneManager.requestedScene >= 0) Console.WriteLine("scene asked: " + SceneManager.requestedScene);
        Console.WriteLine("skybox: " + (RenderSettings.skybox != null ? RenderSettings.skybox.name : "default"));
    }
}
