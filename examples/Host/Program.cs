/*
 * Builds the scene, runs one second of frames and prints the visible tree. It then reads one
 * command per line until input ends or "quit" comes. Each command can name a path, resolved by
 * Scene.Find, and acts on that node. After each command it runs another second of frames, so the
 * effects land before the next read.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays Unity's part: starts the scene, then reads commands from standard input and runs a second
/// of frames after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var root = Scene.Build();
        Scene.Run(1f);
        Show(root.transform, "");

        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            var words = line.Trim().Split(' ');
            // node is null only when a path was given and not found, so words[1] exists in the
            // message below.
            var node = words.Length > 1 ? Scene.Find(root, words[1]) : root.transform;
            if (node == null)
                Console.WriteLine("no such path: " + words[1]);
            else if (words[0] == "click")
                node.gameObject.SendMessage("OnClick");
            else if (words[0] == "slide" && words.Length == 3)
                node.GetComponent<UISlider>().value = float.Parse(words[2], CultureInfo.InvariantCulture);
            else if (words[0] == "pause" || words[0] == "resume")
            {
                // Calls the pause handler directly, with true for "pause" and false for "resume",
                // then reports the player's state after it.
                VirtualStreamController.Instance.OnApplicationPause(words[0] == "pause");
                Console.WriteLine("playing: " + VirtualStreamController.Instance.UniversalMediaPlayer.IsPlaying);
            }
            else if (words[0] == "show")
                Show(node, words.Length > 1 ? words[1] : "");
            else
                Console.WriteLine("commands: click PATH, slide PATH VALUE, pause, resume, show [PATH], quit");
            Scene.Run(1f);
        }
    }

    /// <summary>
    /// Prints each visible label's path and text, sprite's sprite name and toggle's state; a child
    /// whose name its siblings share is named by its index.
    /// </summary>
    static void Show(Transform node, string path)
    {
        if (!node.gameObject.activeInHierarchy)
            return;
        var label = node.GetComponent<UILabel>();
        if (label != null && label.enabled)
            Console.WriteLine(path + ": " + label.text);
        var sprite = node.GetComponent<UISprite>();
        if (sprite != null && sprite.enabled)
            Console.WriteLine(path + ": [" + sprite.spriteName + "]");
        var toggle = node.GetComponent<UIToggle>();
        if (toggle != null)
            Console.WriteLine(path + ": " + (toggle.value ? "on" : "off"));
        for (int i = 0; i < node.childCount; i++)
        {
            var name = node.GetChild(i).gameObject.name;
            // A name path resolves through FindChild to the first child of that name. So a child
            // is printed by its index when an earlier sibling or the next sibling shares its name;
            // for example, two "Label" children print as 0 and 1.
            var shared = node.FindChild(name) != node.GetChild(i) || i + 1 < node.childCount && node.GetChild(i + 1).gameObject.name == name;
            Show(node.GetChild(i), (path.Length > 0 ? path + "/" : "") + (shared ? i.ToString() : name));
        }
    }
}
