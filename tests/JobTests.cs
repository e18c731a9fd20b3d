/*
 * Plays each job end to end on the example scene. It loads a fresh save, optionally at a given
 * level and stage, then drives it with taps, swipes, developer actions and HApi calls while
 * EngineHost runs set seconds or frames. It then checks labels, positions, sprite names, recorded
 * events and sounds. TakeSounds is called before a step to drop earlier sounds, so the next
 * TakeSounds holds only that step's sounds.
 */
using System.Linq;
using BravoVio.Template.Tutorial;
using CalsaLio.API;
using CalsaLio.Windows.Windows;
using DORNEREL.ReferenceVariables;
using DORNEREL.ScriptableVariables;
using PaperToss.Example;
using PaperToss.Gameplay;
using PaperToss.Objects;
using TapjoyUnity;
using TapjoyUnity.Internal;
using TapjoyUnity.Internal.UnityCompat;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Math = PaperToss.Utils.Math;

namespace PaperToss.Tests
{
    /// <summary>
    /// One test a job of shared/JOBS.md, through the example's scene.
    /// </summary>
    public class JobTests : Game
    {
        /// <summary>
        /// Reads the TMP text of a child found under the summary by a slash path such as
        /// OkButton/Text.
        /// </summary>
        private static string Summary(string path) => GameScene.Summary.transform.Find(path).GetComponent<TMP_Text>().text;

        [Fact]
        public void NewGameLoadsLevelOneWithItsBinBallRingAndMusic()
        {
            Load();

            Assert.Equal("Level 1-1", GameScene.LevelLabel.text);
            // The ring shows the first stage's five attempts at full scale.
            Assert.Equal("5", GameScene.RingText.text);
            Assert.Equal(Vector3.one, GameScene.Ring.localScale);
            Assert.Equal(new Vector2(0, 0.6f), (Vector2) Bin.transform.position);
            Assert.Equal(new Vector2(0, -3.6f), (Vector2) Ball.transform.position);
            Assert.Equal("office", GameObject.FindWithTag("Background").GetComponent<SpriteRenderer>().sprite.name);
            Assert.Contains("office (loop)", EngineHost.TakeSounds());
        }

        [Fact]
        public void FirstTouchHidesTheTutorialAndStartsPlay()
        {
            var started = Count(GameEvents.GameplayStarted);
            Load();
            // The tutorial shows until the first touch, which both hides it and raises
            // GameplayStarted once.
            Assert.True(GameScene.Tutorial.gameObject.activeSelf);

            Tap();

            Assert.False(GameScene.Tutorial.gameObject.activeSelf);
            Assert.Equal(1, started.Value);
        }

        [Fact]
        public void ASwipeAimsAndThrowsIntoTheBinOrMissesOntoTheFloor()
        {
            var targets = Record(GameEvents.UpdatedBasketTargetPos);
            Load();
            // The target is reported once on load, 0.75 above the bin's y of 0.6.
            Assert.Equal(new[] {new Vector3(0, 1.35f)}, targets);
            EngineHost.TakeSounds();
            // Holding a touch for three frames shows the aiming arrow before any swipe.
            Touch(540, 300, TouchPhase.Began);
            EngineHost.RunFrames(3);
            Assert.True(GameScene.Arrow.GetComponentInChildren<Renderer>().enabled);

            Swipe(540, 300, 540, 900, 0.5f);
            // Half a second into the flight, the ball's sprite has moved past its first frame.
            Assert.NotEqual("ball_0", Ball.GetComponent<SpriteRenderer>().sprite.name);
            EngineHost.RunSeconds(1.1f);
            Assert.Equal(1, HApi.Gameplay.CurrentScore);
            Assert.Single(Object.FindObjectsOfType<SpriteCurveAnimation>());
            // By 1.6 s the ball has scored: one curve animation plays, and the touch and score
            // sounds come in that order.
            Assert.Equal(new[] {"VibrantGameBallTouch1", "papertoss-score"}, EngineHost.TakeSounds());

            ThrowAway(3);

            Assert.Equal(1, HApi.Gameplay.CurrentScore);
            Assert.Contains("papertoss-miss", EngineHost.TakeSounds());
            // The miss leaves a laying ball above y 0.6 and puts a fresh ball back at the start.
            Assert.True(Object.FindObjectOfType<LayingBall>().transform.position.y > 0.6f);
            Assert.Equal(new Vector2(0, -3.6f), (Vector2) Ball.transform.position);
        }

