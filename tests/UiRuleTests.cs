/*
 * Checks what the gameplay UI, the window module and the ball-trail setting do, through xUnit
 * tests built on Game. Each test calls Load() before it reads GameScene or UIController. The tests
 * then drive time with EngineHost.RunSeconds or RunFrames and assert on component state.
 * Reflection sets the non-public MonoAnimation fields loopAnim and playOnStart, which have no
 * public setter in use here.
 */
using System.Linq;
using System.Reflection;
using CalsaLio.Windows;
using CalsaLio.Windows.Windows;
using DORNEREL.ScriptableVariables;
using PaperToss.Configs;
using PaperToss.Data;
using PaperToss.Example;
using PaperToss.Gameplay;
using PaperToss.Objects;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

namespace PaperToss.Tests
{
    /// <summary>
    /// What the gameplay UI shows: the summary text, the ring, the wind indicator and the curve animations.
    /// </summary>
    public class GameplayUiRuleTests : Game
    {
        [Fact]
        public void TheSummarySaysPerfectOrTheMissesAndCountsReboundsInTheSingularForOne()
        {
            Load();
            var message = GameScene.Summary.transform.Find("Message").GetComponent<TMP_Text>();

            // The text is "Perfect!" when hits equals ended, and otherwise it reports ended minus
            // hits as missed: 3 ended and 2 hits gives "1 missed!". A rebounds value of 1 is
            // written in the singular.
            UIController.Instance.ShowSummaryWindow(new StageThrowData {hits = 3, ended = 3, rebounds = 1});
            Assert.Equal("Perfect!\n3 hits!\n1 rebound!", message.text);
            UIController.Instance.ShowSummaryWindow(new StageThrowData {hits = 2, ended = 3, rebounds = 2});
            Assert.Equal("2 hits!\n1 missed!\n2 rebounds!", message.text);
            // Leaving rebounds unset keeps its default of 0, which is written in the plural as "0
            // rebounds!".
            UIController.Instance.ShowSummaryWindow(new StageThrowData {hits = 2, ended = 2});
            Assert.Equal("Perfect!\n2 hits!\n0 rebounds!", message.text);
        }

        [Fact]
        public void TheRingFillsAreShareOfTheAvailableThrows()
        {
            Load();

            // One hit and one miss are sent, and a second of frames runs before the fills are
            // read. The fills are compared to three decimal places.
            GameEvents.BallHit.Invoke(true);
            GameEvents.BallHit.Invoke(false);
            EngineHost.RunSeconds(1);

            Assert.Equal(0.8f, GameScene.RingFills[0].fillAmount, 3);
            Assert.Equal(0.4f, GameScene.RingFills[1].fillAmount, 3);
            Assert.Equal(0.2f, GameScene.RingFills[2].fillAmount, 3);
            Assert.Equal("3", GameScene.RingText.text);
        }

        [Fact]
        public void TheWindIndicatorShowsAboveItsThresholdMirroredAndSizedByStrength()
        {
            Load();
            var windForce = Resources.Load<FloatVariable>("ScriptableVariables/WindForce");
            var end = GameScene.Wind.transform.Find("End");
            var centre = GameScene.Wind.transform.Find("Centre");
            // A strong wind before the first Tap() must leave the indicator hidden, so the
            // indicator waits for the player to start.
            windForce.Set(2);
            Assert.False(GameScene.Wind.GetComponent<SpriteRenderer>().enabled);
            Tap();

            // A force of 0.2 lies below the showing threshold, so the end sprite stays off.
            windForce.Set(0.2f);
            Assert.False(end.GetComponent<SpriteRenderer>().enabled);
            windForce.Set(2);
            Assert.True(centre.GetComponent<SpriteRenderer>().enabled);
            // The centre sits halfway to the end: 2.27 / 2 = 1.135.
            Assert.Equal((0.65f, 2.27f, 1.135f, 35f),
                (GameScene.Wind.transform.localScale.x, end.localPosition.x, centre.localPosition.x, centre.localScale.x));
            windForce.Set(-4);

            // A negative force flips localScale.x to -0.65 to mirror the arrow, while its length
            // grows with strength, not sign: a force of magnitude 4 gives an end at 3.54 and a
            // centre width of 60.
            Assert.Equal((-0.65f, 3.54f, 60f), (GameScene.Wind.transform.localScale.x, end.localPosition.x, centre.localScale.x));

            // Turned off and on again at the height of its sway, it sways from the base tilt again.
            float Tilt() => GameScene.Wind.transform.localRotation.eulerAngles.z is var z && z > 180 ? z - 360 : z;
            while (Tilt() < 1) EngineHost.RunFrames(1);
            // Disabling and re-enabling the indicator must reset the sway. Over the next 60
            // frames, the lowest tilt has to fall in the base range of -2.1 to -1.5.
            GameScene.Wind.enabled = false;
            GameScene.Wind.enabled = true;
            EngineHost.RunFrames(1);
            Assert.InRange(Enumerable.Range(0, 60).Min(_ =>
            {
                EngineHost.RunFrames(1);
                return Tilt();
            }), -2.1f, -1.5f);
        }

