namespace DraraLix.PowerQuality
{
    /// <summary>
    /// Paths and statements of the power quality charts.
    /// </summary>
    public static class ApplicationConstants
    {
        /// <summary>
        /// The toolbar images, blank placeholders in this assembly's Images folder.
        /// </summary>
        public static class BitmapPaths
        {
            /// <summary>
            /// A WPF pack URI into the resources of the assembly named before ";component".
            /// Renaming that assembly or moving the Images folder breaks every path below.
            /// </summary>
            private const string Images = "pack://application:,,,/DraraLix.PowerQuality;component/Images/";
            public const string Comment = Images + "Comment.png";
            public const string AutoScale = Images + "AutoScale.png";
            public const string Screenshot = Images + "Screenshot.png";
            public const string Print = Images + "Print.png";
            public const string WhiteRedLine = Images + "WhiteRedLine.png";
            public const string RedLine = Images + "RedLine.png";
            public const string Graph = Images + "Graph.png";
            public const string GraphColumn = Images + "GraphColumn.png";
            public const string GraphLine = Images + "GraphLine.png";
            public const string GraphScatter = Images + "GraphScatter.png";
            public const string GraphStepLine = Images + "GraphStepLine.png";
            public const string TreeItems = Images + "TreeItems.png";
        }

        public static class FileExtensions
        {
            /// <summary>
            /// Keeps its leading dot, so it can be appended to a file name as it stands.
            /// </summary>
            public const string Png = ".png";
        }
    }
}
