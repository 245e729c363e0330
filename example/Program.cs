// The host's part, as Unity would play it: loads the first scene, builds each scene's objects in code
// (the game's scenes are Unity assets), runs frames and takes typed commands, one a line.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public const float FrameSeconds = 0.02f;
    /// <summary> The scene's script whose public methods its buttons call. </summary>
    public static MonoBehaviour screen;
    /// <summary>
    /// The train's script and the zone it is in: while zone is set, each Frame sends OnTriggerStay
    /// to the player, and Build clears both so nothing from the last scene is replayed in the next.
    /// </summary>
    static Player player;
    static Collider zone;

    /// <summary>
    /// With active false the object starts hidden, so GameObject.Find misses it and a component
    /// added to it gets no Awake call.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    /// <summary> Builds a scene's objects, joined and set as the scene holds them. </summary>
    public static void Build(string scene)
    {
        player = null;
        zone = null;
        // The sound manager is built only while none is registered, so later loads reuse it; its
        // players are set after AddComponent, so they are missing during its Awake but present by
        // its first Start.
        if (SoundManager.Instance == null)
        {
            GameObject sound = Make("SoundManager");
            SoundManager manager = sound.AddComponent<SoundManager>();
            manager.MusicPlayer = Make("MusicPlayer", sound.transform).AddComponent<AudioSource>();
            manager.SoundPlayer = Make("SoundPlayer", sound.transform).AddComponent<AudioSource>();
        }
        GameObject root = Make(scene);
        switch (scene)
        {
            case "splash":
                screen = root.AddComponent<splash>();
                break;
            case "GameStart":
                screen = root.AddComponent<GameStart>();
                break;
            case "GameLevel":
                GameLevel level = root.AddComponent<GameLevel>();
                level.lv = Make("lv").transform;
                // Ten level nodes named 1 to 10, each with Label as child 0 and Lock as child 1;
                // the level list's locks are read by that index.
                for (int i = 1; i <= 10; i++)
                {
                    Transform node = Make(i.ToString(), level.lv).transform;
                    Make("Label", node);
                    Make("Lock", node);
                }
                level.TiShi = Make("TiShi", null, false);
                level.Lab_TiShi = Make("Lab_TiShi", level.TiShi.transform).AddComponent<Text>();
                screen = level;
                break;
            case "Win":
                Make("Title", root.transform);
                Make("Home", root.transform);
                Make("Next", root.transform);
                screen = root.AddComponent<Win>();
                break;
            case "Lose":
                screen = root.AddComponent<Lose>();
                break;
            default:
                Transform train = Make("Train").transform;
                train.localEulerAngles = new Vector3(0, 5, 0);
                player = Make("Player", train).AddComponent<Player>();
                player.TS = Make("TS", null, false);
                player.HLD = Make("HLD").transform;
                GamePlay play = root.AddComponent<GamePlay>();
                play.Train = train;
                play.Max_speed = 10;
                play.ValueSpeed = Make("ValueSpeed").AddComponent<Slider>();
                play.cam1 = Make("cam1");
                play.cam2 = Make("cam2", null, false);
                play.JiaoXue = Make("JiaoXue");
                play.TS1 = Make("TS1", play.JiaoXue.transform);
                play.TS2 = Make("TS2", play.JiaoXue.transform, false);
                play.TS3 = Make("TS3", play.JiaoXue.transform, false);
                play.Hand = Make("Hand", play.JiaoXue.transform).AddComponent<Animation>();
                play.Pause = Make("Pause", null, false);
                Make("Left").AddComponent<Left>();
                Make("Right").AddComponent<Right>();
                Make("Horn").AddComponent<Horn>();
                screen = play;
                break;
        }
    }

    /// <summary> One frame; the train, while in a zone, is reported staying in it, as the engine's physics would. </summary>
    public static void Frame()
    {
        // The stay is sent before the engine frame, so an enter command's own closing frame
        // already reports the train staying.
        if (zone != null) player.gameObject.SendMessage("OnTriggerStay", zone);
        Engine.Frame(FrameSeconds);
    }

    /// <summary> Runs one command, then a frame: a button's handler with its argument, down or up NAME,
    /// speed VALUE, wait SECONDS, enter TAG (the train enters a zone and stays in it), leave. </summary>
    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string arg = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "down":
                // Find skips hidden objects, so a hidden or unknown name fails with a null
                // reference; the handler gets null event data.
                GameObject.Find(arg).GetComponent<IPointerDownHandler>().OnPointerDown(null);
                break;
            case "up":
                GameObject.Find(arg).GetComponent<IPointerUpHandler>().OnPointerUp(null);
                break;
            case "speed":
                GamePlay.Instance.ValueSpeed.value = float.Parse(arg, CultureInfo.InvariantCulture);
                break;
            case "wait":
                // The command's closing frame counts too: wait 2 rounds 2 / 0.02 to 100, this loop
                // runs 99 frames for i from 100 down to 2, and the final Frame makes 100.
                for (int i = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / FrameSeconds); i > 1; i--) Frame();
                break;
            case "enter":
                // The zone is a new object named and tagged after the argument and not kept, so
                // the next load drops it; player is null outside a driving scene, so the message
                // then fails.
                GameObject area = Make(arg);
                area.tag = arg;
                zone = area.AddComponent<Collider>();
                player.gameObject.SendMessage("OnTriggerEnter", zone);
                break;
            case "leave":
                zone = null;
                break;
            default:
                // Only public methods declared on the screen's own class count, so inherited ones
                // such as Invoke can't be typed; the word is converted to the first parameter's
                // type, so StartButton 2 passes the int 2.
                MethodInfo button = screen.GetType().GetMethod(words[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (button == null) throw new ArgumentException("no such command: " + words[0]);
                ParameterInfo[] parameters = button.GetParameters();
                button.Invoke(screen, parameters.Length == 0 ? null : new[] { Convert.ChangeType(arg, parameters[0].ParameterType) });
                break;
        }
        // Every command ends with one frame, so a scene load it queued takes effect before State
        // is printed.
        Frame();
    }

    public static string State()
    {
        // Menus report only the scene name; a driving scene adds speed, x, z and heading, e.g.
        // "Level1 speed 5.00 position (0.00, 7.50) heading 5.0".
        if (!(screen is GamePlay)) return Engine.scene;
        Transform train = GamePlay.Instance.Train;
        return string.Format(CultureInfo.InvariantCulture, "{0} speed {1:0.00} position ({2:0.00}, {3:0.00}) heading {4:0.0}",
            Engine.scene, GamePlay.Instance.cur_speed, train.position.x, train.position.z, train.localEulerAngles.y);
    }

    static void Main()
    {
        Engine.build = scene =>
        {
            Console.WriteLine("load " + scene);
            Build(scene);
        };
        SceneManager.LoadScene("splash");
        Frame();
        Console.WriteLine(State());
        string line;
        // The exit check comes before reading, so the command that asks the activity to exit still
        // prints its state, then ends the loop.
        while (!AndroidJavaObject.calls.Contains("ExitGame") && (line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                // Reflection wraps a button's exception, so its inner message is printed and the
                // loop goes on.
                Console.WriteLine((e.InnerException ?? e).Message);
            }
            Console.WriteLine(State());
        }
    }
}
