namespace DraraLix.Runtime.Cultures
{
    /// <summary>
    /// Texts of the runtime's window: the failed database test at its start and its error messages.
    /// </summary>
    internal static class arabic
    {
        public const string MIXED_MODE_AUTH_ERR = "The database cannot be reached. Please check the connection string \"DraraLixDbContext\" and the database server. The application will close.";
        public const string INNERERROR = "Inner error:";
        public const string ERROR_MESSAGE = "Error";
    }
}
