/*
 * Runs the flow of a level as a scene-wide singleton. On Start it resets pause state and loads the
 * saved level through its LevelLogic. Events from LevelLogic then drive progress: a handled throw
 * blocks touch for a delay before the next shot, and a completed stage waits a delay before
 * loading the next one. A completed level opens the summary window, whose closing fades out. The
 * end of the fade increments the saved level and loads it. Unity runs OnEnable before Start, so
 * every listener is attached before the first level loads.
 */
using System.Collections;
using CalsaLio.API;
using CalsaLio.Utils;
using PaperToss.Configs;
using PaperToss.Consts;
using PaperToss.Data;
using UnityEngine;
using UnityEngine.Events;

namespace PaperToss.Gameplay
{
    [DisallowMultipleComponent]
    public class GameplayController : HSingleton<GameplayController>
    {
    #region Consts
        private const string NEXT_LEVEL = "Next level";
        private const string NEXT_STAGE = "Next stage";
        private const string TOGGLE_ARROW_VISIBILITY = "Toggle arrow visibility";
        private const string TOGGLE_BALL_TRAIL = "Toggle ball trail";
    #endregion Consts

    #region Private Variables
        private readonly LevelLogic levelLogic = new LevelLogic();
        /// <summary>
        /// Cached and reused by every coroutine run; WaitForSeconds counts scaled time, so while
        /// paused with timeScale 0 these delays do not advance.
        /// </summary>
        private readonly WaitForSeconds nextShootWait = new WaitForSeconds(Game.NEXT_SHOOT_DELAY);
        private readonly WaitForSeconds nextStageWait = new WaitForSeconds(Game.NEXT_STAGE_DELAY);
        /// <summary>
        /// Every read and write goes straight to the saved level, so the value persists between
        /// sessions.
        /// </summary>
        private int LvlConfigId
        {
            get => SaveController.GetCurrentLevel();
            set => SaveController.SetCurrentLevel(value);
        }
        private int Score { get; set; }
        /// <summary>
        /// Static, so once the first touch has started gameplay, later controller instances in the
        /// same process raise GameplayStarted directly from Start.
        /// </summary>
        private static bool GameStarted { get; set; } = false;
    #endregion Private Variables

    #region Public Variables
        public bool GamePaused { get; set; }
        public bool GameLosed { get; set; } = false;
    #endregion Public Variables

        private void Start()
        {
            Configure();
            HApi.Gameplay.StartGame();

            if (GameStarted)
            {
                GameEvents.GameplayStarted.Invoke();
            }
        }

        private void Configure()
        {
            // A saved level of 0 is treated as no progress, so play starts at level 1.
            if (LvlConfigId == 0)
            {
                LvlConfigId = 1;
            }

            System.GC.Collect();

            GamePaused = false;
            // Restores normal time in case an earlier pause left timeScale at 0.
            Time.timeScale = 1;
            levelLogic.LoadLevel();
            HSingleton<UIController>.Instance.HideSummaryWindow(true);
        }

        private void OnEnable()
        {
            HApi.Gameplay.OnGamePause += OnGamePaused;
            HApi.Gameplay.OnGameContinue += OnGameContinue;

            GameEvents.TouchPressed.AddListener(OnTouchPressed);
            GameEvents.SummaryWindowClosed.AddListener(OnSummaryWindowClose);
            GameEvents.StageCompleted.AddListener(OnStageCompleted);
            GameEvents.LevelCompleted.AddListener(OnLevelCompleted);
            GameEvents.StageThrowHandled.AddListener(OnStageThrowHandled);
            GameEvents.FadeOutEnded.AddListener(LoadNextLevel);

            // Developer shortcut that follows the normal path: FadeOut leads to FadeOutEnded,
            // which runs LoadNextLevel.
            HApi.Development.AddCustomDevAction(NEXT_LEVEL, () => GameEvents.FadeOut.Invoke(), "Game");
            // Mirrors the branch LevelLogic takes after a winning throw. On the last stage it
            // fades straight to the next level without showing the summary window.
            HApi.Development.AddCustomDevAction(NEXT_STAGE, () =>
            {
                if (levelLogic.AreMoreStages())
                {
                    GameEvents.StageCompleted.Invoke();
                }
                else
                {
                    GameEvents.FadeOut.Invoke();
                }
            }, "Game");

            HApi.Development.AddCustomDevAction(TOGGLE_BALL_TRAIL, SaveController.ToggleBallTrail, "Game");
            HApi.Development.AddCustomDevAction(TOGGLE_ARROW_VISIBILITY, SaveController.ToggleArrowVisibility, "Game");
        }

