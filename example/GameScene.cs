/*
 * Builds the "Game" scene in code and drives it with made-up touches. Load sets the data paths and
 * a 1080x1920 screen, then gives Build to EngineHost.LoadScene. Build creates the camera, the
 * window canvas, the controllers, the arrow, the wind display and the gameplay canvas, and fills
 * their serialized fields through the reflection helper Set. The static properties keep the built
 * objects so that Program can read the screen and press buttons; they stay null until Build has
 * run. Touch, Tap and Swipe queue touches with EngineHost and then run the frames that use them.
 */
using System.Collections.Generic;
using System.Reflection;
using BravoVio.Template.Tutorial;
using CalsaLio.Windows;
using CalsaLio.Windows.Factory;
using PaperToss.Gameplay;
using PaperToss.Objects;
using PaperToss.UI;
using strange.extensions.context.impl;
using TapjoyUnity.Internal;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace PaperToss.Example
{
    /// <summary>
    /// The game scene, built in code as the engine would load it: every object with the serialized
    /// fields the scene holds.
    /// </summary>
    public static class GameScene
    {
        public const string NAME = "Game";
        /// <summary>
        /// WIDTH and HEIGHT set the screen size in Load and also size every full-screen UI object
        /// built below.
        /// </summary>
        public const int WIDTH = 1080;
        public const int HEIGHT = 1920;
        /// <summary>
        /// Default length of a Swipe, and of the swipe command when no seconds are typed.
        /// </summary>
        public const float SWIPE_SECONDS = 0.15f;

        public static SummaryWindow Summary { get; private set; }
        public static WindowFactory Factory { get; private set; }
        public static WindowContextView WindowContext { get; private set; }
        public static WindowFade Fade { get; private set; }
        public static TextMeshProUGUI LevelLabel { get; private set; }
        public static RectTransform Ring { get; private set; }
        public static TextMeshProUGUI RingText { get; private set; }
        /// <summary>
        /// Ordered required, hitted, throwed; AttemptsRing gets them in that order, and PrintState
        /// reads them by index 0, 1, 2.
        /// </summary>
        public static Image[] RingFills { get; private set; }
        public static WindUi Wind { get; private set; }
        public static UIPolygon Veil { get; private set; }
        public static Image StageFlash { get; private set; }
        public static TutorialBehaviour Tutorial { get; private set; }
        public static Arrow Arrow { get; private set; }

        /// <summary>
        /// The window stack the window context binds.
        /// </summary>
        public static IWindowModel Windows =>
            ((MVCSContext) WindowContext.context).injectionBinder.GetInstance<IWindowModel>();

        /// <summary>
        /// A touch for the next frame still to come.
        /// </summary>
        public static void Touch(Vector2 position, TouchPhase phase) =>
            EngineHost.QueueFrame(new[] {new Touch {position = position, phase = phase}});

        /// <summary>
        /// A touch down and up, then the frame that sees it gone.
        /// </summary>
        public static void Tap(Vector2 position)
        {
            // Each Touch call queues a frame with one touch, so a tap is two frames: Began, then
            // Ended.
            Touch(position, TouchPhase.Began);
            Touch(position, TouchPhase.Ended);
            // Runs every queued frame plus one more that has no touch in it.
            EngineHost.RunFrames(EngineHost.QueuedFrames + 1);
        }

        /// <summary>
        /// A touch moved evenly from one point to the other over the seconds given, then the frame
        /// that sees it gone.
        /// </summary>
        public static void Swipe(Vector2 from, Vector2 to, float seconds = SWIPE_SECONDS)
        {
            // At least two steps, so a swipe always has a Moved touch between Began and Ended. For
            // example, if seconds / FRAME_TIME rounds to 9, then frames is 9; if seconds is 0,
            // then frames is 2.
            var frames = Mathf.Max(2, (int) System.Math.Round(seconds / EngineHost.FRAME_TIME));
            // The loop uses <= and so queues frames + 1 touches: the first is Began and the last
            // is Ended, exactly at the end point.
            for (var i = 0; i <= frames; i++)
            {
                // The step i / frames goes from 0 to 1. With frames 2, a swipe from (540,300) to
                // (540,1500) queues (540,300) Began, (540,900) Moved and (540,1500) Ended.
                Touch(from + (to - from) * ((float) i / frames),
                    i == 0 ? TouchPhase.Began : i == frames ? TouchPhase.Ended : TouchPhase.Moved);
            }

            EngineHost.RunFrames(EngineHost.QueuedFrames + 1);
        }

        public static void Load(string dataPath, string persistentDataPath)
        {
            // The paths and the screen size are set before LoadScene receives Build.
            EngineHost.SetDataPaths(dataPath, persistentDataPath);
            EngineHost.SetScreen(WIDTH, HEIGHT);
            EngineHost.LoadScene(NAME, Build);
        }

        private static void Build()
        {
            // The MainCamera tag lets Camera.main find this camera, and z -10 puts it in front of
            // the sprites at z 0, which it looks at along +z.
            var camera = new GameObject("Main Camera") {tag = "MainCamera"};
            camera.transform.position = new Vector3(0, 0, -10);
            camera.AddComponent<Camera>().orthographicSize = 5;
            // Program builds its backdrop pointer event from EventSystem.current, which this
            // object supplies.
            new GameObject("EventSystem").AddComponent<EventSystem>();

            // This must come before UIController: it creates Summary, which the next lines give to
            // UIController, and any earlier that field would be set to null.
            BuildWindowCanvas();

            new GameObject("GameplayController").AddComponent<GameplayController>();
            new GameObject("InputController").AddComponent<InputController>();
            // AddComponent runs Awake and OnEnable at once on an active object, so fields given by
            // Set are in place by Start but not during those two calls.
            Set(new GameObject("UIController").AddComponent<UIController>(), "summaryWindow", Summary);
            new GameObject("MapController").AddComponent<MapController>();
            new GameObject("AudioController").AddComponent<AudioController>();

            // The arrow sits at world y -3.6. Its sprite is a child object, which Program finds
            // with GetComponentInChildren<Renderer>.
            var arrow = new GameObject("Arrow");
            arrow.transform.position = new Vector3(0, -3.6f);
            new GameObject("ArrowSprite").AddComponent<SpriteRenderer>().transform.SetParent(arrow.transform, false);
            Arrow = arrow.AddComponent<Arrow>();

            // Centre and End are child sprites. Program reads End's local x as the length of the
            // wind display and the sign of the parent's x scale as its direction.
            var wind = new GameObject("WindUi");
            var centre = new GameObject("Centre");
            centre.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Wind/centre");
            centre.transform.SetParent(wind.transform, false);
            var end = new GameObject("End");
            end.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Wind/end");
            end.transform.SetParent(wind.transform, false);
            Wind = wind.AddComponent<WindUi>();
            Set(Wind, "centreGameObject", centre);
            Set(Wind, "endGameObject", end);
            Set(Wind, "pivot", Resources.Load<Sprite>("Sprites/Wind/pivot"));

            BuildGameplayCanvas();

            new GameObject("TapjoyUnity").AddComponent<TapjoyUnityInit>();
        }

        private static void BuildWindowCanvas()
        {
            // A null parent makes the canvas a root object. UiObject has already added the
            // RectTransform, so Canvas finds it in place.
            var canvas = UiObject("WindowCanvas", null, new Vector2(WIDTH, HEIGHT));
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<WindowCanvas>();
            // Windows resolves the window stack from this view's context.
            WindowContext = canvas.AddComponent<WindowContextView>();

            Fade = UiObject("WindowFade", canvas, new Vector2(WIDTH, HEIGHT)).AddComponent<WindowFade>();
            // The windows list is made in memory with no entries rather than loaded as an asset.
            var windowsList = ScriptableObject.CreateInstance<WindowsList>();
            windowsList.windows = new List<Window>();
            Factory = new GameObject("WindowFactory").AddComponent<WindowFactory>();
            Set(Factory, "windowsList", windowsList);

            // Program finds the Title, Message, OkButton and CloseButton children of this prefab
            // instance by path.
            Summary = Object.Instantiate(Resources.Load<SummaryWindow>("Prefabs/Windows/SummaryWindow"), canvas.transform);
        }

        private static void BuildGameplayCanvas()
        {
            var canvas = UiObject("GameplayCanvas", null, new Vector2(WIDTH, HEIGHT));
            canvas.tag = "GameplayCanvas";
            // Kept so that it can be given to AttemptsRing as canvasRoot.
            var rootCanvas = canvas.AddComponent<Canvas>();

            // The veil is fully transparent and not a raycast target, so this full-screen polygon
            // catches no pointer raycasts. Program prints its alpha as the veil.
            var veil = UiObject("Veil", canvas, new Vector2(WIDTH, HEIGHT));
            Veil = veil.AddComponent<UIPolygon>();
            Veil.color = Color.clear;
            Veil.raycastTarget = false;
            veil.AddComponent<Veil>();

            var levelText = UiObject("LevelText", canvas, new Vector2(600, 120));
            // Local positions are measured from the canvas centre: the label sits 860 up, and the
            // ring at 960 (half of HEIGHT) is centred on the top edge.
            levelText.transform.localPosition = new Vector3(0, 860);
            LevelLabel = levelText.AddComponent<TextMeshProUGUI>();
            LevelLabel.raycastTarget = false;
            var label = levelText.AddComponent<LevelText>();
            Set(label, "text", LevelLabel);
            Set(label, "textTransform", levelText.transform);

            var ring = UiObject("AttemptsRing", canvas, new Vector2(200, 200));
            ring.transform.localPosition = new Vector3(0, 960);
            ring.AddComponent<Image>().raycastTarget = false;
            Ring = (RectTransform) ring.transform;
            RingFills = new[] {Fill("FillRequired", ring), Fill("FillHitted", ring), Fill("FillThrowed", ring)};
            // A 100x100 text box centred in the 200x200 ring.
            var ringText = UiObject("Text", ring, new Vector2(100, 100));
            RingText = ringText.AddComponent<TextMeshProUGUI>();
            RingText.raycastTarget = false;
            var attempts = ring.AddComponent<AttemptsRing>();
            Set(attempts, "rectTransform", Ring);
            Set(attempts, "canvasRoot", rootCanvas);
            Set(attempts, "text", RingText);
            Set(attempts, "textTransform", ringText.transform);
            Set(attempts, "fillRequiredImage", RingFills[0]);
            Set(attempts, "fillHittedImage", RingFills[1]);
            Set(attempts, "fillThrowedImage", RingFills[2]);

            // Program reports a stage flash while the alpha of this full-screen image is above
            // 0.05.
            var stageEnded = UiObject("StageEndedScreen", canvas, new Vector2(WIDTH, HEIGHT));
            StageFlash = stageEnded.AddComponent<Image>();
            StageFlash.raycastTarget = false;
            var success = UiObject("SuccessLabel", stageEnded, new Vector2(600, 200)).AddComponent<Image>();
            success.raycastTarget = false;
            var screen = stageEnded.AddComponent<StageEndedScreen>();
            Set(screen, "backShadow", StageFlash);
            Set(screen, "successLabel", success);
            Set(screen, "successLabelTranform", success.transform);

            // The hand and the hint become the tutorial's components. Program reports the tutorial
            // as shown while this object is active.
            var tutorial = UiObject("Tutorial", canvas, new Vector2(WIDTH, HEIGHT));
            tutorial.tag = "TutorialUi";
            var hand = UiObject("Hand", tutorial, new Vector2(160, 160)).AddComponent<Image>();
            hand.sprite = Resources.Load<Sprite>("Sprites/UI/hand");
            hand.raycastTarget = false;
            var hint = UiObject("Hint", tutorial, new Vector2(600, 100)).AddComponent<TextMeshProUGUI>();
            hint.text = "Swipe up to throw!";
            hint.raycastTarget = false;
            tutorial.AddComponent<Animation>().clip = Resources.Load<AnimationClip>("Animations/TutorialSwipe");
            Tutorial = tutorial.AddComponent<TutorialBehaviour>();
            Set(Tutorial, "tutorialComponents", new List<MaskableGraphic> {hand, hint});
        }

        private static Image Fill(string name, GameObject ring)
        {
            // Each fill covers the whole ring and starts with fillAmount 0, so it is empty until
            // AttemptsRing changes it.
            var fill = UiObject(name, ring, new Vector2(200, 200)).AddComponent<Image>();
            fill.fillAmount = 0;
            fill.raycastTarget = false;
            return fill;
        }

        private static GameObject UiObject(string name, GameObject parent, Vector2 size)
        {
            // Adding a RectTransform replaces the plain Transform, and SetParent with
            // worldPositionStays false keeps the local layout. Positions set later are therefore
            // relative to the parent.
            var go = new GameObject(name);
            go.AddComponent<RectTransform>().sizeDelta = size;
            if (parent != null)
                go.transform.SetParent(parent.transform, false);
            return go;
        }

        /// <summary>
        /// Sets a serialized field, as the scene file does.
        /// </summary>
        private static void Set(object target, string field, object value)
        {
            // GetField with NonPublic does not return private fields declared on base classes, so
            // the loop walks up the BaseType chain. The most derived match wins, and when no type
            // declares the field nothing is set and no error is raised.
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (info == null)
                    continue;
                info.SetValue(target, value);
                return;
            }
        }
    }
}
