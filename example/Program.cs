/*
 * Runs the game as a console program. Main loads the scene through GameScene, runs half a second
 * of frames and prints the state. It then reads one command per line until "quit" or end of input,
 * and saves PlayerPrefs on the way out. Run turns each command into made-up input, an HApi call or
 * a direct button or pointer call, and runs frames so that the game reacts; the value it returns
 * decides whether PrintState prints the screen again. The last stage config seen through
 * GameEvents.StageStarted is shared by the map line and the gizmos command.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using CalsaLio.API;
using CalsaLio.Windows;
using CalsaLio.Windows.Windows;
using PaperToss.Configs;
using PaperToss.Gameplay;
using PaperToss.Objects;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace PaperToss.Example
{
    /// <summary>
    /// Plays the engine player's part: loads the game scene, runs frames, turns typed lines into
    /// touches, keys and clicks, and prints what the screen shows.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Null until a stage has started. MapLine then prints an empty floor, and Gizmos hands
        /// null to the renderer.
        /// </summary>
        private static StageConfig stageConfig;

        public static void Main(string[] args)
        {
            // "--data ./save" gives "./save". If the flag is missing, or is the last argument, the
            // fallback is ".papertoss" in the user profile folder.
            var dataIndex = Array.IndexOf(args, "--data");
            var data = dataIndex >= 0 && dataIndex + 1 < args.Length
                ? args[dataIndex + 1]
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".papertoss");

            // Added before Load, so a stage that starts while the scene is loading is still
            // recorded.
            GameEvents.StageStarted.AddListener(config => stageConfig = config);

            GameScene.Load(AppContext.BaseDirectory, data);
            // Half a second of frames, the same wait used after the commands that open, close or
            // change windows.
            EngineHost.RunSeconds(0.5f);
            Console.WriteLine($"Paper toss, save in {data}. Type a command, or 'help'.");
            PrintState();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Empty entries are dropped, so "  tap  540 300" becomes tap, 540 and 300.
                var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                // Leaving the loop instead of returning lets PlayerPrefs.Save run.
                if (words[0] == "quit")
                    break;

                try
                {
                    // The trimmed line is passed as well because dev and window read the text
                    // after their keyword as one string, keeping its spaces and '|'.
                    if (Run(words, line.Trim()))
                        PrintState();
                }
                catch (FormatException)
                {
                    // Thrown by Number for a word that is not a number, as in "tap a b".
                    Console.WriteLine($"Numbers expected: {line.Trim()}");
                }
                catch (IndexOutOfRangeException)
                {
                    // Thrown when words[n] is missing, as in "tap 540"; other exceptions are not
                    // caught here.
                    Console.WriteLine($"Missing arguments: {line.Trim()}");
                }
            }

            // Also reached at end of input, when ReadLine returns null.
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Parsing uses the invariant culture, so "0.5" reads the same whatever the system locale.
        /// </summary>
        private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

        /// <summary>
        /// Runs one command; false when there is nothing new on the screen to show.
        /// </summary>
        private static bool Run(string[] words, string line)
        {
            switch (words[0])
            {
                case "swipe":
                    // For example, "swipe 540 200 540 1400 0.3" swipes upward over 0.3 seconds.
                    // Without the fifth word the swipe takes SWIPE_SECONDS.
                    GameScene.Swipe(new Vector2(Number(words[1]), Number(words[2])), new Vector2(Number(words[3]), Number(words[4])),
                        words.Length > 5 ? Number(words[5]) : GameScene.SWIPE_SECONDS);
                    return true;
                case "tap":
                    GameScene.Tap(new Vector2(Number(words[1]), Number(words[2])));
                    return true;
                case "wait":
                    EngineHost.RunSeconds(Number(words[1]));
                    return true;
                // The guard admits only "key escape"; any other key name falls through to the
                // unknown-command message. The queued frame carries no touches, only the key.
                case "key" when words.Length > 1 && words[1] == "escape":
                    EngineHost.QueueFrame(new Touch[0], KeyCode.Escape);
                    EngineHost.RunFrames(1);
                    return true;
                case "click" when words.Length > 1 && (words[1] == "next" || words[1] == "close"):
                    return Click(words[1]);
                case "pause":
                case "resume":
                    // "pause" passes true and "resume" passes false; one frame then runs.
                    HApi.Gameplay.PauseGame(words[0] == "pause");
                    EngineHost.RunFrames(1);
                    return true;
                case "continue":
                    // Checked here so that the player sees why nothing happens; ContinueGame
                    // itself returns without a word when the stage is not lost.
                    if (!HApi.Gameplay.IsLost)
                    {
                        Console.WriteLine("Nothing to continue: the stage is not lost.");
                        return false;
                    }

                    HApi.Gameplay.ContinueGame();
                    EngineHost.RunSeconds(0.5f);
                    return true;
                case "dev":
                    // The line is trimmed, so the text from index 3 is whatever follows "dev".
                    // "dev" alone gives an empty name, which lists the actions.
                    return Dev(line.Substring(3).Trim());
                case "window":
                    // "window Hi | Welcome back" gives the title "Hi" and the text "Welcome back".
                    // With no '|', the text is empty.
                    var parts = line.Substring(6).Split('|');
                    var window = GameScene.Factory.CreateWindow<InfoWindow>();
                    // When Instance is null, InitWindow is skipped but Show is still called.
                    window.Instance?.InitWindow(parts[0].Trim(), parts.Length > 1 ? parts[1].Trim() : string.Empty);
                    window.Show();
                    EngineHost.RunSeconds(0.5f);
                    return true;
                case "backdrop":
                    var fade = GameScene.Fade.GetComponent<Image>();
                    // The backdrop counts as tappable only while its Image is both enabled and a
                    // raycast target.
                    if (!fade.enabled || !fade.raycastTarget)
                    {
                        Console.WriteLine("The backdrop takes no taps now.");
                        return false;
                    }

                    // OnPointerClick is called directly instead of going through a raycast.
                    GameScene.Fade.OnPointerClick(new PointerEventData(EventSystem.current));
                    EngineHost.RunSeconds(0.5f);
                    return true;
                case "hidetop":
                    GameScene.Windows.HideTopWindow();
                    EngineHost.RunSeconds(0.5f);
                    return true;
                case "gizmos":
                    // Gizmos prints its own lines and moves nothing, so the state is not printed
                    // again.
                    Gizmos();
                    return false;
                case "state":
                    // Returns true only so that the state is printed.
                    return true;
                case "help":
                    Console.WriteLine("swipe x1 y1 x2 y2 [seconds] | tap x y | wait seconds | key escape | click next|close | pause | resume | continue");
                    Console.WriteLine("dev | dev <name> | window <title> | <text> | backdrop | hidetop | gizmos | state | quit   (x, y in screen pixels, 1080x1920, y up)");
                    return false;
                default:
                    Console.WriteLine($"Unknown command: {line}. Type 'help'.");
                    return false;
            }
        }

        /// <summary>
        /// The summary window's buttons; "close" is the top stacked window's close button while one is open.
        /// </summary>
        private static bool Click(string button)
        {
            var top = GameScene.Windows.GetTop();
            // "close" targets the top stacked window when there is one, and otherwise the summary
            // window; "next" always targets the summary window's OkButton.
            var window = button == "close" && top != null ? (Window) top : GameScene.Summary;
            // activeInHierarchy is false also when a parent is inactive.
            if (!window.gameObject.activeInHierarchy)
            {
                Console.WriteLine("No window shows that button.");
                return false;
            }

            // Invoking onClick directly skips raycasts, so a graphic lying over the button does
            // not block it.
            window.transform.Find(button == "next" ? "OkButton" : "CloseButton").GetComponent<Button>().onClick.Invoke();
            EngineHost.RunSeconds(0.5f);
            return true;
        }

        private static bool Dev(string name)
        {
            var actions = HApi.Development.CustomActions;
            if (name.Length == 0)
            {
                // Each group's Key is a category, and the group lists its action names in priority
                // order, as in "Default: a, b".
                foreach (var category in actions.ActionsByCategory)
                    Console.WriteLine($"{category.Key}: {string.Join(", ", category)}");
                return false;
            }

            // Add replaces any action of the same name, so a name matches at most one action.
            if (!actions.RunCustomAction(name))
            {
                Console.WriteLine($"No developer action '{name}'. Type 'dev' for the list.");
                return false;
            }

            EngineHost.RunSeconds(0.5f);
            return true;
        }

        /// <summary>
        /// The editor's outline of the current stage, drawn by a MapEditorRenderer.
        /// </summary>
        private static void Gizmos()
        {
            var editorObject = new GameObject("MapEditor");
            // lvlCfg is the last stage config seen, or null before any stage has started.
            editorObject.AddComponent<MapEditorRenderer>().lvlCfg = stageConfig;
            foreach (var (from, to, color) in EngineHost.DrawGizmos())
                Console.WriteLine($"line {from} -> {to} in {ColorName(color)}");
            // Destroyed at once so that the temporary renderer does not stay in the scene for
            // later frames.
            Object.DestroyImmediate(editorObject);
        }

        /// <summary>
        /// Matching needs exact equality with one of the five named colours. With no match,
        /// FirstOrDefault returns a default tuple whose name is null, and the colour's own ToString
        /// is printed instead.
        /// </summary>
        private static string ColorName(Color color) =>
            new[] {("white", Color.white), ("yellow", Color.yellow), ("red", Color.red), ("cyan", Color.cyan), ("green", Color.green)}
                .FirstOrDefault(c => c.Item2 == color).Item1 ?? color.ToString();

        private static void PrintState()
        {
            var label = GameScene.LevelLabel.enabled ? GameScene.LevelLabel.text : "(hidden)";
            // The ring counts as hidden once its x scale is at or below 0.5.
            var ring = GameScene.Ring.localScale.x > 0.5f
                ? $"ring {GameScene.RingText.text}, fills required {GameScene.RingFills[0].fillAmount:F2} hitted {GameScene.RingFills[1].fillAmount:F2} throwed {GameScene.RingFills[2].fillAmount:F2}"
                : "ring hidden";
            var windRenderer = GameScene.Wind.GetComponent<SpriteRenderer>();
            // The wind value is read from a ScriptableObject asset each time the state is printed.
            var windValue = (float) Resources.Load<DORNEREL.ScriptableVariables.FloatVariable>("ScriptableVariables/WindForce");
            var wind = windRenderer.enabled
                ? $"wind {windValue:F1} shown {(GameScene.Wind.transform.localScale.x < 0 ? "left" : "right")}, length {GameScene.Wind.transform.Find("End").localPosition.x:F2}"
                : $"wind {windValue:F1} hidden";
            Console.WriteLine($"{label} | score {HApi.Gameplay.CurrentScore} | {ring} | {wind}");

            Console.WriteLine(MapLine());
            var ball = GameObject.FindWithTag("Ball");
            var bin = GameObject.FindWithTag("Basket");
            var laying = Object.FindObjectsOfType<LayingBall>();
            var particles = Object.FindObjectsOfType<SpriteCurveAnimation>();
            // BallState reads the ball's private state. The sprite name shows which ball sprite is
            // in use.
            Console.WriteLine($"ball {(ball == null ? "none" : $"{BallState(ball)} at {(Vector2) ball.transform.position}, {ball.GetComponent<SpriteRenderer>().sprite.name}")}"
                              + $" | bin {(bin == null ? "none" : ((Vector2) bin.transform.position).ToString())}"
                              + $" | laying balls {laying.Length}{(laying.Length > 0 ? ": " + string.Join(" ", laying.Select(l => (Vector2) l.transform.position)) : string.Empty)}"
                              + $"{(particles.Length > 0 ? " | particles: " + string.Join(", ", particles.Select(p => p.name)) : string.Empty)}");

            var windows = GameScene.Windows;
            // Only an InfoWindow on top has its title printed; any other window type gives null
            // here.
            var top = windows.GetTop() as InfoWindow;
            Console.WriteLine($"veil {GameScene.Veil.color.a:F2} | windows {windows.WindowsCount}{(top != null ? $", top \"{Text(top, "Title")}\"" : string.Empty)}"
                              + $"{(GameScene.Fade.GetComponent<Image>().enabled ? $", backdrop {GameScene.Fade.GetComponent<Image>().color.a:F2}" : string.Empty)}"
                              + $"{(GameScene.Tutorial.gameObject.activeSelf ? " | tutorial shown" : string.Empty)}"
                              + $"{(GameScene.Arrow.GetComponentInChildren<Renderer>().enabled ? " | arrow shown" : string.Empty)}"
                              + $" | trail {(SaveController.IsBallTrailEnabled() ? "on" : "off")}, arrow {(SaveController.IsArrowEnabled() ? "on" : "off")}"
                              + $"{(HApi.Gameplay.IsLost ? " | stage lost: type continue" : string.Empty)}"
                              + $"{(GameScene.StageFlash.color.a > 0.05f ? " | stage flash" : string.Empty)}"
                              + $"{(Time.timeScale == 0 ? " | paused" : string.Empty)}");

            // Printed only while the summary is active and its alpha is above 0.05, so a window
            // that is active but faded out is left out.
            if (GameScene.Summary.gameObject.activeSelf && GameScene.Summary.CanvasGroup.alpha > 0.05f)
                Console.WriteLine($"[{Text(GameScene.Summary, "Title")}] {Text(GameScene.Summary, "Message").Replace("\n", " ")} [{Text(GameScene.Summary, "OkButton/Text")}]");

            // Sounds are printed only when TakeSounds returns any.
            var sounds = EngineHost.TakeSounds();
            if (sounds.Count > 0)
                Console.WriteLine("sounds: " + string.Join(", ", sounds));
        }

        /// <summary>
        /// The current stage's map as the screen shows it: background, mask, objects and obstacles.
        /// </summary>
        private static string MapLine()
        {
            var background = GameObject.FindWithTag("Background");
            // With no object tagged Background, no stage map is in the scene, so nothing else on
            // this line is read.
            if (background == null)
                return "map not loaded";
            var mask = GameObject.FindWithTag("EnviroMask");
            // Sprite names of the renderers under BgObjects; renderers without a sprite are
            // dropped.
            var objects = GameObject.Find("BgObjects").GetComponentsInChildren<SpriteRenderer>().Select(r => r.sprite?.name).Where(n => n != null).ToArray();
            return $"map {background.GetComponent<SpriteRenderer>().sprite?.name} x{background.transform.localScale.x:F1} at {(Vector2) background.transform.localPosition}"
                   + $"{(mask.transform.localScale.x > 0 ? $", mask {mask.GetComponent<SpriteMask>().sprite?.name}" : string.Empty)}"
                   + $"{(objects.Length > 0 ? ", objects " + string.Join(" ", objects) : string.Empty)}"
                   + $", floor {stageConfig?.floorY:F1}, killers {GameObject.FindGameObjectsWithTag("Killer").Length}, placeholders {GameObject.FindGameObjectsWithTag("Placeholder").Length}";
        }

        /// <summary>
        /// currentState is private to Ball, so it is read through reflection; PrintState prints the
        /// object's ToString.
        /// </summary>
        private static object BallState(GameObject ball) => typeof(Ball)
            .GetField("currentState", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ball.GetComponent<Ball>());

        /// <summary>
        /// The path may be nested, as in "OkButton/Text", and must lead to a child with a TMP_Text.
        /// </summary>
        private static string Text(Component window, string path) => window.transform.Find(path).GetComponent<TMP_Text>().text;
    }
}
