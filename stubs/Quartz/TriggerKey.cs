// Stand-in for Quartz.NET 2.x TriggerKey.
using System;

namespace Quartz
{
    [Serializable]
    public sealed class TriggerKey : Key<TriggerKey>
    {
        public TriggerKey(string name) : base(name, null) { }
        public TriggerKey(string name, string group) : base(name, group) { }
    }
}
