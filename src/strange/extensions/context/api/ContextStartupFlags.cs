using System;

namespace strange.extensions.context.api
{
    /// <summary>
    /// Applied with ContextView.startContext, used to determine how Context proceeds upon first opportunity to Launch
    /// </summary>
    [Flags]
    public enum ContextStartupFlags
    {
        /// <summary>
        /// Implicit values are 0, 1 and 2; because AUTOMATIC is 0, HasFlag(AUTOMATIC) is always
        /// true, so test it by equality.
        /// </summary>
        AUTOMATIC,              //Binding will be done automatically
        MANUAL_MAPPING,         //Binding will be done through context.Start
        MANUAL_LAUNCH           //We will launch manually after doing mapping
    }
}
