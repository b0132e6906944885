// Stand-in for Infragistics WPF 13.2's XamGrid EditingSettings: how the grid's cells may be edited.
using System.Windows;

namespace Infragistics.Controls.Grids
{
    public class EditingSettings : DependencyObject
    {
        public static readonly DependencyProperty AllowEditingProperty =
            DependencyProperty.Register("AllowEditing", typeof(EditingType), typeof(EditingSettings), new PropertyMetadata(EditingType.None));

        public EditingType AllowEditing
        {
            get { return (EditingType)GetValue(AllowEditingProperty); }
            set { SetValue(AllowEditingProperty, value); }
        }
    }
}
