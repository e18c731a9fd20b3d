namespace strange.extensions.context.api
{
    /// <summary>
    /// Exception types for AContext
    /// </summary>
    public enum ContextExceptionType
    {
        NO_CONTEXT_VIEW,
        NO_MEDIATION_BINDER
    }
}
