using CalsaLio.Development.Implementation;
using CalsaLio.Save;
using CalsaLio.Utils.Extensions;
using UnityEngine.Events;

namespace CalsaLio.API
{
    /// <summary>
    /// The SDK's facade for the game: the gameplay state, saves and the SDK's pause and continue
    /// buttons, and the developer actions of the debug panel.
    /// </summary>
    public static class HApi
    {
        public static class Gameplay
        {
            private static readonly ICustomSaveModel customSaveModel = new CustomSaveModel();

            public static event UnityAction<bool> OnGamePause;
            public static event UnityAction OnGameContinue;

            public static int CurrentScore { get; private set; }
            public static int CurrentLevel { get; private set; }
            public static int CurrentStage { get; private set; }
            public static bool IsLevelEnded { get; private set; }
            /// <summary>
            /// Set by LoseGame until the player continues or a game or level starts.
            /// </summary>
            public static bool IsLost { get; private set; }

            public static void StartGame()
            {
                IsLost = false;
                IsLevelEnded = false;
            }

            public static void EndLevel()
            {
                IsLevelEnded = true;
            }

            public static void LoseGame()
            {
                IsLost = true;
            }

            /// <summary>
            /// onReady loads the level once the SDK has finished between levels.
            /// </summary>
            public static void NewLevel(UnityAction onReady)
            {
                StartGame();
                onReady.Dispatch();
            }

            public static void SetCurrentScore(int score)
            {
                CurrentScore = score;
            }

            public static void SetCurrentLevel(int level)
            {
                CurrentLevel = level;
            }

            public static void SetCurrentStage(int stage)
            {
                CurrentStage = stage;
            }

            public static T GetCustomSave<T>() where T : new()
            {
                return customSaveModel.GetCustom<T>();
            }

            public static void SetCustomSave<T>(T save)
            {
                customSaveModel.SetCustom(save);
            }

            /// <summary>
            /// The SDK's pause button: raises OnGamePause.
            /// </summary>
            public static void PauseGame(bool paused)
            {
                OnGamePause.Dispatch(paused);
            }

            /// <summary>
            /// The SDK's continue button, offered only after LoseGame: raises OnGameContinue.
            /// </summary>
            public static void ContinueGame()
            {
                if (!IsLost)
                    return;

                IsLost = false;
                OnGameContinue.Dispatch();
            }
        }

        public static class Development
        {
            public static readonly DevCustomActionsModel CustomActions = new DevCustomActionsModel();

            public static void AddCustomDevAction(string name, UnityAction action, string category)
            {
                CustomActions.AddCustomAction(name, action, category);
            }

            public static void RemoveCustomDevAction(string name)
            {
                CustomActions.RemoveCustomAction(name);
            }
        }
    }
}