        [Fact]
        public void ARoundAboutThrowSpawnsAReboundParticleAndTheSummaryCountsIt()
        {
            var particles = Record(GameEvents.ReboundParticleRequest);
            // In level 3's second stage, the wide 1.4 aim requests a rebound particle. After the
            // 0.9 aim, the summary counts both hits and one rebound, with "rebound" in the
            // singular.
            LoadAt(3, 1);

            ThrowAt(1.4f);
            Assert.NotEmpty(particles);
            ThrowAt(0.9f);

            Assert.Equal("Perfect!\n2 hits!\n1 rebound!", Summary("Message"));
        }

        [Fact]
        public void AnXFromYStageIsWonByItsRequiredHits()
        {
            var completed = Count(GameEvents.StageCompleted);
            Load();

            ThrowStraight();
            ThrowStraight();
            // The ring counts attempts left: 5 less two throws is 3.
            Assert.Equal("3", GameScene.RingText.text);
            // The third hit wins the stage and is checked after 1.8 s. Two more seconds bring
            // stage 2, with its bin at x 0.8.
            ThrowStraight(1.8f);

            Assert.Equal(1, completed.Value);
            Assert.True(GameScene.StageFlash.color.a > 0);
            Assert.Contains("Vibrant_Game__Postive_Achievement_2", EngineHost.TakeSounds());
            EngineHost.RunSeconds(2);
            Assert.Equal("Level 1-2", GameScene.LevelLabel.text);
            Assert.Equal(0.8f, Bin.transform.position.x, 3);
        }

        [Fact]
        public void AContinuousStageGoesOnWhileThrowsScoreAndEndsAtTheFirstMiss()
        {
            LoadAt(10, 2);
            // A zero ring scale hides the ring on the continuous stage, and aiming at the bin's
            // current x scores twice.
            Assert.Equal(Vector3.zero, GameScene.Ring.localScale);

            ThrowAt(Bin.transform.position.x);
            ThrowAt(Bin.transform.position.x);
            Assert.Equal(2, HApi.Gameplay.CurrentScore);
            Assert.False(HApi.Gameplay.IsLost);

            ThrowAway(3);

            Assert.True(HApi.Gameplay.IsLost);
            // The first miss loses, and no ball is left in play.
            Assert.Null(Ball);
        }

        [Fact]
        public void ContinueAfterALossRestartsTheStageAndKeepsTheScore()
        {
            var continued = Count(GameEvents.GameContinued);
            Load();
            ThrowStraight();
            // One hit and two misses stay within the allowance, so ContinueGame raises no
            // GameContinued. The third miss then loses.
            ThrowAway(3);
            ThrowAway(3);
            HApi.Gameplay.ContinueGame();
            Assert.Equal(0, continued.Value);
            ThrowAway(3);
            Assert.True(HApi.Gameplay.IsLost);
            Assert.Contains("Quest_Game_Alert_Achievement_Weapon_Upgrade_Bell_Reward_2_No_Metal", EngineHost.TakeSounds());

            HApi.Gameplay.ContinueGame();
            // Continuing restarts the stage with five attempts again, the ball back at (0, -3.6)
            // and the laying balls cleared, while the score of 1 stays.
            EngineHost.RunSeconds(0.5f);

            Assert.Equal(1, continued.Value);
            Assert.Equal("5", GameScene.RingText.text);
            Assert.Equal(0.6f, GameScene.RingFills[0].fillAmount, 3);
            Assert.Equal(new Vector2(0, -3.6f), (Vector2) Ball.transform.position);
            Assert.Equal(1, HApi.Gameplay.CurrentScore);
            Assert.Empty(Object.FindObjectsOfType<LayingBall>());
        }

