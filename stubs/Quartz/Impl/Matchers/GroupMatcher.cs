// Stand-in for Quartz.NET 2.x GroupMatcher: matches keys by group name.
using System;

namespace Quartz.Impl.Matchers
{
    [Serializable]
    public class GroupMatcher<TKey> where TKey : Key<TKey>
    {
        private readonly string _group;

        protected GroupMatcher(string group)
        {
            _group = group;
        }

        public static GroupMatcher<TKey> GroupEquals(string compareTo)
        {
            // Null matches any group; Quartz throws.
            return new GroupMatcher<TKey>(compareTo);
        }

        public static GroupMatcher<TKey> AnyGroup()
        {
            return new GroupMatcher<TKey>(null);
        }

        public bool IsMatch(TKey key)
        {
            return key != null && (_group == null || key.Group == _group);
        }
    }
}
