/*
 * Drives the game without a player, from a text script: Main boots the first scene, then reads
 * commands one per line and prints what each one produces. Execute dispatches each command.
 * Pointer commands look up the target with Find, check with PointerInput that nothing covers it,
 * act, and then step a frame; wait runs the loop for a number of seconds; screen walks the Canvas
 * tree and lists the sounds playing. Errors that EngineLoop collects during a command are added to
 * that command's output and then cleared, so each error is printed once. Find and Screen only look
 * under the root named Canvas, so Boot must run before any command.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host: builds the first scene, runs frames and plays commands, one a line, from a file or
/// standard input: click NAME, enter NAME, exit NAME, rclick, wait SECONDS, screen.
/// </summary>
public static class Player
{
    public static void Main(string[] args)
    {
        Boot();
        // The commands come from the file named by the first argument, or from standard input when
        // no argument is given.
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            // Blank lines and lines whose first non-space character is "#" are skipped; every
            // other line is trimmed before it runs.
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.Write(Execute(line.Trim()));
        }
    }

    /// <summary>
    /// Builds the first scene (Canvas with GameSceneParent and ControlPanel, the main camera, the
    /// GameManager) and runs the first frame.
    /// </summary>
    public static void Boot()
    {
        EngineLoop.Reset();
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        canvas.AddComponent<Canvas>();
        ((RectTransform)canvas.transform).sizeDelta = new Vector2(1280, 720);
        GameObject parent = new GameObject("GameSceneParent", typeof(RectTransform));
        parent.transform.SetParent(canvas.transform, false);
        GameObject panel = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/ControlPanel"), canvas.transform);
        // Unity names an instantiated copy after its prefab with "(Clone)" added, so the panel is
        // renamed to be found as "ControlPanel".
        panel.name = "ControlPanel";
        new GameObject("Main Camera").AddComponent<Camera>();
        new GameObject("GameManager").AddComponent<CaltaDex.GameManager>();
        // The first frame runs only after every object above exists, so the GameManager starts
        // with the canvas, panel and camera already present.
        EngineLoop.Step();
    }

    /// <summary>
    /// Plays one command; returns what it prints.
    /// </summary>
    public static string Execute(string command)
    {
        // The split is limited to two parts, so a name with spaces stays whole: "click Save
        // Button" gives "click" and "Save Button".
        string[] parts = command.Split(new[] { ' ' }, 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
        string output = string.Empty;
        switch (parts[0])
        {
            case "click":
            case "enter":
            case "exit":
                // Point returns a message when the target is missing or covered, and the frame is
                // stepped either way.
                output = Point(parts[0], arg);
                EngineLoop.Step();
                break;
            case "rclick":
                // Mouse button 1 is the right button, which AdventureController.UpdateScene reads
                // to open the pop-up menu.
                EngineLoop.PressMouseButton(1);
                EngineLoop.Step();
                break;
            case "wait":
                // The invariant culture makes "0.5" parse the same in every locale; a value that
                // does not parse throws out of Execute.
                EngineLoop.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "screen":
                output = Screen();
                break;
            default:
                output = "unknown command: " + command + "\n";
                break;
        }
        foreach (Exception e in EngineLoop.Errors)
        {
            output += "error: " + e.Message + "\n";
        }
        EngineLoop.Errors.Clear();
        return output;
    }

    private static string Point(string action, string name)
    {
        // Find returns null when no active object under the canvas matches.
        GameObject target = Find(name);
        if (target == null) return "no " + name + " on screen\n";
        // A covered target is reported and not acted on.
        GameObject blocker = PointerInput.BlockerOf(target);
        if (blocker != null) return name + " is covered by " + blocker.name + "\n";
        if (action == "click") PointerInput.Click(target);
        else if (action == "enter") PointerInput.Enter(target);
        else PointerInput.Exit(target);
        return string.Empty;
    }

    /// <summary>
    /// The active object under the canvas with that name (or path end "a/b"), the top-most drawn.
    /// </summary>
    public static GameObject Find(string name)
    {
        GameObject found = null;
        foreach (GameObject go in EngineLoop.AllSceneObjects())
        {
            if (!go.activeInHierarchy || go.transform.root.name != "Canvas") continue;
            // A later match replaces an earlier one, so the last match in AllSceneObjects order
            // wins. The "/" before the name keeps "ton" from matching "Button", while
            // "Panel/Button" matches "Canvas/ControlPanel/Panel/Button".
            if (go.name == name || PathOf(go).EndsWith("/" + name)) found = go;
        }
        return found;
    }

    private static string PathOf(GameObject go)
    {
        string path = go.name;
        // The path is built from the root down, for example "Canvas/ControlPanel/Save".
        for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
        return path;
    }

    /// <summary>
    /// What would be drawn: each active object under the canvas with its text, sprite, control
    /// state and fade, then the sounds playing.
    /// </summary>
    public static string Screen()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GameObject root in EngineLoop.Roots)
        {
            if (root.name == "Canvas") Describe(root.transform, 0, sb);
        }
        foreach (GameObject go in EngineLoop.AllSceneObjects())
        {
            AudioSource source = go.GetComponent<AudioSource>();
            // Sounds are gathered from every scene object, not only from those under the canvas.
            if (source != null && source.isPlaying) sb.Append("sound ").Append(go.name).Append(": ").Append(source.clip.name).Append('\n');
        }
        return sb.ToString();
    }

    private static void Describe(Transform t, int depth, StringBuilder sb)
    {
        GameObject go = t.gameObject;
        // The recursion stops here, so an inactive object is left out together with its whole
        // subtree.
        if (!go.activeSelf) return;
        List<string> facts = new List<string>();
        TMP_Text text = go.GetComponent<TMP_Text>();
        if (text != null && text.enabled && text.text.Length > 0) facts.Add("\"" + text.text + "\"");
        Image image = go.GetComponent<Image>();
        if (image != null && image.enabled && image.sprite != null) facts.Add("[" + image.sprite.name + "]");
        Toggle toggle = go.GetComponent<Toggle>();
        if (toggle != null) facts.Add(toggle.isOn ? "on" : "off");
        Slider slider = go.GetComponent<Slider>();
        if (slider != null) facts.Add("value " + slider.value);
        Selectable selectable = go.GetComponent<Selectable>();
        if (selectable != null && !selectable.interactable) facts.Add("not interactable");
        CanvasGroup group = go.GetComponent<CanvasGroup>();
        // Alpha is listed only below 1, with two decimals: 0.5 prints as "alpha 0.50".
        if (group != null && group.alpha < 1f) facts.Add("alpha " + group.alpha.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
        // Each depth level indents by two spaces, so a child of the canvas starts with two spaces.
        sb.Append(new string(' ', depth * 2)).Append(go.name);
        if (facts.Count > 0) sb.Append(' ').Append(string.Join(" ", facts));
        sb.Append('\n');
        foreach (Transform child in t) Describe(child, depth + 1, sb);
    }
}
