namespace strange.extensions.context.api
{
    public enum ContextEvent
    {
        /// <summary>
        /// You can use the START event with Context at any time.
        /// When the Context hears this event, it fires immediately.
        /// </summary>
        START
    }
}
