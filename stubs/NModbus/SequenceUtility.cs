// Stand-in for NModbus's helper namespace Unme.Common, which is not served: the sequence slice
// the Sources module uses to cut the data bytes out of a reply frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Unme.Common
{
    public static class SequenceUtility
    {
        /// <summary>Up to size elements of source, starting at startIndex.</summary>
        public static IEnumerable<T> Slice<T>(this IEnumerable<T> source, int startIndex, int size)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            return source.Skip(startIndex).Take(size);
        }
    }
}
