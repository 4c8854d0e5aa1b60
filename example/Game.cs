// Napalm's start: does Unity's part for the game on the engine's stand-in. It builds each scene's objects, with the
// fields the editor would set, runs frames, turns typed steps into keys, clicks and slider moves, and prints the
// screen as text. Steps, one a line: hold KEY[+KEY...] FRAMES, wait SECONDS, call Component.method [ARGUMENT],
// slide OBJECT VALUE, show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Game
{
    /// <summary>
    /// The order gives each scene its build index: Start loads index 0, MainMenu, and SceneManager
    /// looks names up in this array, so Tutoriel is 1 and Outro is 8. Stage reads the last
    /// character of a level's name, so each Level_ name must end in a single digit.
    /// </summary>
    public static readonly string[] Scenes =
        { "MainMenu", "Tutoriel", "Scene_doors", "Level_1", "Level_2", "Level_3", "Level_4", "Level_5", "Outro" };

    /// <summary>
    /// Build turns each name into a Sound whose clip has the same name; Theme and EndMusic loop at
    /// volume 0.5, and every other sound plays once at 0.8.
    /// </summary>
    static readonly string[] SoundNames = { "Theme", "EndMusic", "Coin", "Key", "Door", "Heart", "Jump", "HitEnemy",
        "HitLava", "Fall", "PlayerDeath", "PlayerFootstep", "Ladder", "Slide", "Hit", "CrushSpider" };

    public static void Main()
    {
        Start();
        string line;
        // Reading stops at the end of input, or once a script calls Application.Quit, which sets
        // Engine.quit.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            Do(line);
        }
    }

    // A fresh world on the first scene of the list, its scripts started.
    public static void Start()
    {
        // Reset also drops every sceneLoaded handler, so the handler added next is the only one,
        // and a second Start does not build each scene twice.
        Engine.Reset();
        Engine.scenes = Scenes;
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
        // LoadScene only marks the scene as pending. The scene is built at the end of the first
        // frame of Run(2), and the second frame runs Awake, Start and the first Update of its
        // scripts.
        SceneManager.LoadScene(0);
        Run(2);
    }

    public static void Do(string line)
    {
        // A run of spaces counts as one separator; a blank line, or one starting with #, is
        // skipped without a message.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        try
        {
            switch (words[0])
            {
                case "hold":
                    // "hold RightArrow+Space 30" holds both keys for 30 frames. An unknown key
                    // name or a missing word throws, and the general catch below turns that into
                    // the message.
                    Run(int.Parse(words[2]), words[1].Split('+').Select(Enum.Parse<KeyCode>).ToArray());
                    return;
                case "wait":
                    // Seconds become frames at 60 a second. The number is read with the invariant
                    // culture, so a dot is the decimal mark: "wait 0.5" runs 30 frames.
                    Run((int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60));
                    return;
                case "call":
                    Call(words[1], words.Length > 2 ? words[2] : null);
                    return;
                case "slide":
                    // Setting the value sends onValueChanged only when it differs from the current
                    // one, and Build has wired both sliders to the audio manager's volume setters.
                    GameObject.Find(words[1]).GetComponent<Slider>().value = float.Parse(words[2], CultureInfo.InvariantCulture);
                    return;
                case "show":
                    Show();
                    return;
            }
        }
        catch (TargetInvocationException e)
        {
            // Invoke in Call wraps whatever the called script throws. That exception is printed
            // and the step counts as read, while any other exception, such as a failed parse or a
            // name not found, falls through to the message below.
            Console.WriteLine(e.InnerException);
            return;
        }
        catch (Exception)
        {
        }
        // This is reached by an unknown first word as well as by any step whose reading threw.
        Console.WriteLine("cannot read the step: " + line);
    }

    public static void Run(int frames, params KeyCode[] keys)
    {
        // Run ends early once Engine.quit is set, so the frames left after a quit do nothing.
        for (int i = 0; i < frames && !Engine.quit; i++)
        {
            Engine.Step(keys);
        }
    }

    // What a button, a script or an animation event does: the public method on the active component of that type.
    static void Call(string target, string argument)
    {
        var names = target.Split('.');
        // The type is looked up by name in the assembly that holds the game's scripts. An unknown
        // name gives null, the next line then throws, and Do reports the step as unreadable.
        var type = typeof(PlayerState).Assembly.GetType(names[0]);
        // Single throws unless exactly one public method has that name and takes one parameter
        // when an argument is given, or none when it is not.
        var method = type.GetMethods().Single(m => m.Name == names[1] && m.GetParameters().Length == (argument == null ? 0 : 1));
        var arguments = argument == null ? null
            : new[] { Convert.ChangeType(argument, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
        // When no such object exists, the ArgumentException makes Do print that the step cannot be
        // read.
        method.Invoke(Object.FindObjectOfType(type) ?? throw new ArgumentException(), arguments);
    }

    public static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        // Every object is listed, because each one has a Transform, with its position printed the
        // way Vector3 prints it.
        foreach (Transform t in Object.FindObjectsOfType(typeof(Transform)))
        {
            var o = t.gameObject;
            // When an object has more than one of these, Text wins over Image and Image wins over
            // Slider; an Image shows whether it is enabled.
            string shows = o.GetComponent<Text>() is Text text ? " \"" + text.text + "\""
                : o.GetComponent<Image>() is Image image ? (image.enabled ? " on" : " off")
                : o.GetComponent<Slider>() is Slider slider ? " " + slider.value : "";
            Console.WriteLine(o.name + " " + t.position + shows);
        }
    }

    static GameObject Make(string name, float x, float y, string tag = "Untagged", Transform parent = null)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent;
        o.transform.position = new Vector3(x, y);
        return o;
    }

    /// <summary>
    /// Live and Colliders skip inactive objects, so these menus and screens take no messages and no
    /// contacts until a script activates them.
    /// </summary>
    static GameObject Hidden(string name)
    {
        var o = Make(name, 0, 0);
        o.SetActive(false);
        return o;
    }

    /// <summary>
    /// Boxes are triggers unless told otherwise. Only solid boxes count as a body's own box or hold
    /// a body up in Physics2D.Step, and each new overlap with a trigger sends OnTriggerEnter2D.
    /// </summary>
    static BoxCollider2D Box(GameObject o, float width, float height, bool trigger = true)
    {
        var box = o.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// A pickup is a 1 by 1 trigger centred at height 1. The player's box spans 0 to 2, so walking
    /// along the ground runs into it.
    /// </summary>
    static T Pickup<T>(string name, float x) where T : Component, new()
    {
        var o = Make(name, x, 1);
        Box(o, 1, 1);
        return o.AddComponent<T>();
    }

    static void Build(string scene)
    {
        // Every load builds a fresh audio manager, because the scene change at the end of a frame
        // drops the old scene's objects unless Engine keeps them.
        var audio = Make("AudioManager", 0, 0).AddComponent<AudioManager>();
        audio.sounds = SoundNames.Select(name =>
        {
            bool theme = name is "Theme" or "EndMusic";
            return new Sound
            {
                name = name,
                clip = new AudioClip { name = name },
                type = theme ? Sound.Type.Theme : Sound.Type.SoundEffect,
                loop = theme,
                volume = theme ? 0.5f : 0.8f
            };
        }).ToArray();
        audio.themeSlider = Make("ThemeSlider", 0, 0).AddComponent<Slider>();
        // A slide step on either slider reaches the matching volume setter through these
        // listeners.
        audio.themeSlider.onValueChanged.AddListener(audio.setThemeVolume);
        audio.interactionSlider = Make("InteractionSlider", 0, 0).AddComponent<Slider>();
        audio.interactionSlider.onValueChanged.AddListener(audio.setInteractionVolume);
        if (scene == "MainMenu")
        {
            Make("GlobalControl", 0, 0).AddComponent<GlobalControl>();
            var screen = Make("Screen", 0, 0).AddComponent<Screen>();
            screen.main = Make("Main", 0, 0);
            screen.settings = Hidden("Settings");
            Make("MainScreen", 0, 0).AddComponent<MainScreen>().audioManager = audio;
        }
        else if (scene == "Outro")
        {
            var outro = Make("OutroScreen", 0, 0).AddComponent<OutroScreen>();
            outro.audioManager = audio;
            outro.main = Make("Main", 0, 0);
            outro.settings = Hidden("Settings");
        }
        else
        {
            Stage(scene, audio);
        }
    }

    // Tutoriel, Scene_doors and the levels: the HUD, the player on the ground, the camera, the pause menu, then the scene's own things.
    static void Stage(string scene, AudioManager audio)
    {
        bool tutorial = scene == "Tutoriel", doors = scene == "Scene_doors";
        // The ground runs from start to end, and the camera is held to the same span: -80 to 130
        // in the tutorial, and -10 to 45 elsewhere.
        float start = tutorial ? -80 : -10, end = tutorial ? 130 : 45;
        Make("KeysAmount", 0, 0, "KeysAmount").AddComponent<Text>().text = "0";
        string coins = doors ? "Jackpot" : "CoinsAmount";
        // In Scene_doors the coin counter is named and tagged Jackpot; in every other stage it is
        // CoinsAmount.
        Make(coins, 0, 0, coins).AddComponent<Text>().text = "0";
        for (int i = 1; i <= 5; i++)
        {
            Make("Heart_" + i, 0, 0, "Heart_" + i).AddComponent<Image>();
        }
        var panel = Make("Panel", 0, 0).AddComponent<Panel>();

        // The player starts at -75 in the tutorial and at 0 elsewhere. At height 1 its 1 by 2 box
        // spans 0 to 2, so it stands on the ground's top.
        var player = Make("Player", tutorial ? -75 : 0, 1, "Player");
        player.AddComponent<Rigidbody2D>();
        var behavior = player.AddComponent<CharacterBehavior>();
        var state = player.AddComponent<PlayerState>();
        behavior.regularCollider = Box(player, 1, 2, false);
        behavior.slideCollider = Box(player, 2, 1, false);
        // Moved down by half a unit, the 2 by 1 slide box has its bottom at the same height as the
        // 1 by 2 box: with the player at y 1, both end at 0. It starts disabled, and
        // Physics2D.Step only uses enabled boxes, so it counts only once a script switches it on.
        behavior.slideCollider.offset = new Vector2(0, -0.5f);
        behavior.slideCollider.enabled = false;
        behavior.animator = player.AddComponent<Animator>();
        // This is a mask with only the Ladder layer's bit set. NameToLayer gives the same index
        // that the ladders of Scene_doors are put on.
        behavior.Ladder = 1 << LayerMask.NameToLayer("Ladder");
        // The player's scripts and the panel are linked to each other here, before any Awake runs.
        behavior.playerState = state;
        behavior.panel = panel;
        state.behavior = behavior;
        state.panel = panel;
        panel.playerState = state;

        // Centred at (start + end) / 2, half a unit down and 1 high, the ground's top lies at y 0.
        // In a level it is centred at 17.5 and is 55 wide.
        var ground = Make("Ground", (start + end) / 2, -0.5f);
        ground.layer = LayerMask.NameToLayer("Ground");
        Box(ground, end - start, 1, false);
        behavior.view = Make("Camera", 0, 0).AddComponent<View>();
        behavior.view.xMin = start;
        behavior.view.xMax = end;
        behavior.view.yMin = -10;
        behavior.view.yMax = 40;
        var levels = Make("Levels", 0, 0).AddComponent<Levels>();
        var pause = Make("Pause", 0, 0).AddComponent<Pause>();
        pause.playerState = state;
        pause.audioManager = audio;
        // Only the levels' branch below adds to this list; in the tutorial and Scene_doors it
        // stays empty.
        pause.monsters = new List<MonsterBehavior>();
        pause.pause = Hidden("PauseMenu");
        pause.settings = Hidden("PauseSettings");
        pause.screenReplay = Hidden("Replay");

        // Each door is a 1 by 2 trigger that shares this stage's player state, audio manager and
        // Levels object; goLevel is the number handed to the door's script.
        Doors Door(float x, float y, int goLevel)
        {
            var door = Make("Door_" + goLevel, x, y);
            Box(door, 1, 2);
            var script = door.AddComponent<Doors>();
            script.playerState = state;
            script.levels = levels;
            script.animator = door.AddComponent<Animator>();
            script.goLevel = goLevel;
            script.audioManager = audio;
            return script;
        }

        if (tutorial)
        {
            var tuto = Make("Tuto", 0, 0, "Tuto");
            // This makes six children of Tuto, Tuto_0 to Tuto_5, each tagged with its own name.
            for (int i = 0; i <= 5; i++)
            {
                Make("Tuto_" + i, 0, 0, "Tuto_" + i, tuto.transform);
            }
            Make("Tutoriel", 0, 0).AddComponent<Tutoriel>().characterBehavior = behavior;
            var key = Pickup<Keys>("Key", -60);
            key.playerState = state;
            // In the tutorial the key lies 15 units right of the player, and its door stands near
            // the far end at x 125 with goLevel 0.
            key.door = Door(125, 1, 0);
        }
        else if (doors)
        {
            var magicKey = Pickup<MagicKey>("MagicKey", 3);
            magicKey.playerState = state;
            magicKey.doors = new List<Doors>();
            // n from 1 to 5 puts ladders at x 8, 14, 20, 26 and 32. Each 2 by 12 trigger spans y 0
            // to 12, and a door with goLevel n stands on it at y 10.
            for (int n = 1; n <= 5; n++)
            {
                var ladder = Make("Ladder_" + n, 2 + 6 * n, 6, "Ladder");
                ladder.layer = LayerMask.NameToLayer("Ladder");
                Box(ladder, 2, 12);
                magicKey.doors.Add(Door(2 + 6 * n, 10, n));
            }
            Make("LaddersLevel", 0, 0).AddComponent<LaddersLevel>().playerState = state;
        }
        else
        {
            Pickup<Coins>("Coin", 4).playerState = state;
            Pickup<Hearts>("Heart", 7).playerState = state;
            var key = Pickup<Keys>("Key", 10);
            key.playerState = state;
            // The door's goLevel is the level's last digit plus one: 4 on Level_3, and 6 on
            // Level_5.
            key.door = Door(40, 1, scene[^1] - '0' + 1);
            // This is a 1 by 0.5 trigger tagged Lava, spanning y 0 to 0.5 on the ground at x 13,
            // between the key and the monster's path.
            Box(Make("Lava", 13, 0.25f, "Lava"), 1, 0.5f);

            // The monster has no Rigidbody2D, so gravity does not move it. Of its two child
            // triggers, Head (1 by 0.6, centred at 2.8) sits just above Body, which spans y 0 to
            // 2.4; its waypoints are at x 17 and 23.
            var monster = Make("Monster", 20, 1.2f);
            var walker = monster.AddComponent<MonsterBehavior>();
            walker.speed = 2;
            walker.animator = monster.AddComponent<Animator>();
            walker.waypoints = new[] { Make("Waypoint_1", 17, 1.2f).transform, Make("Waypoint_2", 23, 1.2f).transform };
            Box(Make("Head", 20, 2.8f, "ColliderDestroy", monster.transform), 1, 0.6f);
            Box(Make("Body", 20, 1.2f, "ColliderEnemy", monster.transform), 1, 2.4f);
            pause.monsters.Add(walker);

            // The platform is solid and shares the ground's layer, so a falling body lands on its
            // top at y 4.25. Its waypoints run from x 26 to 34.
            var platform = Make("Platform", 28, 4);
            platform.layer = ground.layer;
            Box(platform, 3, 0.5f, false);
            var mover = platform.AddComponent<MovingPlatform>();
            mover.speed = 2;
            mover.waypoints = new[] { Make("Waypoint_3", 26, 4).transform, Make("Waypoint_4", 34, 4).transform };
        }
    }
}
