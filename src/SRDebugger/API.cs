/*
 * Shared delegates, enums and service interfaces for the debugger, spread across several
 * namespaces in one file. They let the debug panel, console, profiler, pin entry, bug report and
 * system information services share types. Bug reports and pin entry hand back their outcome
 * through callback delegates instead of return values.
 */
using SRDebugger.Internal;

namespace SRDebugger
{
    using System.Collections.Generic;
    using Services;
    using Services.Implementation;
    using SRF;
    using SRF.Service;

    public delegate void ActionCompleteCallback(bool success);

    public delegate void PinnedUiCanvasCreated(UnityEngine.RectTransform canvasTransform);
    
    public delegate void VisibilityChangedDelegate(bool isVisible);

    /// <summary>
    /// The explicit values tie each tab to a fixed integer that does not depend on member order.
    /// </summary>
    public enum DefaultTabs
    {
        SystemInformation = 0,
        Options = 1,
        Console = 2,
        Profiler = 3,
        BugReporter = 4
    }
}

namespace SRDebugger.Services
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Reports the end of a bug report; an error message comes with the success flag.
    /// </summary>
    public delegate void BugReportCompleteCallback(bool didSucceed, string errorMessage);

    public delegate void BugReportProgressCallback(float progress);

    public delegate void ConsoleUpdatedEventHandler(IConsoleService console);

    public interface IBugReportService
    {
        /// <summary>
        /// progressCallback is optional; completeHandler receives the outcome.
        /// </summary>
        void SendBugReport(BugReport report, BugReportCompleteCallback completeHandler,
            BugReportProgressCallback progressCallback = null);
    }

    public interface IDebugCameraService
    {
        UnityEngine.Camera Camera { get; }
    }

    public interface IDebugPanelService
    {
        bool IsLoaded { get; }
        bool IsVisible { get; set; }
        /// <summary>
        /// Nullable, so callers must handle a panel that reports no default tab.
        /// </summary>
        DefaultTabs? ActiveTab { get; }
        /// <summary>
        /// Handlers receive the service instance along with the bool, so one handler can serve
        /// several sources.
        /// </summary>
        event Action<IDebugPanelService, bool> VisibilityChanged;
        void Unload();
        void OpenTab(DefaultTabs tab);
    }
    
    public interface IDebugTriggerService
    {
        bool IsEnabled { get; set; }
        PinAlignment Position { get; set; }
    }

    public interface IDockConsoleService
    {
        bool IsVisible { get; set; }
        bool IsExpanded { get; set; }
        ConsoleAlignment Alignment { get; set; }
    }

    public interface IPinEntryService
    {
        bool IsShowingKeypad { get; }
        /// <summary>
        /// allowCancel defaults to true; the callback's bool tells whether a valid pin was entered.
        /// </summary>
        void ShowPinEntry(IList<int> requiredPin, string message, PinEntryCompleteCallback callback, bool allowCancel = true);

        /// <summary>
        /// Calling this overload produces a compiler warning through the Obsolete attribute.
        /// </summary>
        [Obsolete("blockInput param is deprecated (and ignored), please use overload without it.")]
        void ShowPinEntry(IList<int> requiredPin, string message, PinEntryCompleteCallback callback, bool blockInput, bool allowCancel);
    }
    
    public interface IPinnedUIService
    {
        event Action<OptionDefinition, bool> OptionPinStateChanged;
        event Action<UnityEngine.RectTransform> OptionsCanvasCreated;
        bool IsProfilerPinned { get; set; }
        void Pin(OptionDefinition option, int order = -1);
        void Unpin(OptionDefinition option);
        void UnpinAll();
        bool HasPinned(OptionDefinition option);
    }

    public delegate void PinEntryCompleteCallback(bool validPinEntered);

    public interface IProfilerService
    {
        float AverageFrameTime { get; }
        float LastFrameTime { get; }

        /// <summary>
        /// Frame history, kept as ProfilerFrame values in a CircularBuffer.
        /// </summary>
        CircularBuffer<ProfilerFrame> FrameBuffer { get; }
    }

    /// <summary>
    /// Frame, other, render and update times, each stored as a double.
    /// </summary>
    public struct ProfilerFrame
    {
        public double FrameTime;
        public double OtherTime;
        public double RenderTime;
        public double UpdateTime;
    }

    public interface ISystemInformationService
    {
        IEnumerable<string> GetCategories();
        IList<InfoEntry> GetInfo(string category);
        /// <summary>
        /// Entries go into the "Default" category unless another one is named.
        /// </summary>
        void Add(InfoEntry info, string category = "Default");
        /// <summary>
        /// includePrivate defaults to false, so callers must opt in; the result is nested
        /// string-keyed dictionaries.
        /// </summary>
        Dictionary<string, Dictionary<string, object>> CreateReport(bool includePrivate = false);
    }
}

namespace SRDebugger.UI.Controls
{
    using System.Collections.Generic;

    public delegate void PinEntryControlCallback(IList<int> result, bool didCancel);
}

namespace SRDebugger.UI.Other
{
    public interface IEnableTab
    {
        bool IsEnabled { get; }
    }
}

namespace SRF.Service
{
    public interface IAsyncService
    {
        bool IsLoaded { get; }
    }
}

namespace SRF.UI.Layout
{
    public interface IVirtualView
    {
        /// <summary>
        /// Binds a view to an untyped data object, which implementers must cast.
        /// </summary>
        void SetDataContext(object data);
    }
}

namespace SRDebugger
{
    public static class VersionInfo
    {
        /// <summary>
        /// A const, so its value is compiled into every assembly that reads it.
        /// </summary>
        public const string Version = "1.8.1";
    }
}
