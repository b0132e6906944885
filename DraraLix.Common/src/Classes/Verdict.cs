namespace DraraLix.Common.Classes
{
    /// <summary>
    /// Outcome of one EN 50160 check.
    /// </summary>
    public enum Verdict
    {
        Satisfied,
        NotSatisfied
    }
}
