namespace DraraLix.Scada
{
    /// <summary>
    /// Texts of the screen configuration view.
    /// </summary>
    internal static class LocalResource
    {
        /// <summary>
        /// Fixed English texts; they do not come from the module's localized strings.
        /// </summary>
        public const string LOC_Scada_LogicDeleted = "The logic of this screen no longer exists.";
        public const string LOC_Scada_NoExist = "The screen does not exist.";
        public const string LOC_Scada_Size2MG = "A file is larger than 2 MB.";
        public const string LOC_Scada_SmartScreenSettings = "Screen settings";
    }
}
