/*
 * Drives the game from outside Unity's own loop. Launch resets the Engine, registers the two scene
 * builders and loads scene 0, and every later command moves time on only by calling Engine.Frame.
 * Player input is posted through InFrame so that it runs inside a frame. Touches are set on Engine
 * before each frame, and trigger contacts go straight to Engine.Contact. Objects are found by
 * name, tag or NAME:N through Shown and Nth, and Run turns one console line into these calls,
 * answering missing or malformed arguments with text instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Unity's part of the game: starts it, runs its frames and passes a player's input in. The
/// commands that the console reads and the tests call are the same functions.
/// </summary>
public static class Game
{
    /// <summary>
    /// Numbers in commands and in Click arguments are parsed with this culture, so "0.5" means a
    /// half whatever the machine's locale.
    /// </summary>
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

    // A fresh start of the program; clearData also empties the stored PlayerPrefs.
    public static void Launch(bool clearData = false)
    {
        // The Engine is reset and Activity's recorded calls cleared before anything else, so a
        // second Launch in the same process starts from nothing left by the first.
        Engine.Reset();
        Activity.calls.Clear();
        if (clearData)
        {
            PlayerPrefs.DeleteAll();
        }
        // Wait below assumes this rate when it turns seconds into frames.
        Application.targetFrameRate = 30;
        // Both builders are registered by index before scene 0 is loaded; the Frame that follows
        // gives the new scene one frame before the first command.
        Engine.RegisterScene(0, Scenes.BuildScene0);
        Engine.RegisterScene(1, Scenes.BuildScene1);
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    public static void Wait(float seconds)
    {
        // Seconds become whole frames at 30 per second with Math.Round: 0.5 s gives 15 frames,
        // 1.02 s gives 31 (30.6 rounded), and 0.01 s gives 0.3, which rounds to 0, so no frame
        // runs.
        int frames = (int)Math.Round(seconds * 30);
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
    }

    // What an NGUI button's On Click entry does: the public method on a component of the object,
    // which is the UI root or under it.
    public static string Click(string objectName, string method, params string[] args)
    {
        // The object must be found and have the UI root as its top ancestor; a name that matches a
        // scene-1 object outside the UI is refused.
        GameObject go = Shown(objectName);
        if (go == null || go.transform.root != UIManager.Instance.transform)
        {
            return objectName + " is not on screen";
        }
        foreach (Component c in go.GetComponents<Component>())
        {
            // The first public instance method with the given name and exactly as many parameters
            // as arguments is called; overloads that differ only in parameter types are not told
            // apart, and the order of components and methods decides which one wins.
            foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != method || ps.Length != args.Length)
                {
                    continue;
                }
                object[] values = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                {
                    // Each string is converted to the parameter's type, so "3" for an int
                    // parameter becomes 3; a string that cannot be parsed throws FormatException,
                    // which Run reports as a bad number.
                    values[i] = Convert.ChangeType(args[i], ps[i].ParameterType, Invariant);
                }
                // The call runs inside a frame, and an exception it throws is unwrapped by
                // InFrame.
                InFrame(() => m.Invoke(c, values));
                return "clicked " + objectName + "." + method;
            }
        }
        return objectName + " has no " + method;
    }

    public static string Tap(string objectName)
    {
        UIEventListener listener = Listener(objectName);
        if (listener == null)
        {
            return objectName + " is not on screen or has no listener";
        }
        // A listener without an onClick handler still answers "tapped", and no frame is run in
        // that case.
        if (listener.onClick != null)
        {
            InFrame(() => listener.onClick(listener.gameObject));
        }
        return "tapped " + objectName;
    }

    public static string Drag(string objectName, float dx, float dy)
    {
        UIEventListener listener = Listener(objectName);
        if (listener == null)
        {
            return objectName + " is not on screen or has no listener";
        }
        // Drag and drag end are both delivered within the one frame, the drag passing the whole
        // (dx, dy) as its delta.
        InFrame(() =>
        {
            if (listener.onDrag != null)
            {
                listener.onDrag(listener.gameObject, new Vector2(dx, dy));
            }
            if (listener.onDragEnd != null)
            {
                listener.onDragEnd(listener.gameObject);
            }
        });
        return "dragged " + objectName;
    }

    // A player's input is handled within a frame, as NGUI handles it during Update.
    static void InFrame(Action input)
    {
        // MethodInfo.Invoke wraps a script's exception in TargetInvocationException; rethrowing
        // the inner one through ExceptionDispatchInfo keeps its own type and stack trace, so
        // Program reports the script's exception rather than the wrapper.
        Engine.Post(() =>
        {
            try
            {
                input();
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        });
        // Posting alone does not run the input; this frame does.
        Engine.Frame();
    }

    // An object on screen by its name, or NAME:N for the n-th of that name.
    static GameObject Shown(string objectName)
    {
        // LastIndexOf splits at the final colon, so "row:2" asks Nth for the second active "row";
        // without a colon GameObject.Find is used, which finds only active objects, and a
        // non-numeric suffix makes int.Parse throw FormatException.
        int colon = objectName.LastIndexOf(':');
        return colon < 0 ? GameObject.Find(objectName) : Nth(objectName.Substring(0, colon), int.Parse(objectName.Substring(colon + 1)));
    }

    static UIEventListener Listener(string objectName)
    {
        GameObject go = Shown(objectName);
        return go == null ? null : go.GetComponent<UIEventListener>();
    }

    // One finger down, moved dx pixels, lifted: a frame each.
    public static void Swipe(float dx)
    {
        // All three touches use this fixed start point, and only x changes, by dx.
        Vector2 start = new Vector2(540, 960);
        Engine.SetTouches(new Touch { position = start, phase = TouchPhase.Began });
        Engine.Frame();
        Engine.SetTouches(new Touch { position = start + new Vector2(dx, 0), phase = TouchPhase.Moved });
        Engine.Frame();
        Engine.SetTouches(new Touch { position = start + new Vector2(dx, 0), phase = TouchPhase.Ended });
        Engine.Frame();
    }

    public static string Enter(string name, int n = 1)
    {
        return Contact(name, n, true);
    }

    public static string Leave(string name, int n = 1)
    {
        return Contact(name, n, false);
    }

    static string Contact(string name, int n, bool enter)
    {
        // Enter and Leave share this: the n-th matching active object is touched by the player's
        // object, or the answer is "no NAME N" when either one is missing, as before scene 1 has
        // built the player.
        GameObject target = Nth(name, n);
        if (target == null || PlayerController.Instance == null)
        {
            return "no " + name + " " + n;
        }
        Engine.Contact(PlayerController.Instance.gameObject, target, enter);
        return (enter ? "entered " : "left ") + name + " " + n;
    }

    // The n-th active object (from 1) with that name or tag.
    public static GameObject Nth(string name, int n = 1)
    {
        foreach (GameObject go in Engine.AllObjects())
        {
            // n counts down on each match, and the object is returned when n reaches zero, so n =
            // 2 skips the first match; with n of 0 or less the count never hits zero and null is
            // returned.
            if (go.activeInHierarchy && (go.name == name || go.tag == name) && --n == 0)
            {
                return go;
            }
        }
        return null;
    }

    // The shown panels with their shown labels and sprites, then the state of play.
    public static string Screen()
    {
        StringBuilder sb = new StringBuilder();
        // Only the UI root's direct children count as panels, and one whose own active flag is off
        // is skipped together with everything under it.
        foreach (Transform panel in UIManager.Instance.transform)
        {
            if (!panel.gameObject.activeSelf)
            {
                continue;
            }
            sb.AppendLine("[" + panel.name + "]");
            foreach (UILabel label in Shown<UILabel>(panel))
            {
                sb.AppendLine("  " + label.name + ": " + label.text);
            }
            foreach (UISprite sprite in Shown<UISprite>(panel))
            {
                sb.AppendLine("  " + sprite.name + " (" + sprite.spriteName + ")");
            }
        }
        // GetComponent returns the first AudioSource on the AudioManager's object.
        AudioSource music = AudioManager.Instance.GetComponent<AudioSource>();
        sb.AppendLine("music: " + (music.clip == null ? "none" : music.clip.name) + (music.isPlaying ? " playing" : " stopped"));
        sb.AppendLine("diamonds: " + GameData.Instance.DiamondAllNum + "  best: " + GameData.Instance.BestScore);
        // The score, player and track lines appear only once a PlayerController exists; before
        // that the answer ends at the diamonds line.
        if (PlayerController.Instance != null)
        {
            Transform player = PlayerController.Instance.transform;
            sb.AppendLine("score: " + PlayerCollisionManager.Instance.Score + "  state: " + GameController.Instance.GameState);
            sb.AppendLine("player: " + player.position + " velocity " + player.GetComponent<Rigidbody>().velocity);
            // Counts every object Engine returns that has a RoadItem, active or not.
            sb.AppendLine("track: " + Engine.AllObjects().FindAll(go => go.GetComponent<RoadItem>() != null).Count + " pieces");
        }
        return sb.ToString();
    }

    static List<T> Shown<T>(Transform root) where T : Component
    {
        List<T> found = new List<T>();
        foreach (Transform child in root)
        {
            // An inactive child is skipped with its whole subtree, so a hidden popup's labels
            // never appear even when their own flags are on.
            if (child.gameObject.activeSelf)
            {
                T comp = child.GetComponent<T>();
                if (comp != null)
                {
                    found.Add(comp);
                }
                found.AddRange(Shown<T>(child));
            }
        }
        return found;
    }

    // One command line; the answer to print, or null at quit.
    public static string Run(string line)
    {
        // Words are split on spaces with empty entries dropped, so repeated spaces are harmless; a
        // blank line returns an empty string, which Program prints as an empty line.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return string.Empty;
        }
        try
        {
            switch (w[0])
            {
                case "wait":
                    Wait(float.Parse(w[1], Invariant));
                    return "waited " + w[1] + " s";
                case "click":
                    // w[3..] passes every word after the method name as an argument, and an empty
                    // array when there are none.
                    return Click(w[1], w[2], w[3..]);
                case "tap":
                    return Tap(w[1]);
                case "drag":
                    return Drag(w[1], float.Parse(w[2], Invariant), float.Parse(w[3], Invariant));
                case "swipe":
                    Swipe(float.Parse(w[1], Invariant));
                    return "swiped " + w[1];
                case "enter":
                    // The occurrence number is optional and defaults to the first match.
                    return Enter(w[1], w.Length > 2 ? int.Parse(w[2]) : 1);
                case "leave":
                    return Leave(w[1], w.Length > 2 ? int.Parse(w[2]) : 1);
                case "screen":
                    return Screen();
                case "quit":
                    // Null tells Program to stop reading.
                    return null;
                default:
                    return "unknown command: " + w[0];
            }
        }
        catch (IndexOutOfRangeException)
        {
            // A command with too few words indexes past the array; this and a bad number come back
            // as answers, so the session goes on.
            return "missing arguments: " + line;
        }
        catch (FormatException)
        {
            return "bad number: " + line;
        }
    }
}
