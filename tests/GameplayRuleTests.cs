/*
 * Checks the stage, input, ball and map rules on a scene loaded through the Game base. Most cases
 * raise game events straight from here, so each rule is seen apart from flight and input. Others
 * use touches, swipes or private members set through reflection. Listeners from Record and Count
 * are removed on disposal, but a listener added by hand must be removed here.
 */
using System.Linq;
using System.Reflection;
using CalsaLio.API;
using CalsaLio.Windows.Windows;
using DORNEREL.ScriptableVariables;
using PaperToss.Example;
using PaperToss.Gameplay;
using PaperToss.Objects;
using UnityEngine;
using Xunit;
using Math = PaperToss.Utils.Math;

namespace PaperToss.Tests
{
    /// <summary>
    /// The stage rules LevelLogic applies to each finished throw.
    /// </summary>
    public class LevelLogicRuleTests : Game
    {
        /// <summary>
        /// Raises BallHit once per value, in order, with true meaning scored, so the throws reach
        /// the stage rules with no ball flying.
        /// </summary>
        private static void Throws(params bool[] scored)
        {
            foreach (var hit in scored)
                GameEvents.BallHit.Invoke(hit);
        }

        [Fact]
        public void XFromYIsWonByTheRequiredHitsEvenOnTheLastAttempt()
        {
            var completed = Count(GameEvents.StageCompleted);
            Load();

            // Level 1's first stage wants three hits from five attempts. Two hits after four
            // attempts leave only the fifth and last one to win it.
            Throws(false, false, true, true);
            Assert.Equal(0, completed.Value);
            Throws(true);

            Assert.Equal(1, completed.Value);
            Assert.False(HApi.Gameplay.IsLost);
        }

        [Fact]
        public void XFromYIsLostAtTheFirstMissPastTheAllowanceAndAContinueCountsAgain()
        {
            Load();
            // Three hits from five allow two misses. One hit and two misses use up that allowance,
            // and the next miss is the first past it.
            Throws(true, false, false);
            Assert.False(HApi.Gameplay.IsLost);
            Throws(false);
            Assert.True(HApi.Gameplay.IsLost);

            // After ContinueGame the misses are counted afresh, so two more stay within the
            // allowance.
            HApi.Gameplay.ContinueGame();
            Throws(false, false);

            Assert.False(HApi.Gameplay.IsLost);
        }

        [Fact]
        public void AContinuousStageIsNeverWonAndIsLostAtTheFirstMiss()
        {
            // Two Next stage actions from level 10 reach its continuous third stage. The counters
            // are attached only afterwards, so events raised while skipping are left out.
            LoadAt(10, 2);
            var completed = Count(GameEvents.StageCompleted);
            var levels = Count(GameEvents.LevelCompleted);

            Throws(true, true, true, true, true, true);
            Assert.Equal(0, completed.Value + levels.Value);
            Throws(false);

            Assert.True(HApi.Gameplay.IsLost);
        }

        [Fact]
        public void OnlyTheLastStageCompletesTheLevel()
        {
            var stages = Count(GameEvents.StageCompleted);
            var levels = Count(GameEvents.LevelCompleted);
            Load();

            Throws(true, true, true);
            Assert.Equal((1, 0), (stages.Value, levels.Value));
            EngineHost.RunSeconds(2);
            Throws(true, true, true);

            // The last stage raises LevelCompleted in place of a second StageCompleted, so the
            // stage count stays at one.
            Assert.Equal((1, 1), (stages.Value, levels.Value));
        }

        [Fact]
        public void ALevelThatIsAMultipleOfTenPlaysTheTenthConfig()
        {
            LoadAt(20);

            Assert.Equal("Level 20-1", GameScene.LevelLabel.text);
            Assert.Equal(new Vector2(-0.4f, 0.6f), (Vector2) Bin.transform.position);
            Assert.Equal("boardroom_table", GameObject.FindWithTag("EnviroMask").GetComponent<SpriteMask>().sprite.name);
        }

        [Fact]
        public void WindIsCutTowardZeroToHalfSteps()
        {
            LoadAt(3);
            var windForce = Resources.Load<FloatVariable>("ScriptableVariables/WindForce");
            var values = Enumerable.Range(0, 60).Select(_ =>
            {
                GameEvents.StagePrepareNextShoot.Invoke();
                return (float) windForce;
            }).Distinct().OrderBy(v => v);

            // Sixty rolls with the seed 7 from the Game base show each of the five half steps from
            // -1 to 1 and nothing else, so none of these rolls falls between half steps or past
            // one.
            Assert.Equal(new[] {-1f, -0.5f, 0, 0.5f, 1f}, values);
        }
    }

