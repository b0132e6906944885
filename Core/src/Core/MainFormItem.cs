namespace Core
{
    /// <summary>
    /// The state that MainForm holds twice (first and second item). Nothing reads it.
    /// </summary>
    internal sealed class MainFormItem
    {
    }
}
