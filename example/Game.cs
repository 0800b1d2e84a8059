// The start: builds in code the scene that Unity would load, wires its fields as the scene does, then
// plays it from commands read on standard input, printing after each what a player sees.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Battlehub.SplineEditor;
using UnityEngine;
using UnityEngine.UI;

public class Game
{
    /// <summary>
    /// The list printed after an unknown command. N and S are read in the invariant culture, so
    /// decimals take a point, as in "speed 0.5".
    /// </summary>
    private const string Commands = "play, settings, privacy, moregames, camera, horn, watch, restart, home, escape, "
        + "speed N, direction N, request left|right [must], wait S";

    public readonly TrainController train;
    public readonly UIManager ui;
    public readonly SplineFollow[] cars;
    /// <summary>
    /// Maps each one-word button command to two things: the view object that must be active for the
    /// press to count, and the handler that the press calls.
    /// </summary>
    private readonly Dictionary<string, (GameObject view, Action click)> buttons;

    public static void Main()
    {
        Game game = new Game();
        // No frame has run yet, so this first status shows the scene after Awake and OnEnable
        // only. Start and Update first run with the first escape or wait.
        Console.WriteLine(game.Status());
        string line;
        // isPlaying is tested before each read, so after a command that calls Application.Quit the
        // loop stops without waiting for another line. The end of input stops it too.
        while (Application.isPlaying && (line = Console.ReadLine()) != null)
        {
            game.Command(line);
            Console.WriteLine(game.Status());
        }
    }

    /// <summary>
    /// The main track runs straight along z for 150; the left junction lies at 40, the right at 70, and each
    /// branch follows the main track up to its junction, so the junction lies at the same offset on both.
    /// </summary>
    public Game()
    {
        // Deactivates and forgets the objects, timers and touches of any earlier scene, and sets
        // time and isPlaying back, so each new Game starts from the same state.
        Engine.Reset();
        // With side 0 the main track never leaves the z axis. Its control points run z = 0, 25,
        // 50, 75, 100, 125, 150, evenly spaced, so the distance along it equals z, and it passes
        // through both junction points at z = 40 and 70.
        SplineBase main = Track("Main track", 75, 150, 0);
        DirectionChanger left = Junction(DIRECTION.LEFT, Track("Left branch", 40, 100, -1));
        DirectionChanger right = Junction(DIRECTION.RIGHT, Track("Right branch", 70, 130, 1));

        cars = new SplineFollow[3];
        for (int i = 0; i < cars.Length; ++i)
        {
            cars[i] = Add<SplineFollow>("Car " + (i + 1));
        }
        // Only the first car has a collider, so only its SplineFollow gets OnTriggerEnter from a
        // junction; the other cars never touch one.
        cars[0].gameObject.AddComponent<SphereCollider>();

        train = Add<TrainController>("Train");
        train.initialOffset = 10;
        train.compartmentOffset = 2;
        train.path = main;
        train.startPath = main;
        train.m_follow = cars;
        train.trainSlow = new AudioClip { name = "train slow" };
        train.trainFast = new AudioClip { name = "train fast" };
        train.engineAS = train.gameObject.AddComponent<AudioSource>();
        train.engineSteam = train.gameObject.AddComponent<ParticleSystem>();
        train.cameras = new GameObject[] { new GameObject("camera 1"), new GameObject("camera 2") };
        train.cameras[1].SetActive(false);

        AudioManager audio = Add<AudioManager>("Audio");
        audio.effects = audio.gameObject.AddComponent<AudioSource>();
        // One clip per SOUNDEFFECT, named by the lower-cased enum name, in the order Enum.GetNames
        // gives (by value). Where the values run 0, 1, 2 and on, clips[(int)effect] in
        // AudioManager is the clip named after that effect, and the stub's PlayOneShot prints that
        // name.
        audio.clips = Enum.GetNames(typeof(SOUNDEFFECT)).Select(n => new AudioClip { name = n.ToLower() }).ToArray();

        TitleUI title = Add<TitleUI>("title");
        GameplayUI gameplay = Add<GameplayUI>("gameplay");
        gameplay.leftIndicator = new GameObject("left");
        gameplay.rightIndicator = new GameObject("right");
        gameplay.score = Add<Text>("Score");
        gameplay.score.text = "Score \n0";
        gameplay.speedHandle = Add<Image>("Speed handle");
        gameplay.speedHandleDownState = new Sprite { name = "down" };
        gameplay.speedHandleUpState = new Sprite { name = "up" };
        gameplay.speedSlider = Add<Slider>("Speed slider");
        // The slider's value is dropped because OnChangeTrainSpeed takes none, and the same holds
        // for the direction slider below. The stub Slider calls a listener only when its value
        // actually changes.
        gameplay.speedSlider.onValueChanged.AddListener(v => gameplay.OnChangeTrainSpeed());
        gameplay.directionSlider = Add<Slider>("Direction slider");
        gameplay.directionSlider.onValueChanged.AddListener(v => gameplay.OnChangeDirection());
        ContinueUI continueTimer = Add<ContinueUI>("continue");
        continueTimer.counter = Add<Image>("Counter");
        continueTimer.countSprites = new Sprite[] { new Sprite { name = "0" }, new Sprite { name = "1" }, new Sprite { name = "2" } };
        GameOverUI gameOver = Add<GameOverUI>("game over");
        gameOver.stats = Add<Text>("Stats");

        ui = Add<UIManager>("UI");
        ui.title = title.gameObject;
        ui.gameplay = gameplay;
        ui.continueTimer = continueTimer;
        ui.gameOver = gameOver;

        // Activated only after every field above is set, since SetActive(true) sends Awake and
        // OnEnable at once, in this list's order, so UIManager wakes last. The four view objects
        // are left out and stay inactive here.
        foreach (Component loaded in new Component[] { main, left.newRoute, right.newRoute, left, right, cars[0], cars[1], cars[2], train, audio, ui })
        {
            loaded.gameObject.SetActive(true);
        }

        buttons = new Dictionary<string, (GameObject, Action)>
        {
            { "play", (title.gameObject, title.OnClickPlay) },
            { "settings", (title.gameObject, title.OnClickSettings) },
            { "privacy", (title.gameObject, title.OnClickPrivacyPolicy) },
            { "moregames", (title.gameObject, title.OnClickMoreGames) },
            { "camera", (gameplay.gameObject, gameplay.OnToggleCamera) },
            { "horn", (gameplay.gameObject, gameplay.OnPlayHorn) },
            { "watch", (continueTimer.gameObject, continueTimer.OnWatchVide) },
            { "restart", (gameOver.gameObject, gameOver.OnClickRestart) },
            { "home", (gameOver.gameObject, gameOver.OnClickHome) },
        };
    }