        /// <summary>
        /// Builds a MonoAnimation with straight-line curves. Each keyframe tangent of 1 matches the
        /// slope between its two points. Alpha runs 0 to 1, scale runs 1 to 2, and turn runs 0 to 1
        /// times zRotationStrength 90, all over one second.
        /// </summary>
        private static T Animated<T>(GameObject target, bool loop) where T : MonoAnimation
        {
            var animation = target.AddComponent<T>();
            typeof(MonoAnimation).GetField("loopAnim", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(animation, loop);
            animation.config = new CanvasSpriteAnimationProperties
            {
                alphaAnimation = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1)),
                scaleAnimation = new AnimationCurve(new Keyframe(0, 1, 1, 1), new Keyframe(1, 2, 1, 1)),
                zRotationAnimation = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1)),
                zRotationStrength = 90,
                animationDuration = 1
            };
            return animation;
        }

        [Fact]
        public void UiCurveAnimationsSetAlphaScaleAndTurnFromTheirProgress()
        {
            Load();
            var polygon = new GameObject("Polygon").AddComponent<UIPolygon>();
            var text = new GameObject("Text").AddComponent<TextMeshProUGUI>();
            // At progress 0.5 the curves give alpha 0.5, scale 1.5 and a turn of 0.5 × 90 = 45
            // degrees, for both the polygon and the text graphic.
            Animated<CanvasUiPolygonAnimation>(polygon.gameObject, false).UpdateAnimation(0.5f);
            Animated<CanvasUiTextMeshProAnimation>(text.gameObject, false).UpdateAnimation(0.5f);

            foreach (var graphic in new Graphic[] {polygon, text})
            {
                Assert.Equal(0.5f, graphic.color.a, 3);
                Assert.Equal(1.5f, graphic.transform.localScale.x, 3);
                Assert.Equal(45, graphic.transform.localRotation.eulerAngles.z, 2);
            }
        }

        [Fact]
        public void ALoopingAnimationWrapsAndAFinishedOneStopsUntilRestartedOrEnabledToPlayOnStart()
        {
            Load();
            var looping = Animated<CanvasUiImageAnimation>(new GameObject("Looping").AddComponent<Image>().gameObject, true);
            var once = Animated<CanvasUiImageAnimation>(new GameObject("Once").AddComponent<Image>().gameObject, false);

            // After 1.3 s with a duration of 1 s, the looping animation has wrapped to about 0.3
            // progress, which the alpha range 0.1 to 0.5 allows for. The one-shot animation stops
            // at alpha 1 and disables itself.
            EngineHost.RunSeconds(1.3f);

            Assert.True(looping.enabled);
            Assert.InRange(looping.GetComponent<Image>().color.a, 0.1f, 0.5f);
            Assert.False(once.enabled);
            Assert.Equal(1, once.GetComponent<Image>().color.a, 3);
            // Restart re-enables the animation and applies progress 0 at once, so alpha reads 0
            // before any frame runs.
            once.Restart();
            Assert.True(once.enabled);
            Assert.Equal(0, once.GetComponent<Image>().color.a, 3);

            EngineHost.RunSeconds(1.3f);
            // The animation is first run out so it disables itself. With playOnStart set, enabling
            // it again starts it from the beginning, so alpha after 0.5 s is near 0.5.
            typeof(MonoAnimation).GetField("playOnStart", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(once, true);
            once.enabled = true;
            EngineHost.RunSeconds(0.5f);
            Assert.True(once.enabled);
            Assert.InRange(once.GetComponent<Image>().color.a, 0.3f, 0.7f);
        }
    }

    /// <summary>
    /// The window module: the stack, the backdrop and the factory.
    /// </summary>
    public class WindowRuleTests : Game
    {
        /// <summary>
        /// Settings go on the instance before Show so that the backdrop reads them when the window
        /// arrives. The 0.4 s run lets an undelayed show take effect, but a longer delay is still
        /// pending on return.
        /// </summary>
        private static InfoWindow Show(float delay = 0, WindowFadeMode fadeMode = WindowFadeMode.Fade, bool blockInput = true, bool hideOnFadeClick = true)
        {
            var data = GameScene.Factory.CreateWindow<InfoWindow>();
            data.Instance.fadeMode = fadeMode;
            data.Instance.blockInput = blockInput;
            data.Instance.hideOnFadeClick = hideOnFadeClick;
            data.Show(delay);
            EngineHost.RunSeconds(0.4f);
            return data.Instance;
        }

        [Fact]
        public void TheStackHidesByInstanceByTypeOrAllAndIgnoresWindowsItDoesNotHold()
        {
            Load();
            var first = Show();
            var second = Show();
            Assert.Same(second, GameScene.Windows.GetTop());

            // Summary is not on the stack, so hiding it changes nothing. Hiding first, which is
            // not on top, removes only that window.
            GameScene.Windows.Hide(GameScene.Summary);
            GameScene.Windows.Hide(first);
            Assert.Equal(1, GameScene.Windows.WindowsCount);
            Assert.Same(second, GameScene.Windows.GetTop());
            GameScene.Windows.Hide<InfoWindow>();
            Assert.Equal(0, GameScene.Windows.WindowsCount);

            // Show(0.5f) has run only 0.4 s on return, so the count is still 0. After another 0.2
            // s, 0.6 s have passed and the window is on the stack.
            Show(0.5f);
            Assert.Equal(0, GameScene.Windows.WindowsCount);
            EngineHost.RunSeconds(0.2f);
            Assert.Equal(1, GameScene.Windows.WindowsCount);
            Show();
            // Hide with no argument clears every window, and once the stack is empty the backdrop
            // image is disabled.
            GameScene.Windows.Hide();
            EngineHost.RunSeconds(0.4f);

            Assert.Equal(0, GameScene.Windows.WindowsCount);
            Assert.False(GameScene.Fade.GetComponent<Image>().enabled);
        }

        [Fact]
        public void TheBackdropTakesTheTopWindowsFadeAndTapSettings()
        {
            Load();
            var image = GameScene.Fade.GetComponent<Image>();

            // Full gives an opaque backdrop, and blockInput false turns off its raycast target.
            // With hideOnFadeClick false, a click hides nothing.
            Show(fadeMode: WindowFadeMode.Full, blockInput: false, hideOnFadeClick: false);
            Assert.Equal((1f, false), (image.color.a, image.raycastTarget));
            GameScene.Fade.OnPointerClick(new PointerEventData(EventSystem.current));
            Assert.Equal(1, GameScene.Windows.WindowsCount);

            // The new top window has fade None, which gives alpha 0, but it keeps the defaults
            // blockInput and hideOnFadeClick. The click therefore removes it, and the Full window
            // stays.
            Show(fadeMode: WindowFadeMode.None);
            Assert.Equal((0f, true), (image.color.a, image.raycastTarget));
            GameScene.Fade.OnPointerClick(new PointerEventData(EventSystem.current));

            Assert.Equal(1, GameScene.Windows.WindowsCount);
        }

        [Fact]
        public void AWindowWithoutAPrefabGivesANullInstanceThatDoesNotShow()
        {
            Load();

            // The plain Window type has no prefab, so Instance is null. Show neither throws nor
            // adds to the stack.
            var data = GameScene.Factory.CreateWindow<Window>();
            data.Show();

            Assert.Null(data.Instance);
            Assert.Equal(0, GameScene.Windows.WindowsCount);
        }
    }

    /// <summary>
    /// The settings the developer actions toggle.
    /// </summary>
    public class SaveRuleTests : Game
    {
        [Fact]
        public void TogglesFlipTheSavedSettingTellTheirListenersAndStopTheTrail()
        {
            // The counter subscribes before Load so it sees every ToggleBallTrail invoke.
            var toggled = Count(GameEvents.ToggleBallTrail);
            Load();
            ThrowStraight(0.3f);
            var trail = Ball.GetComponent<TrailRenderer>();
            Assert.True(trail.emitting);

            SaveController.ToggleBallTrail();
            Assert.False(trail.emitting);
            // The setting ends enabled again and both toggles reach the listener, yet the trail on
            // the ball already thrown stays off.
            SaveController.ToggleBallTrail();

            Assert.True(SaveController.IsBallTrailEnabled());
            Assert.Equal(2, toggled.Value);
            Assert.False(trail.emitting);
        }
    }
}
