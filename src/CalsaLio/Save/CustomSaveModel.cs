using UnityEngine;

namespace CalsaLio.Save
{
    /// <summary>
    /// Keeps each custom save type as JSON in PlayerPrefs, under its type's name; a type never saved
    /// reads as a new instance.
    /// </summary>
    public class CustomSaveModel : ICustomSaveModel
    {
        private const string KEY = "CalsaLio.Save.Custom.";

        public T GetCustom<T>() where T : new()
        {
            var json = PlayerPrefs.GetString(KEY + typeof(T).FullName, string.Empty);
            return string.IsNullOrEmpty(json) ? new T() : JsonUtility.FromJson<T>(json);
        }

        public void SetCustom<T>(T obj)
        {
            PlayerPrefs.SetString(KEY + typeof(T).FullName, JsonUtility.ToJson(obj));
            PlayerPrefs.Save();
        }
    }
}
