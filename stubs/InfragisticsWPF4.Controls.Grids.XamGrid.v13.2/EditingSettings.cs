// Stand-in for Infragistics WPF 13.2's XamGrid EditingSettings: which part of the grid may be edited.
namespace Infragistics.Controls.Grids
{
    public class EditingSettings
    {
        public EditingType AllowEditing { get; set; }
    }
}
