// Stand-in for Quartz.NET 2.x Quartz.Collection.ISet: a set of keys.
using System.Collections.Generic;

namespace Quartz.Collection
{
    public interface ISet<T> : ICollection<T>
    {
    }
}
