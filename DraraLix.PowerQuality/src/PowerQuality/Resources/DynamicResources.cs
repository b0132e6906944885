namespace DraraLix.PowerQuality
{
    /// <summary>
    /// Texts of the power quality views (DynamicResources): their resource is not part of the source, so each
    /// reads as the plainest text of its name.
    /// </summary>
    public static class DynamicResources
    {
        public const string AddComment = "Add comment";
        public const string Autoscale = "Autoscale";
        public const string Column = "Column";
        public const string Comment = "Comment";
        public const string Graph = "Graph";
        public const string GraphLimit = "Limit {0}";
        public const string Limits = "Limits";
        public const string Line = "Line";
        public const string NegativeClass1Limit = "Negative class1 limit";
        public const string NegativeClass2Limit = "Negative class2 limit";
        public const string NoObservation = "No observation";
        public const string NoTarget = "No target";
        public const string Observation = "Observation";
        public const string Print = "Print";
        public const string ReportTitleScope = "Report title scope";
        public const string SaveFilterPicture = "Save filter picture";
        public const string SaveScreenshot = "Save screenshot";
        public const string Scatter = "Scatter";
        public const string StepLine = "Step line";
        public const string Target = "Target";
    }
}
