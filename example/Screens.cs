// The example's screens: built in code, as the engine's scene files would build them. Art is a
// blank placeholder: a sprite is a named Sprite and nothing more.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// A button of a screen; the example's click calls it.
/// </summary>
public class Button : Behaviour
{
    /// <summary>
    /// Program.Click invokes this in the frame of the click.
    /// </summary>
    public Action onClick;
}

public static class Screens
{
    /// <summary>
    /// Both colors are black; one has alpha 1 and the other alpha 0.
    /// </summary>
    static readonly Color black = new Color(0, 0, 0, 1), clear = new Color(0, 0, 0, 0);

    /// <summary>
    /// Puts the six screens on the build list, in the order the scripts load them by index, and
    /// loads one.
    /// </summary>
    public static void Boot(int sceneBuildIndex)
    {
        // Clearing first lets Boot run again without appending a second copy; each entry pairs a
        // scene name with the method that builds its objects, and its position gives the build
        // index, 0 to 5.
        SceneManager.buildList.Clear();
        SceneManager.buildList.Add(("Intro Screen", Intro));
        // The same Arena builder serves index 1 with four players and index 2 with two.
        SceneManager.buildList.Add(("4P Game Screen", () => Arena(4)));
        SceneManager.buildList.Add(("2P Game Screen", () => Arena(2)));
        SceneManager.buildList.Add(("Menu Screen", Menu));
        SceneManager.buildList.Add(("Options Screen", Options));
        SceneManager.buildList.Add(("Credits Screen", Credits));
        // Engine.Boot destroys everything in play, then loads the scene at that index.
        Engine.Boot(sceneBuildIndex);
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.parent = parent;
        // The parent is set first, so x and y are relative to it.
        made.transform.localPosition = new Vector3(x, y, 0);
        return made;
    }

    /// <summary>
    /// AddComponent sends Awake at once, so a script's Awake runs before any field the callers
    /// assign afterwards; Start, in the first Step, sees those fields.
    /// </summary>
    static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged") where T : Component, new() =>
        Make(name, parent, x, y, tag).AddComponent<T>();

    static Text Label(string name, string text, Transform parent = null, string tag = "Untagged")
    {
        Text label = Add<Text>(name, parent, tag: tag);
        label.text = text;
        return label;
    }

    /// <summary>
    /// Buttons are roots, so Program.Click finds them by name while they are active.
    /// </summary>
    static void Button(string name, Action onClick) => Add<Button>(name).onClick = onClick;

    static BoxCollider2D Box(string name, string tag, float x, float y, float width, float height, bool trigger, Transform parent = null)
    {
        BoxCollider2D box = Add<BoxCollider2D>(name, parent, x, y, tag);
        box.size = new Vector2(width, height);
        // Bounce returns when either collider is a trigger, so a trigger box only reports
        // OnTrigger messages and never turns a body.
        box.isTrigger = trigger;
        return box;
    }

    static void Intro()
    {
        InitialManager manager = Add<InitialManager>("Initial Manager");
        manager.start = black;
        manager.end = clear;
        manager.BlackScreen = Add<Image>("BlackScreen");
        // The intro starts fully black, the same color as manager.start.
        manager.BlackScreen.color = black;
    }

    static void Menu()
    {
        MainManager manager = Add<MainManager>("Main Manager");
        // MusicManager's Awake runs before the AudioSource is added, so the source is there only
        // from Start on.
        Add<MusicManager>("Music", tag: "MainMusic").gameObject.AddComponent<AudioSource>();
        // Each button calls a method bound to this scene's manager.
        Button("Options", manager.LoadOptions);
        Button("Credits", manager.LoadCredits);
        Button("Exit", manager.ExitGame);
    }

    static void Credits()
    {
        MainManager manager = Add<MainManager>("Main Manager");
        Label("Credits", "A 2D local-multiplayer arena game");
        Button("Back", manager.LoadMenu);
    }

    static void Options()
    {
        GameManager game = Add<GameManager>("Game Manager");
        game.countdown = new AudioClip { name = "Countdown", length = 3 };
        SceneMananger scenes = Add<SceneMananger>("Scene Manager");
        scenes.start = clear;
        scenes.end = black;
        // The black screen sits under the Scene Manager and starts transparent and inactive.
        scenes.BlackScreen = Add<Image>("BlackScreen", scenes.transform);
        scenes.BlackScreen.color = clear;
        scenes.BlackScreen.gameObject.SetActive(false);
        // These become "Text 0" to "Text 6", in this order, under the black screen; each is also
        // inactive.
        string[] texts = { "Player 1: A D W S, wave Q", "Player 2: arrows, wave Return", "Player 3: J L I K, wave U",
            "Player 4: F H T G, wave R", "Loading...", "Press any key", "Last one standing scores" };
        for (int i = 0; i < texts.Length; i++)
        {
            Label("Text " + i, texts[i], scenes.BlackScreen.transform).gameObject.SetActive(false);
        }
        scenes.Players2 = Add<Toggle>("2 Players");
        // "2 Players" starts on; Click then keeps exactly one of the two toggles on.
        scenes.Players2.isOn = true;
        scenes.Players4 = Add<Toggle>("4 Players");
        // The rounds label carries the desiredRounds tag and the RoundsChanger that the buttons
        // call with -1 and +1.
        game.desiredRounds = Label("Rounds", "3", tag: "desiredRounds");
        RoundsChanger changer = game.desiredRounds.gameObject.AddComponent<RoundsChanger>();
        Button("-", () => changer.changeRounds(-1));
        Button("+", () => changer.changeRounds(1));
        Button("Start", scenes.LoadGame);
        Button("Back", scenes.LoadMenu);
    }

