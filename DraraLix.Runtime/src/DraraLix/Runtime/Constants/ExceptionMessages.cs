namespace DraraLix.Runtime.Constants
{
    /// <summary>
    /// Titles of the errors the runtime's save and cancel commands report.
    /// </summary>
    internal static class ExceptionMessages
    {
        public const string ErrorOccurredWhileSaving = "An error occurred while saving";
        public const string ErrorRejecting = "An error occurred while discarding the changes";
    }
}
