namespace strange.extensions.command.api
{
    /// <summary>
    /// Type and exception keys for injection
    /// </summary>
    public enum CommandKeys
    {
        //Pooling
        COMMAND_POOL
    }
}
