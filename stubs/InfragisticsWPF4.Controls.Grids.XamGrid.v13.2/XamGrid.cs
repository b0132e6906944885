// Stand-in for Infragistics WPF 13.2's XamGrid (Infragistics.Controls.Grids): a plain grid that holds its rows'
// data (ItemsSource), its editing settings and the active row's item, raising ActiveCellChanged when that item
// changes, its columns, a row per item of its ItemsSource (one cell per column), the active cell and the cell events; it draws nothing.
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

        public static readonly DependencyProperty ActiveItemProperty =
            DependencyProperty.Register("ActiveItem", typeof(object), typeof(XamGrid), new PropertyMetadata(null, OnActiveItemChanged));

        public event EventHandler<EventArgs> ActiveCellChanged;

        public XamGrid()
        {
            AutoGenerateColumns = true;
            EditingSettings = new EditingSettings();
        }

        public bool AutoGenerateColumns { get; set; }

        /// <summary>How the cells may be edited; none unless the XAML allows it.</summary>
        public EditingSettings EditingSettings { get; set; }
        private readonly ColumnBaseCollection _columns = new ColumnBaseCollection();
        private readonly RowCollection _rows = new RowCollection();

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public object ActiveItem
        {
            get { return GetValue(ActiveItemProperty); }
            set { SetValue(ActiveItemProperty, value); }
        }

        private static void OnActiveItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = (XamGrid)d;
            grid.ActiveCellChanged?.Invoke(grid, EventArgs.Empty);
        }

        private readonly SelectionSettings _selectionSettings = new SelectionSettings();

        public event EventHandler<SelectionCollectionChangedEventArgs<SelectedRowsCollection>> SelectedRowsCollectionChanged;

        /// <summary>The selected rows.</summary>
        public SelectionSettings SelectionSettings { get { return _selectionSettings; } }

        protected virtual void OnSelectedRowsCollectionChanged(SelectionCollectionChangedEventArgs<SelectedRowsCollection> args)
        {
            var handler = SelectedRowsCollectionChanged;
            if (handler != null) handler(this, args);
        }

        public ColumnBaseCollection Columns
        {
            get { return _columns; }
        }

        /// <summary>One row per item of <see cref="ItemsSource"/>.</summary>
        public RowCollection Rows
        {
            get { return _rows; }
        }

        public Cell ActiveCell { get; set; }

        public event EventHandler<CellValidationErrorEventArgs> CellEditingValidationFailed;

        public event EventHandler<EditingCellEventArgs> CellEnteredEditMode;

        public event EventHandler<CellClickedEventArgs> CellClicked;

        public event EventHandler<CellClickedEventArgs> CellDoubleClicked;

        public event EventHandler<RowSelectorClickedEventArgs> RowSelectorClicked;

        public RowSelectorSettings RowSelectorSettings { get; set; } = new RowSelectorSettings();
    }
}
