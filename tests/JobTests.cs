using CalsaLio.API;
using PaperToss.Example;
using UnityEngine;
using Xunit;

namespace PaperToss.Tests
{
    /// <summary>
    /// One test a job of shared/JOBS.md, through the example's scene.
    /// </summary>
    public class JobTests : Game
    {
        [Fact]
        public void NewGameLoadsLevelOneWithItsBinBallRingAndMusic()
        {
            Load();

            Assert.Equal("Level 1-1", GameScene.LevelLabel.text);
            Assert.Equal("5", GameScene.RingText.text);
            Assert.Equal(new Vector2(0, 0.6f), (Vector2) GameObject.FindWithTag("Basket").transform.position);
            Assert.Equal(new Vector2(0, -3.6f), (Vector2) GameObject.FindWithTag("Ball").transform.position);
            Assert.Contains("office (loop)", EngineHost.TakeSounds());
            Assert.Equal(1, HApi.Gameplay.CurrentLevel);
        }
    }
}
