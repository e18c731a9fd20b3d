/*
 * The letters window shows either letters or a timer.
 */
namespace CalsaLio.LetterCollection.API
{
    public enum LettersWindowState
    {
        Letters,
        Timer
    }
}
