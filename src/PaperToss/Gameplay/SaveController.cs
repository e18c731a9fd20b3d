/*
 * Reads and writes persistent player settings and progress through the platform API's custom save.
 * Every getter fetches a fresh GameData and every setter fetches, changes one field and writes the
 * whole object back. The toggles save before raising their event, so listeners that read the
 * setting in their handler see the new value.
 */
using PaperToss.Data;

namespace PaperToss.Gameplay
{
	public static class SaveController
	{
		public static void SetCurrentLevel(int newValue)
		{
			var save = GetSave();
            save.currentLevel = newValue;
			Save(save);
		}

		public static void SetCurrentStage(int newValue)
		{
			var save = GetSave();
            save.currentStage = newValue;
			Save(save);
		}

		public static int GetCurrentLevel()
		{
			return GetSave().currentLevel;
		}

		public static int GetCurrentStage()
		{
			return GetSave().currentStage;
		}

		public static bool IsBallTrailEnabled()
		{
			var save = GetSave();
			return save.trailEnabled;
		}
		
		public static bool IsArrowEnabled()
		{
			var save = GetSave();
			return save.arrowEnabled;
		}

		public static void ToggleBallTrail()
		{
			var save = GetSave();
			// Saved before Invoke because listeners such as Arrow call IsArrowEnabled from their
			// handler.
			save.trailEnabled = !save.trailEnabled;
			Save(save);

			GameEvents.ToggleBallTrail.Invoke();
		}

		public static void ToggleArrowVisibility()
		{
			var save = GetSave();
			save.arrowEnabled = !save.arrowEnabled;
			Save(save);

			GameEvents.ToggleArrowVisibility.Invoke();
		}

		private static void Save(GameData save)
		{
			CalsaLio.API.HApi.Gameplay.SetCustomSave(save);
		}
		
		private static GameData GetSave()
		{
			return CalsaLio.API.HApi.Gameplay.GetCustomSave<GameData>();
		}
	}
}
