// Stand-in for SRDebugger, the in-game debug panel: the types its service interfaces name, declared, since nothing calls them.
namespace SRDebugger
{
    public enum PinAlignment
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    public class InfoEntry
    {
    }

    public class CircularBuffer<T>
    {
    }
}

namespace SRDebugger.Internal
{
    public class OptionDefinition
    {
    }
}

namespace SRDebugger.Services
{
    public interface IOptionsService
    {
    }

    public interface IConsoleService
    {
    }

    public class BugReport
    {
    }
}

namespace SRDebugger.Services.Implementation
{
    public class OptionsServiceImpl : IOptionsService
    {
    }
}
