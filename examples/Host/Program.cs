using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays Unity's part: starts the scene, then reads commands from standard input and runs a second
/// of frames after each.
/// </summary>
public static class Program
{
    static GameObject root;

    public static void Main()
    {
        root = Scene.Build();
        Scene.Run(1f);
        Show(root.transform, "");

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            var argument = words.Length > 1 ? words[1] : null;
            switch (words[0])
            {
                case "quit":
                    return;
                case "click":
                    var clicked = Find(argument);
                    if (clicked != null)
                        clicked.gameObject.SendMessage("OnClick");
                    break;
                case "slide":
                    var parts = (argument ?? "").Split(' ');
                    var slider = parts.Length == 2 ? Find(parts[0]) : null;
                    if (slider != null)
                        slider.GetComponent<UISlider>().value = float.Parse(parts[1], CultureInfo.InvariantCulture);
                    break;
                case "pause":
                case "resume":
                    VirtualStreamController.Instance.OnApplicationPause(words[0] == "pause");
                    break;
                case "show":
                    var shown = argument == null ? root.transform : Find(argument);
                    if (shown != null)
                        Show(shown, argument ?? "");
                    break;
                default:
                    Console.WriteLine("commands: click PATH, slide PATH VALUE, pause, resume, show [PATH], quit");
                    break;
            }
            Scene.Run(1f);
        }
    }

    static Transform Find(string path)
    {
        var node = Scene.Find(root, path ?? "");
        if (node == null)
            Console.WriteLine("no such path: " + path);
        return node;
    }

    /// <summary>
    /// Prints each visible label's path and text and each visible sprite's sprite name.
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
        for (int i = 0; i < node.childCount; i++)
        {
            var child = node.GetChild(i);
            var repeated = Enumerable.Range(0, node.childCount).Count(j => node.GetChild(j).gameObject.name == child.gameObject.name) > 1;
            Show(child, (path.Length > 0 ? path + "/" : "") + (repeated ? i.ToString() : child.gameObject.name));
        }
    }
}
