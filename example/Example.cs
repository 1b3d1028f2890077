// Does the Unity host's part for the game's scripts: builds the scenes of the build order from the
// real classes and runs one frame a line of standard input, printing the state after each.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Example
{
    /// <summary>
    /// A line that is exactly one of these words is sent as a message to the object named "menu"
    /// and is not held as a key.
    /// </summary>
    static readonly string[] buttons = { "EmpezarJuego", "CerrarJuego", "Volver", "Musica" };

    /// <summary>
    /// Runs before Example is first used, from Main or from a test, so LoadScene accepts build
    /// indices 0 to 2 and logs any other index instead of recording it.
    /// </summary>
    static Example() => SceneManager.sceneCountInBuildSettings = 3;

    static void Main()
    {
        Load(0);
        string line;
        // The loop stops when a script has called Application.Quit or when standard input runs
        // out.
        while (!Application.quit && (line = Console.ReadLine()) != null)
            Console.WriteLine(Step(line));
    }

    /// <summary>Builds the scene at this build index in place of the one before: 1 the level, 0 and 2 the menus.</summary>
    public static void Load(int index)
    {
        // Open empties Host.objects and clears any pending request, so only the objects built
        // below exist afterwards.
        SceneManager.Open(index);
        if (index == 1)
            Level();
        else
            Menu();
        // Start runs here, after Level or Menu has set every field, so each Start sees a fully
        // wired scene before the first frame.
        Host.StartAll();
    }

    public static void Menu()
    {
        // Both menu behaviours and the sound go on one object because Step sends button words to
        // "menu" and State reads this AudioSource.
        GameObject menu = new GameObject("menu");
        menu.AddComponent<MainMenu>();
        menu.AddComponent<buttonMusic>();
        menu.AddComponent<AudioSource>().clip = new AudioClip("boton");
    }

    public static void Level()
    {
        GameObject player = Add("player", "Player", 0);
        GameObject legs = Add("legs", "patitas", -2), torso = Add("torso", "torso", -4);
        legs.AddComponent<patitasAction>();
        legs.AddComponent<SpriteRenderer>();
        torso.AddComponent<torsoAction>();
        torso.AddComponent<SpriteRenderer>();

        // The clips are named placeholders, and State reports the player's current clip by these
        // names.
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.patitas = legs;
        movement.torso = torso;
        movement.run = new AudioClip("run");
        movement.headRoll = new AudioClip("headRoll");
        movement.sacarParte = new AudioClip("sacarParte");
        movement.ponerParte = new AudioClip("ponerParte");
        movement.arrastrarse = new AudioClip("arrastrarse");
        movement.saltar = new AudioClip("saltar");
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        player.AddComponent<Rigidbody2D>();
        GrabController grab = player.AddComponent<GrabController>();
        // These markers are children of the player and follow it: with the player at x 0 they sit
        // at world x 0.5 and 1.5.
        grab.grabDetect = Add("grabDetect", null, 0.5f, 0, player.transform).transform;
        grab.boxHolder = Add("boxHolder", null, 1.5f, 0, player.transform).transform;
        grab.rayDist = 3;
        Add("push", "Playerpush", 0.5f, 0, player.transform);

        Add("ground", "ground", 0, -1).transform.localScale = new Vector3(100, 1, 1);
        GameObject box = Add("box", "Box", 3);
        // The box is the only object given a Collider2D, so it is the only thing Physics2D.Raycast
        // can hit.
        box.AddComponent<Collider2D>();
        // The host moves this body by its velocity each frame unless it is kinematic.
        box.AddComponent<draggin>().rb = box.AddComponent<Rigidbody2D>();
        Platform platform = Add("platform", "Platform", 8).AddComponent<Platform>();
        // One transform at x 8 is both pos1 and startPos, so the platform starts on pos1; pos2 is
        // 4 units along at x 12.
        platform.pos1 = platform.startPos = Add("pos1", null, 8).transform;
        platform.pos2 = Add("pos2", null, 12).transform;
        platform.speed = 2;
        Add("body", "miCuerpo", 16);

        // The MainCamera tag is what Camera.main looks for; the z of -10 is part of what the
        // camera test compares.
        GameObject camera = Add("Main Camera", "MainCamera", 0);
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<cameraController>().personaje = player;
        camera.AddComponent<ParallaxCamera>();
        Transform background = Add("background", null, 0).transform;
        background.gameObject.AddComponent<ParallaxBackground>();
        // Child order counts: State lists the background's children in this order, and "sun"
        // between the two layers gets no ParallaxLayer.
        Add("far", null, 0, 0, background).AddComponent<ParallaxLayer>().parallaxFactor = 0.5f;
        Add("sun", null, 0, 5, background);
        Add("near", null, 0, 0, background).AddComponent<ParallaxLayer>().parallaxFactor = 0.25f;

        // As the editor's scene view would, once.
        foreach (GameObject o in Host.objects)
            o.SendMessage("OnDrawGizmos");
    }

    static GameObject Add(string name, string tag, float x, float y = 0, Transform parent = null)
    {
        GameObject o = new GameObject(name) { tag = tag };
        // The parent is set before the local position, so x and y count from the parent, which is
        // how the player's children end up 0.5 and 1.5 ahead of it.
        o.transform.parent = parent;
        o.transform.localPosition = new Vector3(x, y);
        return o;
    }

    /// <summary>The object of that name in the loaded scene, active or not.</summary>
    public static GameObject Get(string name) => Host.objects.FirstOrDefault(o => o.name == name);

    /// <summary>Runs one line of input as one frame, loads the scene a script asked for and tells the state.</summary>
    public static string Step(string line)
    {
        // Empty entries are dropped, so "right space" holds two keys and an empty line holds none,
        // which releases every key.
        string[] keys = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A line of exactly three words starting with touch or leave is a contact event, and it is
        // then run as a frame with no keys held.
        if (keys.Length == 3 && (keys[0] == "touch" || keys[0] == "leave"))
        {
            // Find sees only active objects, so a contact with a part that has been switched off
            // does nothing.
            Contact(keys[0] == "touch" ? "OnCollisionEnter2D" : "OnCollisionExit2D", GameObject.Find(keys[1]), GameObject.Find(keys[2]));
            keys = [];
        }
        else if (keys.Length == 1 && buttons.Contains(keys[0]))
        {
            // Outside a menu scene there is no "menu" object, and the word then only runs an empty
            // frame.
            GameObject.Find("menu")?.SendMessage(keys[0]);
            keys = [];
        }
        // The frame runs after the contact, so each Update already sees what the collision
        // handlers set.
        Host.Frame(keys);
        // LoadScene only records the index, so the new scene is built here, after every Update of
        // this frame has run.
        if (SceneManager.requested is int index)
            Load(index);
        return State();
    }

    static void Contact(string message, GameObject a, GameObject b)
    {
        if (a == null || b == null)
            return;
        // Each side gets a Collision2D that carries the other object, so both objects' handlers
        // run.
        a.SendMessage(message, new Collision2D(b));
        b.SendMessage(message, new Collision2D(a));
    }

    static string State()
    {
        string scene = "scene " + SceneManager.GetActiveScene().buildIndex;
        GameObject player = Get("player");
        // With no player the scene is a menu, and only whether the menu's music plays is reported.
        if (player == null)
            return $"{scene} music {Get("menu").GetComponent<AudioSource>().isPlaying}";
        Animator anim = player.GetComponent<Animator>();
        AudioSource audio = player.GetComponent<AudioSource>();
        Transform box = Get("box").transform, background = Get("background").transform;
        Rigidbody2D boxBody = box.GetComponent<Rigidbody2D>();
        // GetBool gives false for names that were never set, so only flags set to true are listed.
        string flags = string.Join(",", new[] { "Moving", "isJumping", "canRun", "onground", "canGrab" }.Where(anim.GetBool));
        string layers = string.Join(" ", Enumerable.Range(0, background.childCount).Select(i => background.GetChild(i))
            .Select(layer => $"{layer.name} {layer.position.x:F2}"));
        // When the box is held its parent's name is printed, for example "boxHolder"; otherwise
        // "none".
        return $"{scene} player {player.transform.position} v {player.GetComponent<Rigidbody2D>().velocity} [{flags}]"
            + $" clip {audio.clip?.name} loop {audio.loop} legs {Get("legs").activeSelf} torso {Get("torso").activeSelf}"
            + $" box {box.position} in {box.parent?.name ?? "none"} mass {boxBody.mass} kinematic {boxBody.isKinematic}"
            + $" platform {Get("platform").transform.position} camera {Get("Main Camera").transform.position} {layers}";
    }
}
