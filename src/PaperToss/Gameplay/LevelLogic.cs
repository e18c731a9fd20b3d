/*
 * Holds the rules of a level as a plain object owned by GameplayController. LoadLevel wraps the
 * saved level number into the range of level configs and picks the matching asset. It resets the
 * stage index to 0 and loads that stage. Each stage load resets the stage's throw counts, requests
 * the map and rolls the wind. OnBallHit updates the counts and chooses one of three outcomes: it
 * finishes the stage or level, loses the game, or hands back for another shot. Listeners are added
 * on each LoadLevel, so UnloadLevel must run before every reload.
 */
using System;
using System.Linq;
using CalsaLio.API;
using CalsaLio.Utils;
using PaperToss.Configs;
using PaperToss.Consts;
using PaperToss.Data;
using PaperToss.Objects;
using UnityEngine;
using DORNEREL.ScriptableVariables;

namespace PaperToss.Gameplay
{
    public class LevelLogic
    {
        /// <summary>
        /// Collects the data of each stage won in this level; cleared on LoadLevel.
        /// </summary>
        private StageThrowData allStagesThrowData;
        private LevelConfig config;
        private StageThrowData curStageThrowData;
        /// <summary>
        /// Loaded on first use and then kept; Set publishes the wind to whatever reads this shared
        /// variable.
        /// </summary>
        private FloatVariable windValue;

        private LogicProperties CurrentLogicProperties => CurrentStageConfig.GetLogicProperties();
        /// <summary>
        /// Indexes with the saved stage number, so a saved stage beyond the config's stage count
        /// would throw.
        /// </summary>
        private StageConfig CurrentStageConfig => config.stages[CurrentStage];

        public StageThrowData LevelThrowData => allStagesThrowData;

        private int CurrentStage
        {
            get => SaveController.GetCurrentStage();
            set => SaveController.SetCurrentStage(value);
        }

        private void RegisterObservers()
        {
            GameEvents.BallHit.AddListener(OnBallHit);
            GameEvents.StagePrepareNextShoot.AddListener(GenerateNewWindValue);
            GameEvents.StageReboundsIncrease.AddListener(OnStageReboundsIncrease);
        }

        private void OnStageReboundsIncrease(int amount)
        {
            curStageThrowData.rebounds += amount;
        }

        private void UnregisterObservers()
        {
            GameEvents.StagePrepareNextShoot.RemoveListener(GenerateNewWindValue);
            GameEvents.BallHit.RemoveListener(OnBallHit);
            GameEvents.StageReboundsIncrease.RemoveListener(OnStageReboundsIncrease);
        }

        /// <summary>
        /// With 3 stages, stage index 1 gives 2 &gt; 1, so more remain; index 2 gives 2 &gt; 2, so
        /// none remain.
        /// </summary>
        public bool AreMoreStages() => (config.StagesAmount - 1) > SaveController.GetCurrentStage();

        public void LoadLevel()
        {
            // Maps any level number onto 1..LEVELS_AMOUNT; with LEVELS_AMOUNT of 10, level 10 maps
            // to 10 and level 23 maps to 3.
            int nr = SaveController.GetCurrentLevel() % Game.LEVELS_AMOUNT == 0 ? Game.LEVELS_AMOUNT : SaveController.GetCurrentLevel() % Game.LEVELS_AMOUNT;

            // First throws if no loaded config has that order number.
            config = Resources.LoadAll<LevelConfig>(AssetsFolders.LEVELS)
                .First(cfg => cfg.orderNumber == nr);

            if (config.musicPath != null)
            {
                HSingleton<AudioController>.Instance.SetMusic(config.musicPath, 0.5f);
            }
            // Every level load restarts at stage 0, so a saved mid-level stage is not resumed
            // through this path.
            CurrentStage = 0;
            allStagesThrowData = default;
            // If UnloadLevel had not run first, each hit would reach OnBallHit twice and be
            // counted twice.
            RegisterObservers();
            GameEvents.LevelLoaded.Invoke(SaveController.GetCurrentLevel());
            HApi.Gameplay.SetCurrentLevel(SaveController.GetCurrentLevel());
            LoadStage(CurrentStage);
        }

        public void RestartStage()
        {
            LoadStage(CurrentStage);
        }

        public void UnloadLevel()
        {
            UnregisterObservers();
        }

        public void LoadNextStage()
        {
            CurrentStage++;
            LoadStage(CurrentStage);
        }

