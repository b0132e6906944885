namespace DraraLix.PowerQuality.Helpers
{
    /// <summary>
    /// The module's views as they are registered in the container and navigated to in the
    /// power quality navigation region.
    /// </summary>
    public enum ViewType
    {
        Historical,
        Reports,
        ImportExport,
        Events
    }
}
