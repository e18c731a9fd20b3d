namespace strange.extensions.context.api
{
    /// <summary>
    /// Type and exception keys for injection
    /// </summary>
    public enum ContextKeys
    {
        /// <summary>
        /// The main Context you're using.
        /// </summary>
        CONTEXT,
        /// <summary>
        /// The unique MonoBehaviour you attach to your Context.prefab
        /// </summary>
        CONTEXT_VIEW,
        /// <summary>
        /// The event bus that exists for each context
        /// </summary>
        CONTEXT_DISPATCHER,
        /// <summary>
        /// The event bus that exists across all contexts - generally for global messaging
        /// </summary>
        CROSS_CONTEXT_DISPATCHER
    }
}