    /// <summary>
    /// How InputController turns touches into presses, swipes and releases.
    /// </summary>
    public class InputRuleTests : Game
    {
        [Fact]
        public void TouchesInTheOuterFifteenPercentAreIgnored()
        {
            var pressed = Record(GameEvents.TouchPressed);
            Load();

            // The cut-offs bracket fifteen percent of a 1080 px width, whose centre is the 540
            // used by the other taps. Taps at 160 and 920 lie outside 162..918, while 170 and 910
            // lie inside.
            Tap(160);
            Tap(920);
            Assert.Empty(pressed);
            Tap(170);
            Tap(910);

            Assert.Equal(new[] {170f, 910f}, pressed.Select(p => p.x));
        }

        [Fact]
        public void ASwipeStartsAtATenthOfTheHeightAndEndsByItselfAtAFifth()
        {
            var swipes = Record(GameEvents.Swipe);
            var ended = Record(GameEvents.SwipeEnded);
            Load();

            // Against a 1920 px height, which these moves bracket, a tenth is 192 px and a fifth
            // is 384 px, so the 180 px move to 480 raises no Swipe.
            Touch(540, 300, TouchPhase.Began);
            Touch(540, 480, TouchPhase.Moved);
            EngineHost.RunFrames(2);
            Assert.Empty(swipes);
            // The 200 px move passes a tenth and starts the swipe. The 390 px move passes a fifth,
            // so the swipe ends by itself with the full 390 px.
            Touch(540, 500, TouchPhase.Moved);
            Touch(540, 690, TouchPhase.Moved);
            EngineHost.RunFrames(2);
            Assert.Equal(2, swipes.Count);
            Assert.Equal(390, ended.Single().movement.y);

            Touch(540, 720, TouchPhase.Ended);
            EngineHost.RunFrames(2);
            Assert.Single(ended);
        }

        [Fact]
        public void AReleaseEndsAStartedSwipeAndAShortDragOnlyReleases()
        {
            var ended = Record(GameEvents.SwipeEnded);
            var released = Record(GameEvents.TouchReleased);
            Load();

            // A 100 px drag never reaches a tenth, so it only releases. A 250 px drag starts a
            // swipe short of a fifth, which its release then ends.
            Swipe(540, 300, 540, 400);
            Assert.Empty(ended);
            Swipe(540, 300, 540, 550);

            Assert.Equal(250, ended.Single().movement.y);
            Assert.Equal(2, released.Count);
        }

        [Fact]
        public void ASwipeOverABlockingWindowDoesNotThrowUntilTheWindowIsHidden()
        {
            var throws = Record(GameEvents.ThrowBall);
            Load();
            Tap();
            GameScene.Factory.CreateWindow<InfoWindow>().Show();
            EngineHost.RunSeconds(0.4f);

            Swipe(540, 300, 540, 900, 3);
            Assert.Empty(throws);
            GameScene.Windows.HideTopWindow();
            EngineHost.RunSeconds(0.4f);
            Swipe(540, 300, 540, 900, 3);

            Assert.Single(throws);
        }
    }

    /// <summary>
    /// The ball's throw: the near-miss pull, the launch and the rebound count.
    /// </summary>
    public class BallRuleTests : Game
    {
        [Fact]
        public void ANearMissIsPulledThreeQuartersTowardTheBinOnlyInsideItsBand()
        {
            var throws = Record(GameEvents.ThrowBall);
            var swipes = Record(GameEvents.SwipeEnded);
            Load();

            ThrowAt(0.3f);
            ThrowAt(0.05f);
            ThrowAt(0.7f);

            var target = GameObject.FindWithTag("Target").GetComponent<Collider2D>().bounds.center.y;
            // The exact aim is recomputed from each swipe's world end as a ray from the ball's
            // start (0, -3.6) to the target height, so ThrowAt's pixel rounding cannot skew the
            // check.
            var aimed = swipes.Select(s => Math.CalculateRay(Camera.main.ScreenToWorldPoint(s.EndPos), new Vector2(0, -3.6f), target).x).ToArray();
            // With the bin at x 0, keeping a quarter of the aim is a three-quarter pull: an aim
            // near 0.3 lands near 0.075.
            Assert.Equal(aimed[0] * 0.25f, throws[0].x, 4);
            Assert.Equal(aimed[1], throws[1].x, 4);
            Assert.Equal(aimed[2], throws[2].x, 4);
        }

