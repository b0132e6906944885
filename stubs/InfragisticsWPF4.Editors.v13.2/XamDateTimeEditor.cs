// Stand-in for Infragistics WPF 13.2's XamDateTimeEditor (Infragistics.Windows.Editors): a value editor for a date and time.
namespace Infragistics.Windows.Editors
{
    public class XamDateTimeEditor : ValueEditor
    {
    }
}
