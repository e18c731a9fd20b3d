/*
 * Read-only frames-per-second value.
 */
namespace CalsaLio.Development.Implementation.FPS
{
    public interface IFPSCounterModel
    {
        float FPS { get; }
    }
}
