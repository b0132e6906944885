namespace DraraLix.Sources
{
    /// <summary>The sources module's trace: messages go to the trace listeners (System.Diagnostics.Trace).</summary>
    public static class Trace
    {
        public static void Source(string message)
        {
            System.Diagnostics.Trace.WriteLine(message, "DraraLix.Sources");
        }

        public static void WriteLine(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }
    }
}
