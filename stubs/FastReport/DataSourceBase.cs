// Stand-in for FastReport .NET's FastReport.Data.DataSourceBase: a data source registered in a report's
// dictionary, by name, disabled until a caller enables it.
namespace FastReport.Data
{
    public class DataSourceBase
    {
        public string Name { get; set; }

        public object Reference { get; set; }

        public bool Enabled { get; set; }
    }
}
