// Stand-in for Infragistics WPF 13.2's XamGrid (Infragistics.Controls.Grids): a plain control over its items
// source; it keeps one row per item and the columns set on it, the active cell and item, and raises the cell
// and row-selector events the client handles. It draws nothing.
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
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(XamGrid));

        private Cell _activeCell;

        public XamGrid()
        {
            Columns = new ColumnBaseCollection();
            RowSelectorSettings = new RowSelectorSettings();
            SelectionSettings = new SelectionSettings();
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public ColumnBaseCollection Columns { get; }
        public RowSelectorSettings RowSelectorSettings { get; set; }
        public SelectionSettings SelectionSettings { get; set; }

        /// <summary>One row per item of the items source, in its order.</summary>
        public RowCollection Rows
        {
            get
            {
                var rows = new RowCollection();
                if (ItemsSource != null)
                {
                    foreach (object item in ItemsSource)
                        rows.Add(new Row(this, rows.Count, item));
                }
                return rows;
            }
        }

        public Cell ActiveCell
        {
            get { return _activeCell; }
            set
            {
                _activeCell = value;
                ActiveCellChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public object ActiveItem
        {
            get { return _activeCell == null ? null : _activeCell.Row.Data; }
        }

        public event EventHandler<CellClickedEventArgs> CellClicked;
        public event EventHandler<RowSelectorClickedEventArgs> RowSelectorClicked;
        public event EventHandler<CellValidationErrorEventArgs> CellEditingValidationFailed;
        public event EventHandler<EditingCellEventArgs> CellEnteredEditMode;
        public event EventHandler<EventArgs> ActiveCellChanged;
    }
}
