// Stand-in for Quartz.NET 2.x Quartz.Collection.HashSet.
using System.Collections.Generic;

namespace Quartz.Collection
{
    public class HashSet<T> : System.Collections.Generic.HashSet<T>, ISet<T>
    {
        public HashSet() { }
        public HashSet(IEnumerable<T> items) : base(items) { }
    }
}
