// Stand-in for Infragistics WPF 13.2's XamGrid TextColumn: a column showing its property's value as text.
namespace Infragistics.Controls.Grids
{
    public class TextColumn : Column
    {
        public string FormatString { get; set; }
    }
}
