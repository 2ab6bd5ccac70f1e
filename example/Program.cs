using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The start: launches the game and plays it on commands read one a line from standard input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Launch();
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
            Commands.Run(line);
    }
}

public static class Commands
{
    const float stepInterval = 0.35f;
    static float nextStep;
    static Player stepping;

    /// <summary>Runs one command: wait S, key K, click NAME, hover NAME or look.</summary>
    public static void Run(string line)
    {
        line = line.Trim();
        int space = line.IndexOf(' ');
        string verb = space < 0 ? line : line.Substring(0, space);
        string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
        switch (verb)
        {
            case "": break;
            case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "key": Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); break;
            case "click": Click(arg); break;
            case "hover": Hover(arg); break;
            case "look": Look(); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    public static void Wait(float seconds)
    {
        for (int frames = Mathf.RoundToInt(seconds * 60f); frames > 0 && !Host.QuitRequested; frames--)
        {
            Host.Frame();
            AnimationEvents();
        }
    }

    // The run clip's animation event: the stand-in Animator plays no clips, so the host calls it.
    static void AnimationEvents()
    {
        Player player = Player._instance;
        if (!player || !player.gameObject.activeInHierarchy) return;
        if (player != stepping)
        {
            stepping = player;
            nextStep = 0f;
        }
        Animator animator = player.GetComponent<Animator>();
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        bool running = animator.enabled && animator.GetBool("isRunning") && body != null && body.velocity.x > 0.1f;
        if (running && Time.deltaTime > 0f && Time.time >= nextStep)
        {
            nextStep = Time.time + stepInterval;
            player.SendMessage("FootstepSounds");
        }
    }

    static void Click(string name)
    {
        // As with Unity's raycasts, a button whose image is hidden takes no click.
        Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name && b.enabled
            && (b.GetComponent<Image>() == null || b.GetComponent<Image>().enabled));
        if (button == null) Console.WriteLine("no button " + name);
        else if (button.interactable) button.onClick.Invoke();
    }

    static void Hover(string name)
    {
        GameObject target = GameObject.Find(name);
        if (target == null) { Console.WriteLine("no object " + name); return; }
        foreach (IPointerEnterHandler handler in target.GetComponents<IPointerEnterHandler>())
            handler.OnPointerEnter(new PointerEventData { pointerEnter = target });
    }

    /// <summary>Prints each active, enabled UI text and text mesh, then this frame's GUI labels.</summary>
    public static void Look()
    {
        foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>())
        {
            if (c is Text t && t.enabled) Console.WriteLine(t.name + ": " + t.text);
            else if (c is TextMesh m) Console.WriteLine(m.name + ": " + m.text);
        }
        foreach (string label in Host.GuiLabels) Console.WriteLine(label);
    }
}
