// Stand-in for Infragistics WPF 13.2's SelectionCollectionChangedEventArgs: a grid selection before and after.
using System;

namespace Infragistics.Controls.Grids
{
    public class SelectionCollectionChangedEventArgs<T> : EventArgs
    {
        public SelectionCollectionChangedEventArgs(T previouslySelectedItems, T newSelectedItems)
        {
            PreviouslySelectedItems = previouslySelectedItems;
            NewSelectedItems = newSelectedItems;
        }

        public T PreviouslySelectedItems { get; private set; }
        public T NewSelectedItems { get; private set; }
    }
}
