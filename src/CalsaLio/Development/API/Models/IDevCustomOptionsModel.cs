/*
 * Adds or removes any object as a container of dev options.
 */
namespace CalsaLio.Development.API.Models
{
    public interface IDevCustomOptionsModel
    {
        void AddOptionsContainer(object container);
        void RemoveOptionsContainer(object container);
    }
}
