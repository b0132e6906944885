// Stand-in for Infragistics WPF 13.2's XamGrid (Infragistics.Controls.Grids): a plain control that keeps one row
// per item of its ItemsSource and raises the grid's events; it draws nothing of its own.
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
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(XamGrid),
                new PropertyMetadata(null, (d, e) => ((XamGrid)d).Rows.Fill((IEnumerable)e.NewValue, ((XamGrid)d).Columns)));

        private readonly ColumnBaseCollection _columns = new ColumnBaseCollection();
        private readonly RowCollection _rows = new RowCollection();

        public XamGrid()
        {
            AutoGenerateColumns = true;
            EditingSettings = new EditingSettings();
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public bool AutoGenerateColumns { get; set; }

        public EditingSettings EditingSettings { get; set; }

        public ColumnBaseCollection Columns { get { return _columns; } }

        public RowCollection Rows { get { return _rows; } }

        public object ActiveItem { get; set; }

        public event EventHandler<CellClickedEventArgs> CellClicked;

        public event EventHandler<CellClickedEventArgs> CellDoubleClicked;

        public event EventHandler<SelectionCollectionChangedEventArgs<SelectedRowsCollection>> SelectedRowsCollectionChanged;

        public event EventHandler<EditingCellEventArgs> CellEnteredEditMode;
    }
}
