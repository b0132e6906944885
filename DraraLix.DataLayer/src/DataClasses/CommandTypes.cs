namespace DraraLix.DataLayer.DataClasses
{
    /// <summary>
    /// Kinds of <see cref="Command"/> the service carries out.
    /// </summary>
    public enum CommandTypes
    {
        None = 0,
        Execute = 1
    }
}
