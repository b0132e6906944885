namespace DraraLix.PowerQuality
{
    /// <summary>
    /// Texts of the power quality views (Localization): their resource is not part of the source, so each
    /// reads as the plainest text of its name.
    /// </summary>
    public static class Localization
    {
        public const string Column = "Column";
        public const string ErrorBuildingDeviceTree = "Error building device tree";
        public const string ErrorChangingSource = "Error changing source";
        public const string ErrorConnectingToDatabase = "Error connecting to database";
        public const string ErrorGeneratingGraph = "Error generating graph";
        public const string GraphType = "Graph type";
        public const string GraphType1 = "Graph type1";
        public const string InvalidData = "Invalid data";
        public const string Limits = "Limits";
        public const string Line = "Line";
        public const string Major = "Major";
        public const string Minor = "Minor";
        public const string NextGraph = "Next graph";
        public const string NextPage = "Next page";
        public const string PleaseSelectAValidDateRange = "Please select A valid date range";
        public const string PreviousGraph = "Previous graph";
        public const string PreviousPage = "Previous page";
        public const string Scatter = "Scatter";
        public const string Spline = "Spline";
        public const string Step = "Step";
    }
}
