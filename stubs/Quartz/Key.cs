// Stand-in for Quartz.NET 2.x Key<T>: a name within a group; equal when both match.
using System;

namespace Quartz
{
    [Serializable]
    public class Key<T>
    {
        public const string DefaultGroup = "DEFAULT";

        public Key(string name, string group)
        {
            if (name == null) throw new ArgumentNullException("name");
            Name = name;
            Group = group ?? DefaultGroup;
        }

        public string Name { get; private set; }
        public string Group { get; private set; }

        public override string ToString()
        {
            return Group + "." + Name;
        }

        public override bool Equals(object obj)
        {
            var other = obj as Key<T>;
            return other != null && other.Name == Name && other.Group == Group;
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }
    }
}