        private void OnSummaryWindowClose()
        {
            HSingleton<UIController>.Instance.HideSummaryWindow(false);
            GameEvents.FadeOut.Invoke();
        }

        private void OnDisable()
        {
            // Removes LevelLogic's own listeners so that a later LoadLevel does not subscribe its
            // handlers a second time.
            levelLogic.UnloadLevel();

            GameEvents.FadeOutEnded.RemoveListener(LoadNextLevel);
            GameEvents.StageThrowHandled.RemoveListener(OnStageThrowHandled);
            GameEvents.SummaryWindowClosed.RemoveListener(OnSummaryWindowClose);
            GameEvents.StageCompleted.RemoveListener(OnStageCompleted);
            GameEvents.LevelCompleted.RemoveListener(OnLevelCompleted);
            GameEvents.TouchPressed.RemoveListener(OnTouchPressed);

            HApi.Gameplay.OnGamePause -= OnGamePaused;
            HApi.Gameplay.OnGameContinue -= OnGameContinue;

            HApi.Development.RemoveCustomDevAction(NEXT_LEVEL);
            HApi.Development.RemoveCustomDevAction(NEXT_STAGE);
            HApi.Development.RemoveCustomDevAction(TOGGLE_BALL_TRAIL);
            HApi.Development.RemoveCustomDevAction(TOGGLE_ARROW_VISIBILITY);
        }

        private void OnGamePaused(bool paused)
        {
            GamePaused = paused;
            Time.timeScale = GamePaused ? 0 : 1;
        }

        /// <summary>
        /// The stage is reloaded from the start, so its throw counts are reset rather than resumed.
        /// </summary>
        private void OnGameContinue()
        {
            GameLosed = false;
            levelLogic.RestartStage();
            GameEvents.GameContinued.Invoke();
        }

        private void OnStageCompleted()
        {
            StartCoroutine(StartNextStage());
        }

        /// <summary>
        /// The summary shows the throw data gathered from every stage completed in this level.
        /// </summary>
        private void OnLevelCompleted()
        {
            HApi.Gameplay.EndLevel();

            HSingleton<UIController>.Instance.ShowSummaryWindow(levelLogic.LevelThrowData);
        }

        private void OnStageThrowHandled()
        {
            // Touch stays blocked until PrepareNextShoot finishes its delay, so no throw can start
            // between shots.
            HSingleton<InputController>.Instance.EnableTouch = false;
            StartCoroutine(PrepareNextShoot());
        }

        private IEnumerator PrepareNextShoot()
        {
            yield return nextShootWait;
            HSingleton<InputController>.Instance.EnableTouch = true;
            GameEvents.StagePrepareNextShoot.Invoke();
        }

        private void LoadNextLevel()
        {
            // Incremented before loading because LoadLevel reads the level number from the save.
            LvlConfigId++;
            levelLogic.UnloadLevel();

            HApi.Gameplay.NewLevel(levelLogic.LoadLevel);
            GameEvents.FadeIn.Invoke();
        }

        /// <summary>
        /// After the delay, LoadNextStage advances the saved stage index and loads that stage.
        /// </summary>
        private IEnumerator StartNextStage()
        {
            yield return nextStageWait;
            levelLogic.LoadNextStage();
        }

        /// <summary>
        /// Only the first press of the process counts, because GameStarted is static and is never
        /// cleared here.
        /// </summary>
        private void OnTouchPressed(Vector3 pos)
        {
            if (GameStarted)
            {
                return;
            }

            GameStarted = true;
            GameEvents.GameplayStarted.Invoke();
        }

        /// <summary>
        /// Score is only ever added to here, so it keeps accumulating across levels for the life of
        /// this instance; the total, not the increment, is reported to HApi.
        /// </summary>
        public void IncreaseScore(int scoreToAdd)
        {
            Score += scoreToAdd;
            HApi.Gameplay.SetCurrentScore(Score);
        }
    }
}