        [Fact]
        public void TheLaunchReachesMaxYUnderGravityAndLandsAtTheAimedX()
        {
            var throws = Record(GameEvents.ThrowBall);
            var states = Record(GameEvents.BallStateChanged);
            Load();
            Vector2 launch = default;
            // Grabs the rigidbody velocity when the state turns FlyingUp. It is removed by hand
            // because the base removes only listeners from Record and Count.
            GameEvents.BallStateChanged.AddListener(Launch);

            ThrowAt(0.3f, 0.1f);
            GameEvents.BallStateChanged.RemoveListener(Launch);

            // The ball rises 5.5 units, from -3.6 to 1.9, which takes √(2·5.5/9.81) ≈ 1.059 s. The
            // fall to the target height 1.35 is 0.55 units and takes √(2·0.55/9.81) ≈ 0.335 s;
            // both signs under that root are negative.
            var timeUp = Mathf.Sqrt(2 * 5.5f / 9.81f);
            var timeDown = Mathf.Sqrt(2 * (1.35f + 3.6f - 5.5f) / -9.81f);
            Assert.Equal(Mathf.Sqrt(2 * 9.81f * 5.5f), launch.y, 3);
            // The horizontal speed covers ThrowBall's already pulled x over the whole 1.394 s.
            Assert.Equal(throws[0].x / (timeUp + timeDown), launch.x, 3);
            Assert.Contains(Objects.Ball.State.FlyingUp, states);

            void Launch(Objects.Ball.State state)
            {
                if (state == Objects.Ball.State.FlyingUp)
                    launch = Ball.GetComponent<Rigidbody2D>().velocity;
            }
        }

        [Fact]
        public void ReboundsCountOnlyAfterTheirDelayAndResetToZero()
        {
            Load();
            var ball = Ball.GetComponent<Objects.Ball>();
            var rebounds = typeof(Objects.Ball).GetProperty("Rebounds", BindingFlags.Instance | BindingFlags.NonPublic);
            var delay = typeof(Objects.Ball).GetField("delayToNextRebound", BindingFlags.Instance | BindingFlags.NonPublic);

            // A second increase before the delay has passed is dropped, so 2 straight after 1
            // leaves 1. Writing the private delay field to 0.02 then lets the next increase
            // through.
            rebounds.SetValue(ball, 1);
            rebounds.SetValue(ball, 2);
            Assert.Equal(1, rebounds.GetValue(ball));
            delay.SetValue(ball, 0.02f);
            rebounds.SetValue(ball, 2);
            Assert.Equal(2, rebounds.GetValue(ball));
            rebounds.SetValue(ball, 0);

            Assert.Equal(0, rebounds.GetValue(ball));
        }
    }

    /// <summary>
    /// The map: laying balls, the floor and the random bin.
    /// </summary>
    public class MapRuleTests : Game
    {
        [Fact]
        public void AStageLoadClearsTheLayingBalls()
        {
            Load();
            ThrowAway(3);
            Assert.Single(Object.FindObjectsOfType<LayingBall>());

            Dev("Next stage");
            EngineHost.RunSeconds(2);

            Assert.Empty(Object.FindObjectsOfType<LayingBall>());
        }

        [Fact]
        public void TheFloorIsKeptAndRaisedToEachStagesHeight()
        {
            LoadAt(2);
            var floor = GameObject.Find("Floor");
            // Level 2's first stage puts the floor collider's centre at -6.9. The next stage moves
            // that same object to -6.7.
            Assert.Equal(-6.9f, floor.GetComponent<BoxCollider2D>().offset.y, 3);

            Dev("Next stage");
            EngineHost.RunSeconds(2);

            Assert.Same(floor, GameObject.Find("Floor"));
            Assert.Single(GameObject.FindGameObjectsWithTag("Floor"));
            Assert.Equal(-6.7f, floor.GetComponent<BoxCollider2D>().offset.y, 3);
        }

        [Fact]
        public void ARandomBinMovesAtLeastAThirdOfAUnitEachShotInsideItsRangeAndReportsItsNewTarget()
        {
            var targets = Record(GameEvents.UpdatedBasketTargetPos);
            LoadAt(5);
            var places = Enumerable.Range(0, 25).Select(_ =>
            {
                GameEvents.StagePrepareNextShoot.Invoke();
                EngineHost.RunSeconds(0.3f);
                // Each move must report the Target collider's centre, compared as Vector2 so that
                // z is ignored.
                Assert.Equal((Vector2) GameObject.FindWithTag("Target").GetComponent<Collider2D>().bounds.center, (Vector2) targets.Last());
                return (Vector2) Bin.transform.position;
            }).ToList();

            Assert.All(places.Zip(places.Skip(1)), p => Assert.True(Mathf.Abs(p.First.x - p.Second.x) >= 0.3f));
            Assert.All(places, p => Assert.InRange(p.x, -1.3f, 1.3f));
            Assert.All(places, p => Assert.InRange(p.y, 0.5f, 0.7f));
        }
    }
}
