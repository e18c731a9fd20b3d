/*
 * Contract with a single method that clears stored data.
 */
namespace CalsaLio.Analytics
{
    public interface IClearData
    {
        void ClearData();
    }
}
