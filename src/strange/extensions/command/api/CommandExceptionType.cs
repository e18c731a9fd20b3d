namespace strange.extensions.command.api
{
    /// <summary>
    /// Exception types for ICommand
    /// </summary>
    public enum CommandExceptionType
    {
        EXECUTE_OVERRIDE,
        NULL_BINDING,
        BAD_CONSTRUCTOR
    }
}
