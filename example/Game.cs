// The engine's part: builds the scene that the scripts look up, with blank placeholder art,
// and runs the player loop on typed input lines.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Game
{
    // The Cube prefab.
    public static GameObject cube;

    /// <summary>
    /// Any argument equal to --editor sets Application.isEditor. The loop checks the quit flag
    /// before each read, so it stops when input ends or once a script has called Application.Quit.
    /// </summary>
    public static void Main(string[] args)
    {
        Build(args.Contains("--editor"));
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Play(line);
    }

    // touch X Y, click X Y (screen pixels), wait S (seconds), back.
    public static void Play(string line)
    {
        // Runs of spaces give no empty words. A blank line therefore leaves words empty, no case
        // matches, and Play only runs the one frame at its end.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Every word after the first must parse as a float with a dot decimal, or float.Parse
        // throws. Touch and click read two numbers and throw if fewer are given.
        float[] numbers = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
        switch (words.FirstOrDefault())
        {
            case "touch":
                // Engine.Frame clears the touches at the end of each frame, so scripts see a touch
                // in one frame only.
                Input.touches = new[] { new Touch { position = new Vector2(numbers[0], numbers[1]), phase = TouchPhase.Began } };
                break;
            case "click":
                Input.mousePosition = new Vector3(numbers[0], numbers[1], 0);
                Input.mouseDown = true;
                break;
            case "wait":
                // With deltaTime at 0.02, wait 1 gives 50 steps: this loop runs 49 frames and the
                // frame at the end of Play makes the 50th, one second in all. A quit ends the
                // waiting early.
                for (int i = 1; i < Math.Round(numbers[0] / Time.deltaTime) && !Engine.quit; i++)
                    Engine.Frame();
                break;
            case "back":
                // Input.GetKey(KeyCode.Escape) is true only during the next frame.
                Input.escapeHeld = true;
                break;
        }
        // Runs for every line, known or not, so each line advances time by at least one 0.02
        // second step.
        Engine.Frame();
    }

    static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, y, 0);
        // Set after the position, so the given x and y stay world coordinates: the parent setter
        // keeps the world position and stores the offset.
        if (parent != null)
            o.transform.parent = parent.transform;
        return o;
    }

    static GameObject Box(string name, float x, float y, float width, float height, bool trigger, GameObject parent = null)
    {
        GameObject o = Make(name, x, y, parent);
        BoxCollider2D box = o.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        // OverlapPoint finds a trigger, so it can be tapped, but falling bodies pass through it.
        box.isTrigger = trigger;
        return o;
    }

    static GUIText Text(string name, GameObject parent = null)
    {
        GUIText text = Make(name, 0, 0, parent).AddComponent<GUIText>();
        text.color = new Color(1, 1, 1, 1);
        return text;
    }

    static T Art<T>(string name) where T : UnityEngine.Object, new()
    {
        // A blank asset that carries only its name, which the stubs print when it is shown or
        // played.
        return new T { name = name };
    }

    // The screen is 480 x 800 pixels and shows 1.2 x 2 world units around the camera.
    public static void Build(bool editor)
    {
        // Comes first because it empties the scene, so objects made before it would be lost. It
        // also resets the frame count and the quit flag.
        Engine.Load();
        Application.isEditor = editor;

        GameObject questionMark = Make("QuestionMark", 0, 0);
        questionMark.AddComponent<SpriteRenderer>();
        // Out of the scene it gets no frames and no lookups, but it stays a template that
        // Instantiate can copy.
        Engine.Remove(questionMark);

        GameObject cloud = Make("Cloud", 0, 0);
        cloud.tag = "BackgroundObjects";
        cloud.AddComponent<SpriteRenderer>();
        cloud.AddComponent<RandomSprite>().sprites = new[] { Art<Sprite>("cloud1"), Art<Sprite>("cloud2") };
        Engine.Remove(cloud);

        // Wider than one drop point (0.125) and narrower than two.
        cube = Box("Cube", 0, 0, 0.2f, 0.2f, false);
        cube.tag = "Cube";
        cube.AddComponent<SpriteRenderer>();
        cube.AddComponent<RandomColour>();
        CubeCode code = cube.AddComponent<CubeCode>();
        code.maxSpeed = 3;
        code.loseFace = Art<Sprite>("loseFace");
        code.pop = Art<AudioClip>("pop");
        code.hit = Art<AudioClip>("hit");
        code.lose = Art<AudioClip>("lose");
        cube.AddComponent<Rigidbody2D>();
        cube.AddComponent<AudioSource>();
        CommentAvailableScript comments = cube.AddComponent<CommentAvailableScript>();
        comments.chance = 20;
        comments.questionMark = questionMark.transform;
        Make("Outline", 0, 0, cube).AddComponent<SpriteRenderer>();
        Make("Face", 0, 0, cube).AddComponent<SpriteRenderer>();
        // Remove also takes out the Outline and Face children, and Instantiate copies them back
        // with the cube.
        Engine.Remove(cube);

        GameObject input = Make("InputHandler", 0, 0);
        input.AddComponent<AudioSource>().clip = Art<AudioClip>("click");
        InputHandler handler = input.AddComponent<InputHandler>();

        GameObject global = Make("Global", 0, 0);
        Global rules = global.AddComponent<Global>();
        rules.adLoadInterval = 2;
        rules.maxSpeed = 5;
        rules.speedIncrementInterval = 4;

        GameObject music = Make("MusicHandler", 0, 0);
        music.AddComponent<AudioSource>();
        MusicHandler tracks = music.AddComponent<MusicHandler>();
        tracks.musicTracks = new[] { Art<AudioClip>("track1"), Art<AudioClip>("track2"), Art<AudioClip>("track3") };
        tracks.volumeSpeed = 0.5f;
        tracks.maxVolume = 1;

        // Spans y -1.0 to -0.8 at the bottom of the starting view, wider than the 1.2 unit screen.
        // It is solid, so a cube falling over it lands on its top at -0.8.
        GameObject ground = Box("Ground", 0, -0.9f, 2, 0.2f, false);
        // Nine points at x = i * 0.125 - 0.5, running from -0.5 to 0.5, at y 0.85, just under the
        // top edge of the starting view.
        Transform[] drops = Enumerable.Range(0, 9).Select(i => Make("Drop" + i, i * 0.125f - 0.5f, 0.85f).transform).ToArray();
        for (int i = 0; i < drops.Length; i++)
        {
            drops[i].gameObject.AddComponent<SpriteRenderer>();
            drops[i].gameObject.AddComponent<DropIndicatorColor>().pos = i;
        }

        GameObject camera = Make("Main Camera", 0, 0);
        camera.AddComponent<Camera>().backgroundColor = new Color(0.5f, 0.8f, 1, 1);
        CameraFollow follow = camera.AddComponent<CameraFollow>();
        follow.initialDrop = follow.lastDrop = ground.transform;
        follow.cloud = cloud.transform;
        follow.yOffSet = 0.9f;
        follow.dropIndicators = drops;
        follow.cameraSpeed = 3;
        follow.cloudSpawnInterval = 1;
        follow.targetColour = new Vector4(0, 0, 0.1f, 1);
        follow.maxHeight = 20;
        // As a child of the camera it keeps its offset and moves with it.
        GameObject reset = Box("ResetButton", 0, 0, 0.5f, 0.15f, true, camera);
        reset.AddComponent<Animator>();

        GUIText combo = Text("ComboText");
        ComboTextHandler chain = combo.gameObject.AddComponent<ComboTextHandler>();
        chain.child = Text("ComboTextShadow", combo.gameObject).transform;
        chain.bigFontSize = 60;
        chain.smallFontSize = 30;
        chain.fadeSpeed = 1;
        chain.shrinkSpeed = 60;
        GUIText score = Text("ScoreText");
        Text("ScoreTextShadow", score.gameObject);
        GUIText status = Text("StatusText");
        GUIText statusShadow = Text("StatusTextShadow");

        GameObject banner = Make("Banner", 0, 0.7f);
        banner.AddComponent<Animator>();

        GameObject menu = Make("Menu", 0, 0);
        GameObject start = Box("StartButton", 0, 0.3f, 0.5f, 0.15f, true, menu);
        GameObject login = Box("LoginButton", 0, -0.15f, 0.5f, 0.15f, true, menu);
        GameObject loggedIn = Make("LoggedInButtons", 0, 0, menu);
        Box("AchievementsButton", -0.3f, -0.4f, 0.5f, 0.15f, true, loggedIn);
        Box("LeaderboardButton", 0.3f, -0.4f, 0.5f, 0.15f, true, loggedIn);
        // Hiding the parent hides both buttons too, since activeInHierarchy checks every parent,
        // so they are neither found nor tapped.
        loggedIn.SetActive(false);

        GameObject box = Make("CommentBox", 0, 0.2f);
        box.AddComponent<SpriteRenderer>();
        box.SetActive(false);
        GUIText comment = Text("CommentText");
        CommentText typing = comment.gameObject.AddComponent<CommentText>();
        typing.comments = new[] { "Ouch!", "Hey, that tickles.", "Stop poking me!" };
        typing.speed = 20;
        typing.duration = 1.5f;
        typing.commentBox = box.transform;
        // Inactive objects get no Start or Update, so CommentText only starts once the object is
        // shown.
        comment.gameObject.SetActive(false);

        // Wired last, once every object exists; the lose face is the same sprite the cube prefab
        // uses.
        handler.loseFace = code.loseFace;
        handler.block = cube.transform;
        handler.menuButtons = menu.transform;
        handler.loggedInButtons = loggedIn.transform;
        handler.loginButton = login.transform;
        handler.currentScore = score.transform;
        handler.startButton = start.transform;
        handler.statusText = status.transform;
        handler.statusTextShadow = statusShadow.transform;
        handler.banner = banner.transform;
        handler.commentBox = box.transform;
        handler.commentText = comment.transform;
    }
}
