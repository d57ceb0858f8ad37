// The host's part, which the Unity engine and its scene files would do: the four scenes built in
// code with blank placeholder art (a texture or material that carries only its name), a frame
// loop, and typed commands in place of mouse and keys. Prints what each command's last frame drew.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Each name becomes a placeholder material, handed in this order to the game manager's
    /// materiali field.
    /// </summary>
    private static readonly string[] rooms = { "Bar", "Cafeteria", "Living Room", "Salon", "Bedroom", "Studio", "Kitchen", "Laundry Room", "Library" };

    public static void Main()
    {
        Register();
        Engine.Load("mainMenu");
        // One frame runs every Start and draws the title screen, so there is a screen to print
        // before the first command.
        Engine.Frame();
        Print(Console.Out);
        string line;
        // Reading stops at the end of input or once a script calls Application.Quit, which sets
        // Engine.Quit.
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
            Command(line, Console.Out);
    }

    public static void Register()
    {
        // Each level is a factory, so every Load builds fresh objects; the field names given must
        // match the script's own fields exactly, or Set fails.
        Engine.Levels["mainMenu"] = () => new[] { Scripted<Title>("menu", ("texture", Art<Texture>("title")), ("texturecrediti", Art<Texture>("credits")),
            ("Customstart", Style("start")), ("customcredits", Style("credits")), ("customexit", Style("exit")), ("customback", Style("back"))).gameObject };
        Engine.Levels["loading"] = () => new[] { Scripted<loadingScreen>("loading", ("texture", Art<Texture>("loading"))).gameObject };
        Engine.Levels["mainScene"] = MainScene;
        Engine.Levels["gameOver"] = () => new[] { Scripted<End>("gameOver", ("texture", Art<Texture>("gameover")), ("Customstart", Style("start")), ("Customexit", Style("exit"))).gameObject };
    }

    /// <summary>Runs one typed command, then prints the screen; says so when it knows no such command or name.</summary>
    public static void Command(string line, TextWriter output)
    {
        // Splitting at most once keeps the rest as one argument, so a name with a space, such as
        // "Living Room", survives for walk.
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        // Only click uses these numbers; for "click 10" point has one entry, the guard fails and
        // the line is reported as unknown.
        string[] point = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            // A case whose when guard fails falls through to the later ones, ending at default
            // unless the word is walk.
            case "click" when point.Length == 2 && Number(point[0], out float x) && Number(point[1], out float y):
                Engine.Click(x, y);
                // Frame clears click and button at the end of the frame that reads them; the
                // second frame draws the screen as that input left it.
                Frames(2);
                break;
            case "press" when argument == "Talk" || argument == "Pick":
                Engine.Press(argument);
                Frames(2);
                break;
            // Walk needs both the named object and a Player-tagged object in the scene, so in the
            // menus walk always gives the message below.
            case "walk" when GameObject.Find(argument) is GameObject place && GameObject.FindGameObjectWithTag("Player") != null:
                Engine.Walk(place);
                Frames(2);
                break;
            case "walk":
                output.WriteLine("nothing here to walk to is called " + argument);
                return;
            case "wait" when Number(argument, out float seconds):
                // With the fixed step of 0.02 seconds, "wait 4.9" runs 245 frames; a zero or
                // negative wait runs none unless a scene has just opened.
                Frames((int)Math.Round(seconds / Time.deltaTime));
                break;
            default:
                output.WriteLine("unknown command: " + line);
                return;
        }
        Print(output);
    }

    private static GameObject[] MainScene()
    {
        // persona, oggetto and stanza are templates: they are not returned, so Load never joins
        // them to the scene, and only copies made through Instantiate can be found or run.
        var persona = new GameObject("persona");
        persona.AddComponent<People>();
        persona.AddComponent<MeshRenderer>();
        persona.AddComponent<Rigidbody>();
        var oggetto = new GameObject("oggetto");
        oggetto.AddComponent<Oggetto>();
        oggetto.AddComponent<MeshRenderer>();
        oggetto.AddComponent<Rigidbody>();
        oggetto.AddComponent<CapsuleCollider>();
        var room = Set(new GameObject("stanza").AddComponent<Stanza>(), ("prefabPersona", persona), ("prefabOggetto", oggetto)).gameObject;
        // The sign is the only MeshRenderer under the room.
        Child(room, "cartello", new Vector3(10, 3, 0)).AddComponent<MeshRenderer>();
        // Eight spawn zones in a 4 by 2 grid inside the 20 by 20 room: k % 4 gives x of 2, 7, 12
        // or 17 and k / 4 gives z of 5 or 15, so k = 5 sits at (7, 0, 15).
        for (int k = 0; k < 8; k++)
            Child(room, "spawnZone" + k, new Vector3(2 + 5 * (k % 4), 0, 5 + 10 * (k / 4)));
        // Engine.Walk and the walk command find the player only by this tag.
        var player = new GameObject("mainPlayer") { tag = "Player" };
        player.AddComponent<Player>();
        player.AddComponent<CharacterController>();
        // SetValue does not convert numbers, so each literal's type (20f a float, 3 an int) must
        // be the field's own.
        GameManager manager = Scripted<GameManager>("ScriptHandler", ("mainPlayer", player), ("terrain", new GameObject("terrain")), ("prefabStanze", new[] { room }),
            ("roomWidth", 20f), ("roomHeight", 20f), ("roomsRow", 3), ("roomsColumn", 3), ("numeroPersone", 8), ("numeroOggetti", 6), ("CurrentTime", 180f),
            ("materiali", rooms.Select(Art<Material>).ToArray()), ("colors", new[] { "Red", "Green", "Blue", "Yellow" }.Select(Art<Material>).ToArray()));
        manager.gameObject.tag = "ScriptHandler";
        manager.gameObject.AddComponent<RandomSpawn>();
        Target target = Scripted<Target>("Target");
        target.gameObject.tag = "Target";
        return new[] { manager.gameObject, target.gameObject };
    }

    /// <summary>An object with one script whose fields are set as Unity's scene loading would set them.</summary>
    private static T Scripted<T>(string name, params (string field, object value)[] fields) where T : Component, new()
    {
        return Set(new GameObject(name).AddComponent<T>(), fields);
    }

    private static T Set<T>(T component, params (string field, object value)[] fields)
    {
        foreach ((string field, object value) in fields)
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        return component;
    }

    private static GameObject Child(GameObject parent, string name, Vector3 offset)
    {
        var child = new GameObject(name);
        child.transform.position = parent.transform.position + offset;
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// The placeholder carries only its name, which is what Print shows as the text of a drawn
    /// texture.
    /// </summary>
    private static T Art<T>(string name) where T : UnityEngine.Object, new()
    {
        return new T { name = name };
    }

    private static GUIStyle Style(string name)
    {
        return new GUIStyle { name = name };
    }

    private static bool Number(string text, out float number)
    {
        // Invariant culture, so "4.9" parses with a dot whatever the machine's locale.
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
    }

    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame();
        // A scene opened at the end of the last frame shows its first frame too.
        if (Time.timeSinceLevelLoad == 0)
            Engine.Frame();
    }

    private static void Print(TextWriter output)
    {
        // Invariant formatting keeps dots in the coordinates; "--" closes each printed screen.
        foreach (Drawn drawn in Engine.Drawing)
            output.WriteLine(FormattableString.Invariant($"{drawn.Kind} {drawn.Text} at {drawn.Rect.x},{drawn.Rect.y} size {drawn.Rect.width}x{drawn.Rect.height}"));
        output.WriteLine("--");
    }
}
