namespace App.Core
{
    /// <summary>
    /// The state of one of the error form's panels: its title and text and whether it is shown.
    /// </summary>
    internal sealed class PanelModel
    {
        public string Title;
        public string Text;
        public bool Visible;
    }
}
