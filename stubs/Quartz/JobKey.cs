// Stand-in for Quartz.NET 2.x's JobKey: a job's name within its group.
namespace Quartz
{
    public class JobKey
    {
        public JobKey(string name, string group)
        {
            Name = name;
            Group = group;
        }

        public string Name { get; private set; }

        public string Group { get; private set; }
    }
}
