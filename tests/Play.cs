// Plays a scene through the example's scene table, as a new run of the program: the game's
// assemblies are loaded afresh, so no static state is carried over from another test.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play
{
    /// <summary>
    /// Collectible context. Only the three named assemblies are loaded into it; returning null
    /// leaves every other name to the default context, so their static state is shared between
    /// plays.
    /// </summary>
    class Fresh : AssemblyLoadContext
    {
        public Fresh() : base(true)
        {
        }

        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
            return name.Name == "UnityEngine" || name.Name == "ResonanceAudio" || name.Name == "Assembly-CSharp" ? LoadFromAssemblyPath(path) : null;
        }
    }

    /// <summary>
    /// A new file name each call. The file itself is not created here.
    /// </summary>
    public static string NewSave()
    {
        return Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
    }

    readonly Fresh context = new Fresh();
    readonly StringWriter output = new StringWriter();
    readonly object game;
    /// <summary>
    /// Becomes false once a command returns false, and then stays false.
    /// </summary>
    public bool running = true;

    public Play(string scene, string save = null)
    {
        // The variable is process-wide, which is why tests do not run in parallel.
        Environment.SetEnvironmentVariable("PLAYERPREFS", save ?? NewSave());
        Type type = context.LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, "example.dll")).GetType("Game");
        game = Activator.CreateInstance(type, scene, output);
    }

    public string Output
    {
        get { return output.ToString(); }
    }

    // Runs the commands, one a line, and returns what they printed.
    public string Do(string commands)
    {
        // Remembers where this call's output starts, so only new text is returned.
        int start = output.GetStringBuilder().Length;
        foreach (string line in commands.Split('\n'))
        {
            // The && short-circuit stops any command from running after the game has returned
            // false.
            running = running && (bool)game.GetType().GetMethod("Command").Invoke(game, new object[] { line });
        }
        return output.ToString().Substring(start);
    }

    // Runs frame after frame until what is printed matches, as a player waits for what they hear.
    public Match Until(string pattern, float seconds)
    {
        string heard = "";
        // Frames of 0.02 s: 5 seconds gives 250 frames.
        for (int frame = 0; frame < seconds / 0.02f; frame++)
        {
            // The text accumulates, so a match that spans two frames is still found.
            heard += Do("wait 0.02");
            Match match = Regex.Match(heard, pattern);
            if (match.Success)
            {
                return match;
            }
        }
        Assert.Fail("not heard in " + seconds + " s: " + pattern + "\n" + Output);
        return null;
    }

    public object Static(string type, string field)
    {
        // Reads a public static field from the scripts loaded for this play, not from another
        // play's copy.
        return Scripts().GetType(type).GetField(field).GetValue(null);
    }

    public object Field(string objectName, string type, string field)
    {
        // Uses the first object with that name, and returns null when none has it.
        foreach (object o in (System.Collections.IEnumerable)Engine().GetMethod("Objects").Invoke(null, null))
        {
            if ((string)o.GetType().GetField("name").GetValue(o) == objectName)
            {
                object component = o.GetType().GetMethod("GetComponent", Type.EmptyTypes).MakeGenericMethod(Scripts().GetType(type)).Invoke(o, null);
                return component.GetType().GetField(field).GetValue(component);
            }
        }
        return null;
    }

    Assembly Scripts()
    {
        return Array.Find(context.Assemblies.ToArray(), a => a.GetName().Name == "Assembly-CSharp");
    }

    Type Engine()
    {
        return Array.Find(context.Assemblies.ToArray(), a => a.GetName().Name == "UnityEngine").GetType("UnityEngine.Engine");
    }
}