    /// <summary>
    /// Objects are loaded inactive, so that their fields are wired before they wake.
    /// </summary>
    private static T Add<T>(string name) where T : Component, new()
    {
        GameObject gameObject = new GameObject(name);
        // Must happen before AddComponent: on an active object the stub wakes the new behaviour at
        // once, before the caller has set any field.
        gameObject.SetActive(false);
        return gameObject.AddComponent<T>();
    }

    /// <summary>
    /// Straight along z up to fork, then bending towards side (-1 left, 1 right, 0 straight on) until end.
    /// </summary>
    private static SplineBase Track(string name, float fork, float end, float side)
    {
        float bend = end - fork;
        SplineBase track = Add<SplineBase>(name);
        // Seven points make two curves. Point 4 lies straight ahead on z, so both curves leave
        // point 3 in the same direction. For the left branch, fork 40 and end 100 give bend 60 and
        // the points (0,0,0), (0,0,13.3), (0,0,26.7), (0,0,40), (0,0,60), (-20,0,80), (-60,0,100).
        track.ControlPoints = new Vector3[]
        {
            new Vector3(0, 0, 0), new Vector3(0, 0, fork / 3), new Vector3(0, 0, fork * 2 / 3), new Vector3(0, 0, fork),
            new Vector3(0, 0, fork + bend / 3), new Vector3(side * bend / 3, 0, fork + bend * 2 / 3), new Vector3(side * bend, 0, end),
        };
        return track;
    }

    private static DirectionChanger Junction(DIRECTION direction, SplineBase branch)
    {
        DirectionChanger junction = Add<DirectionChanger>(direction + " junction");
        junction.direction = direction;
        junction.newRoute = branch;
        // The first curve of a branch built by Track is straight with evenly spaced control
        // points, so the distance along the branch to point 3 equals its z: 40 on the left branch,
        // 70 on the right.
        junction.newRouteOffset = branch.ControlPoints[3].z;
        junction.transform.position = branch.ControlPoints[3];
        // Both this collider and the first car's keep the stub's default radius of 0.5, so they
        // touch once their centres are less than 1 apart as the car passes the fork.
        junction.gameObject.AddComponent<SphereCollider>();
        return junction;
    }