        [Fact]
        public void WinningTheLastStageShowsTheSummaryAndEscapeGoesToTheNextLevel()
        {
            // This is level 1's second stage, with its bin at x 0.8. Three hits win the level, and
            // the last 2 s wait shows the summary.
            LoadAt(1, 1);
            ThrowAt(0.8f);
            ThrowAt(0.8f);
            ThrowAt(0.8f, 2);

            Assert.True(GameScene.Summary.gameObject.activeSelf);
            Assert.Equal("SUMMARY", Summary("Title"));
            Assert.Equal("Perfect!\n3 hits!\n0 rebounds!", Summary("Message"));
            Assert.Equal("Next", Summary("OkButton/Text"));

            // Escape arrives in one queued frame with no touches. At 0.99 s the veil is above 0.75
            // alpha, and 1.2 s later it is clear on level 2-1.
            EngineHost.QueueFrame(new Touch[0], KeyCode.Escape);
            EngineHost.RunSeconds(0.99f);
            Assert.True(GameScene.Veil.color.a > 0.75f);
            EngineHost.RunSeconds(1.2f);

            Assert.Equal("Level 2-1", GameScene.LevelLabel.text);
            Assert.Equal(0, GameScene.Veil.color.a, 3);
            Assert.False(GameScene.Summary.gameObject.activeSelf);
        }

        [Fact]
        public void LevelsPastTenReuseTheConfigsFromOne()
        {
            LoadAt(10);

            // Level 11 reuses config 1, so the bin stands at (0, 0.6) as on level 1. Level 13
            // reuses config 3, with its two Killer objects.
            Dev("Next level");
            EngineHost.RunSeconds(1.5f);
            Assert.Equal("Level 11-1", GameScene.LevelLabel.text);
            Assert.Equal(new Vector2(0, 0.6f), (Vector2) Bin.transform.position);

            Dev("Next level");
            EngineHost.RunSeconds(1.5f);
            Dev("Next level");
            EngineHost.RunSeconds(1.5f);
            Assert.Equal("Level 13-1", GameScene.LevelLabel.text);
            Assert.Equal(2, GameObject.FindGameObjectsWithTag("Killer").Length);
        }

        [Fact]
        public void WindIsRolledPerShotShownAboveItsThresholdAndCarriesTheBall()
        {
            LoadAt(2);
            // The tap starts play. Forcing the wind to -1 shows its sprite mirrored on x and
            // carries a straight throw past x -0.3 within 1.2 s.
            Tap();
            var windForce = Resources.Load<FloatVariable>("ScriptableVariables/WindForce");

            windForce.Set(-1);
            Assert.True(GameScene.Wind.GetComponent<SpriteRenderer>().enabled);
            Assert.True(GameScene.Wind.transform.localScale.x < 0);
            ThrowStraight(1.2f);
            Assert.True(Ball.transform.position.x < -0.3f);
            EngineHost.RunSeconds(2);

            // Two seconds later the next shot's roll has replaced -1 with a half step within
            // -0.5..0.5.
            Assert.Equal(0, windForce % 0.5f);
            Assert.InRange((float) windForce, -0.5f, 0.5f);
        }

        [Fact]
        public void PauseStopsTheFlightUntilResume()
        {
            Load();
            ThrowStraight(0.5f);
            var flying = Ball.transform.position;

            HApi.Gameplay.PauseGame(true);
            EngineHost.RunSeconds(2);
            // Paused for 2 s, the ball stays put, and 2 s after resuming the same throw still
            // scores.
            Assert.Equal(flying, Ball.transform.position);

            HApi.Gameplay.PauseGame(false);
            EngineHost.RunSeconds(2);
            Assert.Equal(1, HApi.Gameplay.CurrentScore);
        }

