namespace DraraLix.BuildChangeItem
{
    /// <summary>
    /// The description and version this assembly carries in its attributes (AssemblyInfo.cs).
    /// </summary>
    internal static class Descriptions
    {
        public const string DraraLixScheduling_Jobs = "DraraLix.Scheduling.Jobs";
    }

    internal static class VersionNumbers
    {
        public const string DraraLixScheduling_Jobs = "1.0.0.0";
    }
}
