namespace AppCore
{
    /// <summary>
    /// The licence state that MainForm holds twice (status and activation). Nothing reads it.
    /// </summary>
    internal sealed class o
    {
    }
}
