// Stand-in for Infragistics WPF 13.2's XamGrid SelectionCollectionChangedEventArgs: the selection before and after.
using System;

namespace Infragistics.Controls.Grids
{
    public class SelectionCollectionChangedEventArgs<T> : EventArgs
    {
        public SelectionCollectionChangedEventArgs(T previousCollection, T newCollection)
        {
            PreviousCollection = previousCollection;
            NewCollection = newCollection;
        }

        public T PreviousCollection { get; private set; }

        public T NewCollection { get; private set; }
    }
}
