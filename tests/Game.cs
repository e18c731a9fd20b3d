using System;
using System.IO;
using System.Reflection;
using PaperToss.Example;
using PaperToss.Gameplay;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PaperToss.Tests
{
    /// <summary>
    /// The example's game scene on a fresh save, and the player's touches.
    /// </summary>
    public abstract class Game : IDisposable
    {
        protected readonly string save = Path.Combine(Path.GetTempPath(), "papertoss-tests", Guid.NewGuid().ToString("N"));

        protected Game()
        {
            EngineHost.Reset();
            typeof(GameplayController).GetProperty("GameStarted", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        }

        public void Dispose()
        {
            EngineHost.Reset();
            if (Directory.Exists(save))
                Directory.Delete(save, true);
        }

        protected void Load(float settle = 0.5f)
        {
            GameScene.Load(AppContext.BaseDirectory, save);
            EngineHost.RunSeconds(settle);
        }

        protected static void Touch(Vector2 position, TouchPhase phase) =>
            EngineHost.QueueFrame(new[] {new Touch {position = position, phase = phase}});

        protected static void Tap(float x, float y)
        {
            Touch(new Vector2(x, y), TouchPhase.Began);
            Touch(new Vector2(x, y), TouchPhase.Ended);
            EngineHost.RunFrames(3);
        }

        /// <summary>
        /// A swipe over 0.15 s, then the seconds given for the throw to play out.
        /// </summary>
        protected static void Swipe(float x1, float y1, float x2, float y2, float then = 0)
        {
            const int frames = 9;
            for (var i = 0; i <= frames; i++)
                Touch(new Vector2(x1 + (x2 - x1) * i / frames, y1 + (y2 - y1) * i / frames),
                    i == 0 ? TouchPhase.Began : i == frames ? TouchPhase.Ended : TouchPhase.Moved);
            EngineHost.RunFrames(frames + 2);
            if (then > 0)
                EngineHost.RunSeconds(then);
        }

        /// <summary>
        /// A straight swipe up from the ball, which scores on a bin at x 0 without wind.
        /// </summary>
        protected static void ThrowStraight(float then = 2.5f) => Swipe(540, 300, 540, 900, then);
    }
}
