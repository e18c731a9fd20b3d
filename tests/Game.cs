using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using CalsaLio.API;
using PaperToss.Example;
using PaperToss.Gameplay;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PaperToss.Tests
{
    /// <summary>
    /// The example's game scene on a fresh save, the player's touches, and listeners that go with the test.
    /// </summary>
    public abstract class Game : IDisposable
    {
        protected readonly string save = Path.Combine(Path.GetTempPath(), "papertoss-tests", Guid.NewGuid().ToString("N"));
        private readonly List<Action> removals = new List<Action>();

        protected Game()
        {
            EngineHost.Reset();
            UnityEngine.Random.InitState(7);
            typeof(GameplayController).GetProperty("GameStarted", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        }

        public void Dispose()
        {
            removals.ForEach(remove => remove());
            EngineHost.Reset();
            if (Directory.Exists(save))
                Directory.Delete(save, true);
        }

        protected void Load()
        {
            GameScene.Load(AppContext.BaseDirectory, save);
            EngineHost.RunSeconds(0.5f);
        }

        /// <summary>
        /// A saved game at that level, then Next stage as often as asked.
        /// </summary>
        protected void LoadAt(int level, int stage = 0)
        {
            EngineHost.SetDataPaths(AppContext.BaseDirectory, save);
            SaveController.SetCurrentLevel(level);
            Load();
            for (var i = 0; i < stage; i++)
            {
                Dev("Next stage");
                EngineHost.RunSeconds(2);
            }
        }

        protected static void Dev(string name) => Assert.True(HApi.Development.CustomActions.RunCustomAction(name));

        protected List<T> Record<T>(UnityEvent<T> gameEvent)
        {
            var values = new List<T>();
            UnityAction<T> add = values.Add;
            gameEvent.AddListener(add);
            removals.Add(() => gameEvent.RemoveListener(add));
            return values;
        }

        protected Counter Count(UnityEvent gameEvent)
        {
            var counter = new Counter();
            UnityAction add = () => counter.Value++;
            gameEvent.AddListener(add);
            removals.Add(() => gameEvent.RemoveListener(add));
            return counter;
        }

        protected sealed class Counter
        {
            public int Value;
        }

        protected static void Touch(float x, float y, TouchPhase phase) => GameScene.Touch(new Vector2(x, y), phase);

        protected static void Tap(float x = 540, float y = 300) => GameScene.Tap(new Vector2(x, y));

        /// <summary>
        /// A swipe over 9 frames, then the seconds given for the throw to play out.
        /// </summary>
        protected static void Swipe(float x1, float y1, float x2, float y2, float then = 0)
        {
            GameScene.Swipe(new Vector2(x1, y1), new Vector2(x2, y2));
            if (then > 0)
                EngineHost.RunSeconds(then);
        }

        /// <summary>
        /// A swipe up from the ball whose line meets the bin's target height at world x. The swipe
        /// ends at its sixth step, 400 px up, and the screen has 192 px to a world unit.
        /// </summary>
        protected static void ThrowAt(float x, float then = 2.5f)
        {
            var target = GameObject.FindWithTag("Target").GetComponent<Collider2D>().bounds.center.y;
            var end = -5 + 700 / 192f;
            Swipe(540, 300, 540 + x * (end + 3.6f) / (target + 3.6f) * 192 * 9 / 6, 900, then);
        }

        protected static void ThrowStraight(float then = 2.5f) => ThrowAt(0, then);

        protected static void ThrowAway(float then = 2.5f) => Swipe(540, 300, 900, 900, then);

        protected static GameObject Ball => GameObject.FindWithTag("Ball");

        protected static GameObject Bin => GameObject.FindWithTag("Basket");
    }
}
