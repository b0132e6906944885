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

        /// <summary>The selection before the change (another name of <see cref="PreviouslySelectedItems"/>).</summary>
        public T PreviousCollection { get { return PreviouslySelectedItems; } }

        /// <summary>The selection after the change (another name of <see cref="NewSelectedItems"/>).</summary>
        public T NewCollection { get { return NewSelectedItems; } }
    }
}
