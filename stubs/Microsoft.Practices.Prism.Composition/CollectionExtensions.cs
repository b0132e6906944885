// Stand-in for Prism 5's CollectionExtensions (Microsoft.Practices.Prism): adds a range of items to a collection.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Prism
{
    public static class CollectionExtensions
    {
        public static ICollection<T> AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            if (collection == null)
                throw new ArgumentNullException(nameof(collection));
            if (items == null)
                throw new ArgumentNullException(nameof(items));
            foreach (T item in items)
                collection.Add(item);
            return collection;
        }
    }
}
