// Plays Unity's part: registers the scenes, loads the menu and runs the engine stand-in's frame
// loop, driven by one command a line on standard input (see README).
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static void Main(string[] args)
    {
        // The development flag is on when "--development" appears anywhere among the arguments, in
        // any position.
        Debug.isDebugBuild = Array.IndexOf(args, "--development") >= 0;
        Engine.onLog = Console.WriteLine;
        PlayerPrefs.filePath = "game.prefs";
        Scenes.Register();
        Engine.LoadScene("Menu");
        // One frame runs after the menu loads and before any input is read, just as one runs after
        // each click below.
        Engine.Step();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Words are split on single spaces, so "axis Horizontal 0.5" gives three words; a
            // blank line gives one empty word, which matches no case and does nothing.
            string[] words = line.Trim().Split(' ');
            Console.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                case "click":
                    // The button name is the whole trimmed line after the command word, so names
                    // with spaces such as "Mission [1]" still reach Click intact.
                    Click(line.Trim().Substring(words[0].Length).Trim());
                    Engine.Step();
                    break;
                case "axis":
                    // Invariant culture makes "0.5" parse the same whatever the machine's locale.
                    Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                    break;
                case "press":
                    Input.PressButton(words[1]);
                    break;
                case "wait":
                    Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "show":
                    Console.Write(Engine.Render());
                    break;
                case "quit":
                    return;
            }
        }
    }

    static void Click(string name)
    {
        GameObject go = GameObject.Find(name);
        Button button = go != null ? go.GetComponent<Button>() : null;
        // A missing object, an object without a Button, or a button that is not interactable all
        // print a notice instead of clicking.
        if (button == null || !button.interactable)
        {
            Console.WriteLine("No button to click: " + name);
            return;
        }
        button.onClick.Invoke();
    }
}
