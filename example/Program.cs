// The example: does Unity's part for the game. It builds the scenes (Scenes.cs), runs the frames
// on the stand-in and plays the commands typed on standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Turns text into engine work: each command may change input or move the player, then runs frames
/// through Engine.Frame, and every reply ends with the status line and what the last frame drew.
/// </summary>
public static class Play {
    /// <summary>
    /// Seconds per simulated frame, so wait 1 runs about 20 frames.
    /// </summary>
    public const float frameTime = 0.05f;

    static void Main() {
        Console.Write(start());
        string line;
        while ((line = Console.ReadLine()) != null) {
            Console.Write(command(line));
        }
    }

    /// <summary>Loads the start screen.</summary>
    public static string start() {
        // With the invariant culture, wait parses 0.5 with a dot and the status line prints dots,
        // whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.sceneBuilder = Scenes.build;
        Engine.LoadScene("Menu");
        return screen();
    }

    /// <summary>Plays one command and tells what the screen shows after it.</summary>
    public static string command(string line) {
        // At most two parts: the first word is the command and the rest stays whole, so click Darf
        // ich keeps its space; an empty line gives the empty command and only the status.
        string[] words = line.Trim().Split(' ', 2);
        string name = words.Length > 1 ? words[1].Trim() : "";
        string said = words[0] switch {
            "go" => go(name),
            "press" => frame(() => Input.Press(name)),
            "release" => frame(() => Input.Release(name)),
            "click" => click(name),
            "wait" => wait(name),
            "show" => show(name),
            "" => "",
            _ => "unknown command: " + words[0] + "\n",
        };
        return said + screen();
    }

    static GameObject find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    /// <summary>One frame; when it loads a scene, one more, so that the new scene starts.</summary>
    static string frame(Action before = null) {
        before?.Invoke();
        string scene = Engine.scene;
        Engine.Frame(frameTime);
        // A scene asked for during the frame loads at its end, before its objects got Start or
        // OnGUI; the second frame runs those, so the reply shows the new scene.
        if (Engine.scene != scene) {
            Engine.Frame(frameTime);
        }
        return "";
    }

    /// <summary>The player steps in front of the object, within reach, facing it.</summary>
    static string go(string name) {
        GameObject target = find(name), player = find("Player");
        if (target == null || player == null) {
            return "nothing named " + name + " to walk to\n";
        }
        // A disabled controller, as during Stun, refuses the move.
        if (!player.GetComponent<FirstPersonController>().enabled) {
            return "the player can't move now\n";
        }
        // 1.5 units toward negative z from the target: Izzy at (-3, 1, 0) puts the player at (-3,
        // 1, -1.5), and LookAt then faces +z.
        player.transform.position = target.transform.position - 1.5f * Vector3.forward;
        player.transform.LookAt(target.transform.position);
        return frame();
    }

    static string click(string caption) {
        // Matches the last frame's drawing by caption prefix, then sends the full caption, because
        // GUILayout.Button compares the whole text with Engine.click.
        Drawn button = Engine.drawn.FirstOrDefault(d => d.button && d.text.StartsWith(caption));
        if (button == null) {
            return "no button starting with " + caption + "\n";
        }
        return frame(() => Engine.click = button.text);
    }

    static string wait(string seconds) {
        if (!float.TryParse(seconds, out float time)) {
            return "not a number of seconds: " + seconds + "\n";
        }
        // 0.05 is not exact in binary, so the summed steps may run one frame more than time /
        // frameTime; zero or negative time runs none.
        for (float waited = 0; waited < time; waited += frameTime) {
            frame();
        }
        return "";
    }

    static string show(string name) {
        GameObject thing = find(name);
        if (thing == null) {
            return "nothing named " + name + "\n";
        }
        StringBuilder text = new StringBuilder(name + ": " + (thing.activeInHierarchy ? "active" : "inactive") + "\n");
        foreach (Component component in thing.GetComponents<Component>()) {
            text.Append("  " + component + "\n");
        }
        return text.ToString();
    }

    static string screen() {
        // Null where the scene has no Player, as on the menu; peeing then prints false while the
        // statics keep their last values.
        PlayerStatus player = find("Player")?.GetComponent<PlayerStatus>();
        return $"scene {Engine.scene} | clock {GameMaster.minutes}:{GameMaster.seconds:00}"
            + $" | drunk {PlayerStatus.drunkValue:0.00} ({PlayerStatus.drunkStatus}) | bladder {PlayerStatus.blatterValue:0.00}"
            + $" | money {PlayerStatus.money} | hostility {PlayerStatus.hostility:0.00} | peeing {player?.peeing ?? false}\n"
            + string.Concat(Engine.drawn.Select(d => "  " + d + "\n"));
    }
}