    public void Command(string line)
    {
        // Empty entries are dropped, so repeated spaces are ignored, and an empty line gives no
        // words and ends in the unknown-command message.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float number = 0;
        // Holds only for exactly two words whose second parses as a float: "speed 0.5" passes,
        // "speed 0,5" and "wait 1 2" do not.
        bool numbered = words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        (GameObject view, Action click) button;
        if (words.Length == 1 && buttons.TryGetValue(words[0], out button))
        {
            if (button.view.activeSelf)
            {
                // The handler runs at once, between frames; nothing that depends on Update, Invoke
                // or a coroutine advances until a later escape or wait runs frames.
                button.click();
            }
            else
            {
                Console.WriteLine("The " + words[0] + " button is not on this screen");
            }
        }
        else if (words.Length == 1 && words[0] == "escape")
        {
            // Press only queues the key for the next frame, and that frame clears it again, so
            // exactly one frame must run for GetKeyDown to see it once.
            Engine.Press(KeyCode.Escape);
            Engine.Run(Engine.Step);
        }
        else if (numbered && (words[0] == "speed" || words[0] == "direction") && !ui.gameplay.gameObject.activeSelf)
        {
            Console.WriteLine("The " + words[0] + " slider is not on this screen");
        }
        else if (numbered && words[0] == "speed")
        {
            ui.gameplay.speedSlider.value = number;
        }
        else if (numbered && words[0] == "direction")
        {
            ui.gameplay.directionSlider.value = number;
        }
        else if (numbered && words[0] == "wait")
        {
            // Runs seconds / Step frames, rounded: "wait 1" runs 64 frames, "wait 0.005" rounds
            // 0.32 to none, and a negative wait runs none.
            Engine.Run(number);
        }
        else if (words.Length > 1 && words[0] == "request" && (words[1] == "left" || words[1] == "right")
            && (words.Length == 2 || words.Length == 3 && words[2] == "must"))
        {
            // The second argument is true just when "must" follows, since the condition above lets
            // a third word through only if it is "must".
            train.OnChangeDirectionRequest(words[1] == "left" ? DIRECTION.LEFT : DIRECTION.RIGHT, words.Length == 3);
        }
        else
        {
            Console.WriteLine("Unknown command '" + line + "'; commands: " + Commands);
        }
    }

    public string Status()
    {
        GameplayUI gameplay = ui.gameplay;
        AudioSource engine = train.engineAS;
        List<string> parts = new List<string>();
        // Each active view adds its own tagged part, so if two views are active at once, both
        // show.
        if (ui.title.activeSelf)
        {
            parts.Add("[title]");
        }
        if (gameplay.gameObject.activeSelf)
        {
            parts.Add("[gameplay] " + gameplay.score.text);
            // A handle without a sprite prints "handle " with no name.
            parts.Add("handle " + gameplay.speedHandle.sprite?.name);
            parts.Add("indicators" + (gameplay.leftIndicator.activeSelf ? " left" : "") + (gameplay.rightIndicator.activeSelf ? " right" : ""));
        }
        if (ui.continueTimer.gameObject.activeSelf)
        {
            parts.Add("[continue] countdown " + ui.continueTimer.counter.sprite.name);
        }
        if (ui.gameOver.gameObject.activeSelf)
        {
            parts.Add("[game over] " + ui.gameOver.stats.text);
        }
        if (parts.Count == 0)
        {
            parts.Add("[no view]");
        }
        parts.Add(train.cameras[train.currentCamera].name);
        parts.Add(string.Format(CultureInfo.InvariantCulture, "speed {0:F2}, engine {1}, steam {2}", cars[0].Speed,
            engine.isPlaying ? engine.clip.name + " at volume " + engine.volume : "off", train.engineSteam.isPlaying ? "on" : "off"));
        parts.Add("first car " + cars[0].transform.position);
        // Newlines, as in the score text "Score \n0", are printed as backslash-n, so each status
        // stays on one line.
        return string.Join(" | ", parts).Replace("\n", "\\n");
    }
}