        [Fact]
        public void ASecondStartContinuesAtTheSavedLevelWithItsSettings()
        {
            Load();
            Dev("Next level");
            Dev("Toggle ball trail");
            EngineHost.RunSeconds(1.5f);
            // EngineHost.Reset restarts the engine while the save folder stays until Dispose, so
            // the second load reads level 2 and the trail setting back.
            EngineHost.Reset();

            Load();

            Assert.Equal("Level 2-1", GameScene.LevelLabel.text);
            Assert.False(SaveController.IsBallTrailEnabled());
            Assert.True(SaveController.IsArrowEnabled());
        }

        [Fact]
        public void DeveloperActionsAreListedUnderGameAndDoWhatTheySay()
        {
            Load();
            Assert.Equal(new[] {"Next level", "Next stage", "Toggle ball trail", "Toggle arrow visibility"},
                HApi.Development.CustomActions.ActionsByCategory["Game"]);

            // Next stage from 1-1 goes to 1-2, and from the last stage it goes on to level 2-1.
            Dev("Next stage");
            EngineHost.RunSeconds(2);
            Assert.Equal("Level 1-2", GameScene.LevelLabel.text);
            Dev("Next stage");
            EngineHost.RunSeconds(1.5f);
            Assert.Equal("Level 2-1", GameScene.LevelLabel.text);

            Dev("Toggle arrow visibility");
            // With the arrow toggled off, a held touch no longer shows it, and the setting is
            // saved.
            Touch(540, 300, TouchPhase.Began);
            EngineHost.RunFrames(3);
            Assert.False(GameScene.Arrow.GetComponentInChildren<Renderer>().enabled);
            Assert.False(SaveController.IsArrowEnabled());
        }

