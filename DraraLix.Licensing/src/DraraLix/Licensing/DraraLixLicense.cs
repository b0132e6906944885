namespace DraraLix.Licensing
{
    /// <summary>
    /// Names shared by the parts that use the licence.
    /// </summary>
    public static class DraraLixLicense
    {
        /// <summary>
        /// The machine environment variable that, set to "true", turns on tracing.
        /// </summary>
        public const string TraceSettingName = "DRARALIX_TRACE";
    }
}