    /// <summary>
    /// Four paths round a rectangle with corners at (±10, ±5), where the players start. Beyond each
    /// path's end a wall trigger stops the player; both sit far enough apart that a frame's step
    /// (about 0.42) never crosses two at once.
    /// </summary>
    static void Arena(int players)
    {
        Add<Camera>("Main Camera", tag: "MainCamera").gameObject.AddComponent<AudioSource>();
        // Each path is 1.6 thick and centred on a side of the rectangle, with a length of 21.6 or
        // 11.6 so that it runs past the corners.
        Box("Top Path", "HorizontalPath", 0, 5, 21.6f, 1.6f, true);
        Box("Bottom Path", "HorizontalPath", 0, -5, 21.6f, 1.6f, true);
        Box("Left Path", "VerticalPath", -10, 0, 1.6f, 11.6f, true);
        Box("Right Path", "VerticalPath", 10, 0, 1.6f, 11.6f, true);
        // For (-1, 1) the side end sits at (-11.3, 5) with tag leftWall, and the path end sits at
        // (-10, 6.3) with tag upWall.
        foreach ((int x, int y) in new[] { (-1, 1), (1, 1), (-1, -1), (1, -1) })
        {
            Box("Side End", x < 0 ? "leftWall" : "rightWall", x * 11.3f, y * 5, 1.4f, 0.4f, true);
            Box("Path End", y > 0 ? "upWall" : "downWall", x * 10, y * 6.3f, 0.4f, 1.4f, true);
        }
        // The outer walls are solid, so Bounce reverses the spikeball's velocity off them; the
        // spikeball is the only Rigidbody2D built here.
        Box("Top Wall", "Untagged", 0, 8, 30, 1, false);
        Box("Bottom Wall", "Untagged", 0, -8, 30, 1, false);
        Box("Left Wall", "Untagged", -14, 0, 1, 17, false);
        Box("Right Wall", "Untagged", 14, 0, 1, 17, false);

        // All three canvases start disabled.
        Canvas score = Add<Canvas>("Score Canvas", tag: "CanvasScore");
        score.enabled = false;
        Canvas countdown = Add<Canvas>("Countdown Canvas", tag: "CanvasCountdown");
        countdown.enabled = false;
        Label("Countdown", "3 2 1 Go!", countdown.transform);
        Canvas results = Add<Canvas>("Results Canvas", tag: "CanvasResults");
        results.enabled = false;
        Label("Title", "Results", results.transform);
        // GameManager.setScores writes each player's points into a fixed child.
        foreach (string name in players == 2 ? new[] { "Player 2", "Player 1" } : new[] { "Player 3", "Player 2", "Player 4", "Player 1" })
        {
            // This order sets each label's child index under the results canvas, after Title at 0;
            // with two players, Player 2 is child 1 and Player 1 is child 2.
            Label(name, "", results.transform);
        }

        // Row i holds player i + 1's left, right, up, down and wave keys, in the order Player
        // reads them.
        KeyCode[][] keys =
        {
            new[] { KeyCode.A, KeyCode.D, KeyCode.W, KeyCode.S, KeyCode.Q },
            new[] { KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.Return },
            new[] { KeyCode.J, KeyCode.L, KeyCode.I, KeyCode.K, KeyCode.U },
            new[] { KeyCode.F, KeyCode.H, KeyCode.T, KeyCode.G, KeyCode.R },
        };
        // Player 1 starts at (-10, 5) and player 2 at (10, -5), so a two-player game starts in
        // opposite corners.
        int[,] corners = { { -10, 5 }, { 10, -5 }, { 10, 5 }, { -10, -5 } };
        for (int i = 0; i < players; i++)
        {
            Player("Player " + (i + 1), corners[i, 0], corners[i, 1], keys[i], score.transform);
        }

        // The ball is scaled to 0.2 and has a collider of radius 1 and a SpikeBall force of 6.
        Rigidbody2D ball = Add<Rigidbody2D>("Spikeball", tag: "Spikeball");
        ball.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        ball.gameObject.AddComponent<CircleCollider2D>().radius = 1;
        ball.gameObject.AddComponent<SpikeBall>().force = 6;
        // Spikes is nested under Body, and the Shade child starts inactive.
        Make("Spikes", Make("Body", ball.transform).transform);
        Make("Shade", ball.transform).SetActive(false);

        ItemSpawnManager spawner = Add<ItemSpawnManager>("Item Spawn Manager");
        // The spots lie at the middle of the top, bottom, left and right paths, as children of the
        // spawner.
        spawner.spawnSpotArray = new[] { (0, 5), (0, -5), (-10, 0), (10, 0) }
            .Select(spot => Make("Spawn Spot", spawner.transform, spot.Item1, spot.Item2).transform).ToArray();
        // Each of the six prefabs has one field set by its lambda.
        spawner.itemArray = new[]
        {
            Item<CameraFlip>("Camera Flip", item => item.velocity = 2),
            Item<Eclipse>("Eclipse", item => item.timer = 5),
            Item<Freeze>("Freeze", item => item.timer = 3),
            Item<HyperBall>("Hyper Ball", item => item.timer = 4),
            Item<NonStopExpansiveWave>("Non-Stop Wave", item => item.longExpansiveWaveDuration = 3),
            Item<SpikeballDuplicator>("Spikeball Duplicator", item => item.timer = 5),
        };
    }

