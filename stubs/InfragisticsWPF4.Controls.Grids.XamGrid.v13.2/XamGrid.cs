// Stand-in for Infragistics WPF 13.2's XamGrid (Infragistics.Controls.Grids): a plain control holding its
// columns, a row per item of its ItemsSource, the active cell and the cell events; it draws nothing.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls.Grids")]

namespace Infragistics.Controls.Grids
{
    public class XamGrid : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(XamGrid), new PropertyMetadata(null));

        private readonly ColumnBaseCollection _columns = new ColumnBaseCollection();

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public ColumnBaseCollection Columns
        {
            get { return _columns; }
        }

        /// <summary>One row per item of <see cref="ItemsSource"/>.</summary>
        public RowCollection Rows
        {
            get { return new RowCollection(ItemsSource); }
        }

        public Cell ActiveCell { get; set; }

        public event EventHandler<CellValidationErrorEventArgs> CellEditingValidationFailed;

        public event EventHandler<EditingCellEventArgs> CellEnteredEditMode;

        public event EventHandler<CellClickedEventArgs> CellClicked;
    }
}
