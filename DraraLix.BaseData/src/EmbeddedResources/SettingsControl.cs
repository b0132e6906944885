using System.Windows.Forms;

namespace EmbeddedResources
{
    /// <summary>
    /// The settings panel the error form hosts twice (MainForm's primary and secondary control).
    /// </summary>
    internal sealed class SettingsControl : UserControl
    {
    }
}