    /// <summary>
    /// Children: 0 the wave, 1 to 4 the side colliders (left, right, up, down), 5 the frozen mark.
    /// </summary>
    static void Player(string name, float x, float y, KeyCode[] keys, Transform scoreCanvas)
    {
        // The player is a root object tagged Player at its corner; its Awake has already run when
        // these fields are set.
        Players player = Add<Players>(name, null, x, y, "Player");
        // Sprites are named by player and pose, e.g. "Player 1 idle".
        Sprite Art(string pose) => new Sprite { name = name + " " + pose };
        // The renderer starts on the same Sprite object that idleSprite holds.
        player.gameObject.AddComponent<SpriteRenderer>().sprite = player.idleSprite = Art("idle");
        (player.movingLeft, player.movingRight, player.movingUp, player.movingDown) = (Art("left"), Art("right"), Art("up"), Art("down"));
        player.cooldownSprite = Art("cooldown");
        CircleCollider2D body = player.gameObject.AddComponent<CircleCollider2D>();
        body.radius = 1;
        // Because the body is a trigger, its contacts with paths and walls arrive as OnTrigger
        // messages and never bounce it.
        body.isTrigger = true;
        player.gameObject.AddComponent<Animator>().enabled = false;
        player.speed = 25;
        player.expansiveWaveDuration = 0.5f;
        player.expansiveWaveCooldown = 3;
        (player.left, player.right, player.up, player.down, player.wave) = (keys[0], keys[1], keys[2], keys[3], keys[4]);
        // Each player's display is an Image named after the player under the score canvas.
        player.myDisplay = Add<Image>(name + " Display", scoreCanvas);

        // The wave is created first so that it is child 0; while it is inactive it takes no part
        // in physics.
        CircleCollider2D wave = Add<CircleCollider2D>("Wave", player.transform, tag: "wave");
        wave.radius = 2;
        wave.gameObject.SetActive(false);
        var sides = new[] { (PlayerCollider.direction.left, -0.6f, 0f), (PlayerCollider.direction.right, 0.6f, 0f),
            (PlayerCollider.direction.up, 0f, 0.6f), (PlayerCollider.direction.down, 0f, -0.6f) };
        // Each side box sits 0.6 from the centre and carries a PlayerCollider naming its side;
        // Physics skips pairs with the same root, so the sides never meet the player's own
        // colliders.
        foreach ((PlayerCollider.direction side, float dx, float dy) in sides)
        {
            Box(side + " side", "Untagged", dx, dy, 0.4f, 0.4f, false, player.transform).gameObject.AddComponent<PlayerCollider>().collision = side;
        }
        // Created last, so it is child 5.
        Make("Frozen", player.transform).SetActive(false);
    }

    /// <summary>
    /// An item's prefab: a trigger box, its script and child 0, its picture.
    /// </summary>
    static GameObject Item<T>(string name, Action<T> set) where T : MonoBehaviour, new()
    {
        // Each item is a 1 by 1 trigger box at the origin.
        BoxCollider2D item = Box(name, "Untagged", 0, 0, 1, 1, true);
        set(item.gameObject.AddComponent<T>());
        // The picture is the item's only child, so it is child 0, and its sprite carries the
        // item's name.
        Add<SpriteRenderer>("Picture", item.transform).sprite = new Sprite { name = name };
        // Prefab takes the item and its picture out of play, so they get no messages and outlive
        // loads; Instantiate copies them, and each copy's script gets Awake anew.
        return Engine.Prefab(item.gameObject);
    }
}
