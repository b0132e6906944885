// Stand-in for Infragistics WPF 13.2's XamGrid (Infragistics.Controls.Grids): a plain control over its items
// with the selected rows and their change event; it draws nothing of its own.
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

        private readonly SelectionSettings _selectionSettings = new SelectionSettings();

        public event EventHandler<SelectionCollectionChangedEventArgs<SelectedRowsCollection>> SelectedRowsCollectionChanged;

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public SelectionSettings SelectionSettings { get { return _selectionSettings; } }

        protected virtual void OnSelectedRowsCollectionChanged(SelectionCollectionChangedEventArgs<SelectedRowsCollection> args)
        {
            var handler = SelectedRowsCollectionChanged;
            if (handler != null) handler(this, args);
        }
    }
}
