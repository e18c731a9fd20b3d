/*
 * Typed custom save data; GetCustom needs a T with a parameterless constructor.
 */
namespace CalsaLio.Save
{
    public interface ICustomSaveModel
    {
        T GetCustom<T>() where T : new();
        void SetCustom<T>(T obj);
    }
}