        /// <summary>
        /// The map is requested before the wind roll, which also requests the ball. StageStarted
        /// and the initial attempt counts follow once the stage is set.
        /// </summary>
        private void LoadStage(int stageNr)
        {
            CurrentStage = stageNr;
            curStageThrowData.Reset();
            GameEvents.RequestStageMapLoad.Invoke(CurrentStageConfig);

            GenerateNewWindValue();
            HApi.Gameplay.SetCurrentStage(CurrentStage);
            GameEvents.StageStarted.Invoke(CurrentStageConfig);
            GameEvents.AttemptUpdate.Invoke(new AttemptStateUpdate(CurrentLogicProperties.requiredHitThrows, CurrentLogicProperties.availableThrows));
        }

        private void GenerateNewWindValue()
        {
            windValue = windValue == null ? Resources.Load<FloatVariable>("ScriptableVariables/WindForce") : windValue;
            GameEvents.SpawnNewBallToThrow.Invoke(CurrentStageConfig);
            // Continuous and XFromYAttempts stages without wind get exactly 0.
            float windForce = CurrentLogicProperties.windActive ? UnityEngine.Random.Range(CurrentLogicProperties.minWindForce, CurrentLogicProperties.maxWindForce) : 0f;
            // Truncates toward zero to a multiple of the step: with a step of 0.5, 1.37 becomes
            // 1.0 and -1.37 becomes -1.0, because C# % keeps the dividend's sign.
            windForce = windForce - (windForce % Game.WIND_STEP_SIZE);
            windValue.Set(windForce);
        }

        private bool IsStageEnded()
        {
            switch (CurrentLogicProperties.logicType)
            {
                // Continuous stages never end by count; they finish only through a loss.
                case StageLogicName.Continuous:
                    return false;

                case StageLogicName.XFromYAttempts:
                    return curStageThrowData.ended >= CurrentLogicProperties.availableThrows;

                default:
                    return false;
            }
        }

        private bool CanWinStage()
        {
            switch (CurrentLogicProperties.logicType)
            {
                case StageLogicName.XFromYAttempts:
                    return curStageThrowData.hits >= CurrentLogicProperties.requiredHitThrows;
            }

            return false;
        }

        /// <summary>
        /// XFromYAttempts allows available minus required misses: with 5 throws and 3 required, the
        /// third miss loses. Unknown logic types count as lost.
        /// </summary>
        private bool IsStageLosed()
        {
            switch (CurrentLogicProperties.logicType)
            {
                case StageLogicName.Continuous:
                    return curStageThrowData.Missed > 0;
                case StageLogicName.XFromYAttempts:
                    return curStageThrowData.Missed > CurrentLogicProperties.availableThrows - CurrentLogicProperties.requiredHitThrows;
                default: return true;
            }
        }

        private void OnBallHit(bool scored)
        {
            // Every throw outcome counts as an attempt, scored or not.
            curStageThrowData.ended++;
            
            HSingleton<AudioController>.Instance.PlaySound(scored? AssetsPaths.SCORED_SOUND: AssetsPaths.MISS_SOUND);
            
            if (scored)
            {
                HSingleton<GameplayController>.Instance.IncreaseScore(1);
                curStageThrowData.hits++;
            }

            if (CurrentLogicProperties.logicType == StageLogicName.XFromYAttempts)
            {
                GameEvents.AttemptUpdate.Invoke(new AttemptStateUpdate(CurrentLogicProperties.requiredHitThrows, curStageThrowData.hits, curStageThrowData.ended, CurrentLogicProperties.availableThrows));
            }

            // Evaluated after the counts are updated. A win is checked first, so with 3 of 5
            // required, the third hit wins at once and the remaining throws are skipped.
            bool canWinStage = CanWinStage();
            bool isStageEnded = IsStageEnded();
            bool isStageLosed = IsStageLosed();

            if (canWinStage || (isStageEnded && !isStageLosed))
            {
                // Only won stages are added to the level's throw data.
                allStagesThrowData.Add(curStageThrowData);
                if (AreMoreStages())
                {
                    GameEvents.StageCompleted.Invoke();
                }
                else
                {
                    GameEvents.LevelCompleted.Invoke();
                }
            }
            else if (isStageLosed)
            {
                HSingleton<AudioController>.Instance.PlaySound(AssetsPaths.LOSED_SOUND);
                // Continuing from this state goes through GameplayController.OnGameContinue, which
                // restarts the current stage.
                HSingleton<GameplayController>.Instance.GameLosed = true;
                HApi.Gameplay.LoseGame();
            }
            else
            {
                // Neither won nor lost, so GameplayController pauses input and then prepares the
                // next shot.
                GameEvents.StageThrowHandled.Invoke();
            }
        }
    }
}
