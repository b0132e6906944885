// Stand-in for Infragistics WPF 13.2's XamGrid SelectionCollectionChangedEventArgs: the selection before and after.
using System;

namespace Infragistics.Controls.Grids
{
    public class SelectionCollectionChangedEventArgs<T> : EventArgs
    {
        public SelectionCollectionChangedEventArgs(T previousSelectedItems, T newSelectedItems)
        {
            PreviouslySelectedItems = previousSelectedItems;
            NewSelectedItems = newSelectedItems;
        }

        public T PreviouslySelectedItems { get; private set; }

        public T NewSelectedItems { get; private set; }
    }
}
