// Does the Unity player's part: builds the scene that a name asks for, feeds the player's input
// to the engine stand-in frame by frame, and prints what the game does.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

public class Game
{
    /// <summary>
    /// The output writer is set before Register and LoadScene, so anything printed while the first
    /// scene is built goes to it. A scene name missing from the table sets quit, so every later
    /// Command returns false and no frame ever runs.
    /// </summary>
    public Game(string scene, TextWriter output)
    {
        Engine.output = output;
        Scenes.Register();
        if (Engine.scenes.ContainsKey(scene))
        {
            Engine.LoadScene(scene);
        }
        else
        {
            Engine.Print("scene " + scene + " is not in the build");
            Engine.quit = true;
        }
    }

    // One command a line, each one frame; false once the game has quit.
    public bool Command(string line)
    {
        // Text after a '#' is dropped and runs of spaces collapse, so "axis Horizontal  1 # right"
        // gives the three words axis, Horizontal and 1.
        string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank or comment-only line, or any line after quitting, runs no frame and only reports
        // whether the game still runs.
        if (words.Length == 0 || Engine.quit)
        {
            return !Engine.quit;
        }
        // How many frames the command advances; a command that leaves this at 0 found nothing to
        // act on and is reported as not doable.
        int frames = 1;
        try
        {
            switch (words[0])
            {
                case "press":
                    // A key name outside KeyCode makes Enum.Parse throw ArgumentException, and a
                    // missing word throws IndexOutOfRangeException; both land in the second catch.
                    Input.Press(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "hold":
                    Input.Hold(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "release":
                    Input.Release(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "axis":
                    Input.SetAxis(words[1], Number(words[2]));
                    break;
                case "click":
                    Input.Click();
                    break;
                case "touch":
                    // The phase is parsed ignoring case, so "touch began 10 20" works.
                    Input.AddTouch(Enum.Parse<TouchPhase>(words[1], true), Number(words[2]), Number(words[3]));
                    break;
                case "tap":
                    frames = 0;
                    // The word must be Type.Method. Every script on an active object whose class
                    // name equals Type has that public parameterless method called, so one tap can
                    // reach several scripts. Without a dot, target[1] throws; an unknown method
                    // leaves GetMethod null, so Invoke throws NullReferenceException; both are
                    // reported as not doable.
                    string[] target = words[1].Split('.');
                    foreach (GameObject o in Engine.Objects())
                    {
                        foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour>())
                        {
                            if (b.GetType().Name == target[0] && o.activeInHierarchy)
                            {
                                frames = 1;
                                b.GetType().GetMethod(target[1]).Invoke(b, null);
                            }
                        }
                    }
                    break;
                case "pointer":
                    // Unity sends no pointer events to hidden UI.
                    GameObject pointed = Find(words[2]);
                    // An unknown name makes Find return null, so this line throws
                    // NullReferenceException, which is caught below.
                    if (!pointed.activeInHierarchy)
                    {
                        frames = 0;
                        break;
                    }
                    foreach (MonoBehaviour b in pointed.GetComponents<MonoBehaviour>())
                    {
                        // A second word other than down or up calls nothing, yet a frame still
                        // runs.
                        if (words[1] == "down" && b is IPointerDownHandler down)
                        {
                            down.OnPointerDown(new PointerEventData());
                        }
                        else if (words[1] == "up" && b is IPointerUpHandler up)
                        {
                            up.OnPointerUp(new PointerEventData());
                        }
                    }
                    break;
                case "enter":
                    // Every active Player-tagged object is put on the named object's position; the
                    // named object may itself be inactive, since Find does not check that.
                    Vector3 place = Find(words[1]).transform.position;
                    foreach (GameObject o in Engine.Objects())
                    {
                        if (o.CompareTag("Player") && o.activeInHierarchy)
                        {
                            o.transform.position = place;
                        }
                    }
                    break;
                case "wait":
                    // Seconds become frames, rounded to even: if frameTime were 0.5, "wait 1.25"
                    // gives 2.5 and so 2 frames, while "wait 0" gives 0 and is reported as not
                    // doable.
                    frames = (int)Math.Round(Number(words[1]) / Engine.frameTime);
                    break;
                default:
                    Engine.Print("unknown command: " + line);
                    // Returns before the frame loop, so an unknown command advances no frame.
                    return true;
            }
        }
        catch (TargetInvocationException e)
        {
            // A throw inside a tapped method arrives wrapped; its own type and message are
            // printed, and the frame still runs because frames is 1.
            Engine.Print(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + line);
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException || e is NullReferenceException || e is TargetParameterCountException || e is AmbiguousMatchException)
        {
            // Bad or missing arguments and unresolved names advance no frame.
            Engine.Print("cannot do: " + line);
            return true;
        }
        if (frames == 0)
        {
            Engine.Print("cannot do: " + line);
            return true;
        }
        // The loop stops as soon as a frame sets quit, so a long wait ends with the game.
        for (int i = 0; i < frames && !Engine.quit; i++)
        {
            Engine.Frame();
        }
        return !Engine.quit;
    }

    static float Number(string word)
    {
        // Parsed with the invariant culture, so a decimal point works under any system locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Returns the first object in Engine.Objects order with this name, inactive ones included, or
    /// null if there is none.
    /// </summary>
    static GameObject Find(string name)
    {
        foreach (GameObject o in Engine.Objects())
        {
            if (o.name == name)
            {
                return o;
            }
        }
        return null;
    }

    static void Main(string[] args)
    {
        // Without an argument the PC main menu loads; input is read until it ends or until a
        // command reports that the game has quit.
        Game game = new Game(args.Length > 0 ? args[0] : "MainMenuPc", Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null && game.Command(line))
        {
        }
    }
}
