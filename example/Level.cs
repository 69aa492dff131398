// The game's start. It does the engine's part and no more: it builds the level in code, as a scene
// would, calls the scripts' messages in the engine's order and hands them typed input and contacts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Level
{
    /// <summary>
    /// Maps each contact word typed on a line to the message it sends; "enter" and "stay" reach
    /// only the named object, the other three reach both that object and the ball, and "send" is
    /// handled apart because it names its own message.
    /// </summary>
    static readonly Dictionary<string, string> contactMessages = new Dictionary<string, string>
    {
        ["enter"] = "OnTriggerEnter2D", ["stay"] = "OnTriggerStay2D",
        ["hit"] = "OnCollisionEnter2D", ["rest"] = "OnCollisionStay2D", ["leave"] = "OnCollisionExit2D"
    };

    /// <summary>
    /// List order is the order every message reaches the objects, and find returns the first object
    /// with a name, so a duplicate name would hide the later one.
    /// </summary>
    readonly List<GameObject> objects = new List<GameObject>();
    /// <summary>
    /// The previous state snapshot; handle compares parts by index, so state() must give the same
    /// number of parts in the same order each time.
    /// </summary>
    string[] lastState;

    static void Main()
    {
        Level level = new Level();
        // The first line printed is the full starting state; each later line is the answer to one
        // typed event, until input ends.
        Console.WriteLine(string.Join(" | ", level.lastState));
        for (string line; (line = Console.ReadLine()) != null;)
            Console.WriteLine(level.handle(line));
    }

    public Level()
    {
        // Input is static and outlives a Level, so without this reset, keys, axes and tilt set for
        // an earlier Level in the same process would carry into this one.
        Input.reset();
        // Start runs in list order. The engine sets no order, so here the GameController's Start
        // resets the Press before the Press's own Start.
        foreach ((string name, float x, float y) in new[] {
            ("Start", 0f, 1f), ("Checkpoint1", 10f, 1f), ("Checkpoint2", 20f, 3f), ("DeathZone", 15f, -10f),
            ("Goal", 40f, 1f), ("Crusher", 25f, 2f), ("PressZone", 25f, 1f), ("Door", 35f, 1f),
            ("Ground", 0f, 0f), ("Wall", 2f, 1f), ("TimerText", 0f, 0f), ("TiltText", 0f, 0f), ("JumpButton", 0f, 0f),
            ("SpinButton", 0f, 0f), ("Ball", 0f, 2f), ("Pod", 0f, 2f), ("Camera", 0f, 2f), ("Press", 25f, 4f) })
        {
            GameObject o = new GameObject(name);
            o.transform.position = new Vector3(x, y, 0);
            objects.Add(o);
        }
        // These lookups come after the loop because find only sees objects already in the list.
        GameObject ball = find("Ball"), camera = find("Camera"), press = find("Press");

        camera.AddComponent<Camera>();
        TransformFollower follower = camera.AddComponent<TransformFollower>();
        // The follower's target is a non-public field, so it is set by reflection; if the field is
        // renamed, GetField gives null and SetValue throws a NullReferenceException.
        typeof(TransformFollower).GetField("target", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(follower, ball.transform);
        CameraManager cameraManager = camera.AddComponent<CameraManager>();
        cameraManager.maxCameraXOffset = 2;
        cameraManager.maxCameraSizeGrow = 3;
        // The GameController sits on the Camera object, so a "send Camera ..." line reaches it.
        GameController gc = camera.AddComponent<GameController>();
        gc.startPoint = find("Start");
        gc.playerObject = ball;
        gc.timerText = find("TimerText").AddComponent<Text>();
        gc.resettableObjects = new List<GameObject> { press };

        // Only the ball gets a Rigidbody2D, so the ball is the only object step() moves.
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<CircleCollider2D>();
        PlayerController player = ball.AddComponent<PlayerController>();
        player.gameController = gc;
        player.fixRotationPod = find("Pod").AddComponent<FixRotationPod>();
        player.fixRotationPod.maxRotation = 30;
        player.debugTiltText = find("TiltText").AddComponent<Text>();
        player.maxManualSpin = 3;
        player.maxManualSpeed = 4;
        player.maxSpinSpeed = 20;
        player.maxSpeedX = 8;
        player.maxSpeedY = 10;
        player.torque = 100;
        player.acceleration = 500;
        player.jumpPower = 300;
        player.jumpCooldown = 0.1f;
        player.spinCooldown = 0.1f;
        player.spinPower = 500;

        for (int number = 1; number <= 2; number++)
        {
            Checkpoint checkpoint = find("Checkpoint" + number).AddComponent<Checkpoint>();
            checkpoint.checkpointNumber = number;
            checkpoint.gc = gc;
            // Each checkpoint gets a SpriteRenderer because state() reports its colour.
            checkpoint.gameObject.AddComponent<SpriteRenderer>();
        }
        find("DeathZone").AddComponent<DeathZone>().gc = gc;
        find("Goal").AddComponent<Goal>().gc = gc;
        CrushDetector crusher = find("Crusher").AddComponent<CrushDetector>();
        crusher.gc = gc;
        crusher.framesToBeCrushed = 3;
        find("PressZone").AddComponent<TriggerZone>().objectsToTrigger = new[] { press };
        HydraulicPress hydraulicPress = press.AddComponent<HydraulicPress>();
        hydraulicPress.gc = gc;
        hydraulicPress.animationName = "press";
        // Each clip lasts 0.1 s; with a frame of 0.02 s, a clip played at speed 1 reaches its end
        // after five frames.
        hydraulicPress.hydraulicPressAnimation = addClip(press, "press");
        ReverseAnimationPlay door = find("Door").AddComponent<ReverseAnimationPlay>();
        door.animationName = "open";
        door.animationToPlayReversed = addClip(door.gameObject, "open");
        find("JumpButton").AddComponent<Touchable>();
        find("SpinButton").AddComponent<Touchable>();

        // Every object gets Awake before any object gets Start, so a Start can rely on the Awake
        // work of all the others.
        sendAll("Awake");
        sendAll("Start");
        // The snapshot is taken after Start so that the first event's answer lists only what that
        // event changed.
        lastState = state();
    }

    /// <summary>
    /// The first clip added to an Animation becomes the one its parameterless Play uses.
    /// </summary>
    static Animation addClip(GameObject o, string clipName)
    {
        Animation animation = o.AddComponent<Animation>();
        animation.AddClip(new AnimationClip { length = 0.1f }, clipName);
        return animation;
    }

    /// <summary>
    /// Gives null for an unknown name; handle checks for that, but state() and the constructor
    /// assume every name they use exists.
    /// </summary>
    public GameObject find(string name) => objects.FirstOrDefault(o => o.name == name);

    void sendAll(string methodName) => objects.ForEach(o => o.SendMessage(methodName));

    /// <summary>
    /// One physics step is FixedUpdate, then each body moving by velocity × 0.02, then one frame;
    /// with velocity.x 8, the ball moves 0.16 per step.
    /// </summary>
    void step()
    {
        sendAll("FixedUpdate");
        foreach (GameObject o in objects)
        {
            Rigidbody2D body = o.GetComponent<Rigidbody2D>();
            if (body)
                body.moveBody();
        }
        frame();
    }

    // A rendered frame with no physics step.
    void frame()
    {
        sendAll("Update");
        sendAll("LateUpdate");
        // Clearing the keys that went down only after LateUpdate makes GetKeyDown true through the
        // whole step or frame in which the key was pressed.
        Input.endStep();
    }

    /// <summary>
    /// Takes one typed event and answers with what it changed; a step answers with the whole state.
    /// </summary>
    public string handle(string line)
    {
        // Runs of spaces are collapsed, so "step  2" reads the same as "step 2".
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return "skipped: empty line";
        try
        {
            switch (words[0])
            {
                case "axis": Input.setAxis("Horizontal", number(words[1])); break;
                case "tilt": Input.acceleration = new Vector3(number(words[1]), 0, 0); break;
                // Key names are matched ignoring case; a name outside KeyCode throws
                // ArgumentException and the line is skipped.
                case "key": Input.setKey(Enum.Parse<KeyCode>(words[1], true), true); break;
                case "release": Input.setKey(Enum.Parse<KeyCode>(words[1], true), false); break;
                case "step":
                    // A count of zero or less runs no step, but the answer is still the whole
                    // state.
                    for (int i = int.Parse(words[1]); i > 0; i--)
                        step();
                    break;
                case "frame":
                    for (int i = int.Parse(words[1]); i > 0; i--)
                        frame();
                    break;
                default:
                    bool isSend = words[0] == "send";
                    if (!contactMessages.TryGetValue(words[0], out string message) && !isSend)
                        return "skipped: unknown event " + line;
                    // Every contact pairs the named object with the ball; no other pair can be
                    // typed.
                    GameObject other = find(words[1]), ball = find("Ball");
                    if (!other)
                        return "skipped: no object " + words[1];
                    // The method name is the third word; a missing one throws
                    // IndexOutOfRangeException and is skipped, and an optional fourth word is read
                    // by argument().
                    if (isSend)
                        other.SendMessage(words[2], words.Length > 3 ? argument(words[3]) : null);
                    else if (message.StartsWith("OnTrigger"))
                        other.SendMessage(message, ball.GetComponent<Collider2D>());
                    else
                    {
                        // The contact point is the other object's position; each side receives a
                        // Collision2D naming the opposite object.
                        Vector2 contact = new Vector2(other.transform.position.x, other.transform.position.y);
                        other.SendMessage(message, new Collision2D(ball, contact));
                        ball.SendMessage(message, new Collision2D(other, contact));
                    }
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            // A skipped line leaves lastState as it was, so the next answer still compares against
            // the last state that was read.
            return "skipped: cannot read " + line;
        }
        string[] now = state();
        // For example, "enter Checkpoint1" changes only the Checkpoint1 colour part, so that part
        // alone is returned.
        string[] shown = words[0] == "step" ? now : now.Where((part, i) => part != lastState[i]).ToArray();
        lastState = now;
        return shown.Length == 0 ? "no change" : string.Join(" | ", shown);
    }

    /// <summary>
    /// The invariant culture makes "0.5" read the same whatever the machine's locale.
    /// </summary>
    static float number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// The order decides the type: "true" gives a bool, "3" and "-1" give ints, "0.5" gives a
    /// float, and an unreadable word throws a FormatException that handle catches.
    /// </summary>
    static object argument(string word)
    {
        if (bool.TryParse(word, out bool flag))
            return flag;
        if (int.TryParse(word, out int whole))
            return whole;
        return number(word);
    }

    /// <summary>
    /// Gives twelve parts in a fixed order: eight for the ball, timer, tilt text, pod and camera,
    /// two checkpoint colours and two animations; the tilt text appears without a label.
    /// </summary>
    string[] state()
    {
        Rigidbody2D body = find("Ball").GetComponent<Rigidbody2D>();
        GameObject camera = find("Camera");
        List<string> parts = new List<string>
        {
            "ball " + find("Ball").transform.position, "velocity " + body.velocity, "spin " + format(body.angularVelocity),
            "timer " + find("TimerText").GetComponent<Text>().text, find("TiltText").GetComponent<Text>().text,
            "pod " + find("Pod").transform.rotation, "camera x " + format(camera.transform.position.x),
            "size " + format(camera.GetComponent<Camera>().orthographicSize)
        };
        foreach (string name in new[] { "Checkpoint1", "Checkpoint2" })
            parts.Add(name + " " + find(name).GetComponent<SpriteRenderer>().color);
        foreach ((string name, string clipName) in new[] { ("Press", "press"), ("Door", "open") })
        {
            Animation animation = find(name).GetComponent<Animation>();
            parts.Add(name + " time " + format(animation[clipName].time) + " speed " + format(animation[clipName].speed) + (animation.isPlaying ? " playing" : " stopped"));
        }
        return parts.ToArray();
    }

    /// <summary>
    /// Values are rounded to two decimals before comparison, so a change smaller than about 0.005
    /// is answered with "no change".
    /// </summary>
    static string format(float value) => value.ToString("F2", CultureInfo.InvariantCulture);
}
