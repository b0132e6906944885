namespace DraraLix.Resources.Resx
{
    /// <summary>
    /// Error texts of the client's warnings display.
    /// </summary>
    public static class ErrorResources
    {
        public static string LoadingWarningItemsFailed
        {
            get { return "Loading the warnings failed."; }
        }

        public static string AcknowledgingWarningItemFailed
        {
            get { return "Acknowledging the warnings failed."; }
        }
    }
}
