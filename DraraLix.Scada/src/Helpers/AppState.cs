namespace DraraLix.Scada
{
    /// <summary>
    /// Whether the screen designer is shown: the controls blink their warning border for missing
    /// readings while a screen is designed, and the graph element while a screen runs.
    /// </summary>
    internal static class AppState
    {
        public static bool IsDesigningScreen { get; set; }
    }
}