        [Fact]
        public void StagesBuildTheirBackgroundMaskObjectsObstaclesAndBin()
        {
            // Level 4's second stage has its background and mask, the fan but not the plant, and a
            // placeholder whose collider points match the shelf prefab.
            LoadAt(4, 1);

            var background = GameObject.FindWithTag("Background");
            Assert.Equal("boardroom", background.GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal(1.2f, background.transform.localScale.x, 3);
            Assert.Equal("boardroom_table", GameObject.FindWithTag("EnviroMask").GetComponent<SpriteMask>().sprite.name);
            Assert.NotNull(GameObject.Find("Fan(Clone)"));
            Assert.Null(GameObject.Find("Plant(Clone)"));
            Assert.Equal(Resources.Load<GameObject>("Prefabs/Placeholders/shelf").GetComponent<PolygonCollider2D>().points,
                GameObject.FindWithTag("Placeholder").GetComponent<PolygonCollider2D>().points);

            // A second LoadAt in the same case moves to level 6, whose bin is 1.3 units wide and
            // whose mask is hidden by a zero x scale.
            LoadAt(6);
            Assert.Equal(0.65f, Bin.GetComponent<Collider2D>().bounds.extents.x, 3);
            Assert.Equal(0, GameObject.FindWithTag("EnviroMask").transform.localScale.x);
            Dev("Next stage");
            EngineHost.RunSeconds(2);
            // The wind is set to zero so that only the aim decides where the 2.1 throw lands,
            // above y 0.85.
            Resources.Load<FloatVariable>("ScriptableVariables/WindForce").Set(0);
            var ended = Record(GameEvents.LayingBallRequest);
            ThrowAt(2.1f);

            Assert.True(ended.Single().position.y > 0.85f);
        }

        [Fact]
        public void CurveAnimationsPlayAndDestroyTheirObjectAtTheEnd()
        {
            Load();
            var particle = UIController.Instance.SpawnAsset(Vector3.zero, Resources.Load<GameObject>("Prefabs/scoreOneParticle"));
            var renderer = particle.GetComponent<SpriteRenderer>();

            // At 0.4 s the particle is partway through its curves, faded, scaled and turned. By 1
            // s it has destroyed its own object.
            EngineHost.RunSeconds(0.4f);
            Assert.InRange(renderer.color.a, 0.1f, 0.9f);
            Assert.InRange(particle.transform.localScale.x, 0.5f, 1.1f);
            Assert.NotEqual(0, particle.transform.rotation.eulerAngles.z);

            EngineHost.RunSeconds(0.6f);
            // This uses == because a destroyed object still has a live reference, which Unity's
            // overloaded equality reports as null.
            Assert.True(particle == null);
        }

        [Fact]
        public void EachLevelLoopsItsMusic()
        {
            Load();
            Assert.Contains("office (loop)", EngineHost.TakeSounds());

            Dev("Next level");
            EngineHost.RunSeconds(1.5f);

            Assert.Contains("breakroom (loop)", EngineHost.TakeSounds());
        }

        [Fact]
        public void TheWindowFactoryStacksWindowsOverABackdropThatHidesTheTop()
        {
            Load();
            EngineHost.TakeSounds();
            var first = GameScene.Factory.CreateWindow<InfoWindow>();
            first.Instance.InitWindow("Hello", "World");
            first.Show();
            GameScene.Factory.CreateWindow<InfoWindow>().Show();
            EngineHost.RunSeconds(0.5f);

            // Two windows are stacked, each with its open sound, over a half-transparent backdrop.
            Assert.Equal(2, GameScene.Windows.WindowsCount);
            Assert.Equal(new[] {"OpenWindow", "OpenWindow"}, EngineHost.TakeSounds());
            Assert.Equal(0.5f, GameScene.Fade.GetComponent<Image>().color.a, 3);

            // Clicking the backdrop hides only the top window, leaving the first one on top.
            GameScene.Fade.OnPointerClick(new PointerEventData(EventSystem.current));
            EngineHost.RunSeconds(0.5f);
            Assert.Same(first.Instance, GameScene.Windows.GetTop());

            first.Instance.transform.Find("CloseButton").GetComponent<Button>().onClick.Invoke();
            EngineHost.RunSeconds(0.5f);
            Assert.Equal(0, GameScene.Windows.WindowsCount);
            Assert.True(first.Instance == null);
            // Closing the first window empties the stack and destroys it, giving two close sounds
            // and then a Tap sound.
            Assert.Equal(new[] {"CloseWindow", "CloseWindow", "Tap"}, EngineHost.TakeSounds());
        }

        [Fact]
        public void TheTutorialFadesInPlaysItsClipWhilePausedAndFadesOutOnHide()
        {
            // Loads without the base's half-second run so the tutorial's fade-in can be caught
            // from its start, half-visible at 0.25 s.
            GameScene.Load(System.AppContext.BaseDirectory, save);
            var hint = GameScene.Tutorial.transform.Find("Hint").GetComponent<Graphic>();
            EngineHost.RunSeconds(0.25f);
            Assert.InRange(hint.color.a, 0.1f, 0.9f);
            EngineHost.RunSeconds(0.5f);

            HApi.Gameplay.PauseGame(true);
            var state = GameScene.Tutorial.GetComponent<Animation>()["TutorialSwipe"];
            var time = state.normalizedTime;
            EngineHost.RunSeconds(0.3f);
            // The clip's normalized time still advances while the game is paused.
            Assert.True(state.normalizedTime > time);

            GameScene.Tutorial.Hide();
            EngineHost.RunSeconds(0.25f);
            // Hide fades the hint out over about the same time, then deactivates the tutorial.
            Assert.InRange(hint.color.a, 0.1f, 0.9f);
            EngineHost.RunSeconds(0.5f);
            Assert.False(GameScene.Tutorial.gameObject.activeSelf);
        }

        [Fact]
        public void ScriptableVariablesRaiseTheirChangeAndReferencesReadConstantOrAsset()
        {
            Load();
            var windForce = Resources.Load<FloatVariable>("ScriptableVariables/WindForce");
            var changes = new System.Collections.Generic.List<float>();
            windForce.ValueChanged += changes.Add;

            windForce.Set(1.5f);
            windForce.ValueChanged -= changes.Add;

            Assert.Equal(new[] {1.5f}, changes);
            // Without useConstant, the reference reads the asset, which holds 1.5 from the Set
            // above, and ignores its own 2. With useConstant it reads 2.
            Assert.Equal(1.5f, (float) JsonUtility.FromJson<FloatReference>("{\"reference\": \"ScriptableVariables/WindForce\", \"value\": 2}"));
            Assert.Equal(2f, (float) JsonUtility.FromJson<FloatReference>("{\"reference\": \"ScriptableVariables/WindForce\", \"value\": 2, \"useConstant\": true}"));
        }

        [Fact]
        public void ASerializableMonoscriptConvertsToItsStoredName()
        {
            Assert.Equal("PaperToss.Objects.Ball", (string) JsonUtility.FromJson<SerializableMonoscript>("{\"name\": \"PaperToss.Objects.Ball\"}"));
            Assert.Equal("PaperToss.Objects.Ball", SerializableMonoscript.TypeToString(typeof(Ball)));
            Assert.Equal(string.Empty, SerializableMonoscript.TypeToString(null));
        }

        [Fact]
        public void TheAdSdkInstallsOnceAndHearsTheSceneEvents()
        {
            UnityDependency.SceneEvents.Clear();
            Load();
            // Loading twice gives two scene-loaded records with an unload between them, and the
            // SDK is installed.
            Load();

            Assert.True(ApiBindingAndroid.Installed);
            Assert.Equal(2, UnityDependency.SceneEvents.Count(e => e.StartsWith("scene loaded: Game (mode 0, 1 open, active Game)")));
            Assert.Contains("scene unloaded: Game", UnityDependency.SceneEvents);
            Assert.Contains("active scene changed: none -> Game", UnityDependency.SceneEvents);
            Assert.Equal(string.Empty, new TapjoyCallbacksSample().GetFyberUserId());
        }

        [Fact]
        public void TheEditorOutlineDrawsTheStageInItsColours()
        {
            var stages = Record(GameEvents.StageStarted);
            LoadAt(3, 1);
            var editor = new GameObject("Editor").AddComponent<MapEditorRenderer>();
            // The editor draws the config from the latest StageStarted, which is level 3's second
            // stage.
            editor.lvlCfg = stages.Last();

            var lines = EngineHost.DrawGizmos();
            Object.DestroyImmediate(editor.gameObject);

            // The lines are given as from, to and colour: 8 cyan, a green one at index 8, a white
            // line across y 0.6, 5 yellow and no red. The last line starts at 1.9, the launch
            // peak.
            Assert.Equal(8, lines.Count(l => l.color == Color.cyan));
            Assert.Equal((new Vector3(0.45f, 1.5f), new Vector3(0.53f, 1.5f), Color.green), lines[8]);
            Assert.Contains((new Vector3(-7.5f, 0.6f), new Vector3(7.5f, 0.6f), Color.white), lines);
            Assert.Equal(5, lines.Count(l => l.color == Color.yellow));
            Assert.Equal(0, lines.Count(l => l.color == Color.red));
            Assert.Equal(1.9f, lines.Last().from.y, 3);
        }

        [Fact]
        public void MathHelpersFollowTheirComments()
        {
            // The line through (1,1) and (3,3) meets y 5 at (5,5). Two points with the same x give
            // NaN for x.
            Assert.Equal(new Vector2(5, 5), Math.CalculateRay(new Vector2(1, 1), new Vector2(3, 3), 5));
            Assert.True(float.IsNaN(Math.CalculateRay(new Vector2(0, 1), new Vector2(0, 3), 5).x));
            // At t 0.25 the ease covers 4·0.25³ = 0.0625 of the way, which is 0.25 of 4. At t 0.75
            // it covers 1 − 0.5³/2 = 0.9375, which is 3.75 of 4.
            Assert.Equal(new Vector2(0.25f, 0.25f), Math.EaseInOutCubic(Vector2.zero, new Vector2(4, 4), 0.25f));
            Assert.Equal(new Vector2(3.75f, 3.75f), Math.EaseInOutCubic(Vector2.zero, new Vector2(4, 4), 0.75f));
            var stage = Resources.LoadAll<PaperToss.Configs.LevelConfig>("Configs/Levels")[0].stages[0];
            Assert.Equal(1.9f, Math.CalculateMaxYBallPos(stage), 3);
        }
    }
}
