// Stand-in for FastReport .NET (FastReport.Report and its dictionary): a report keeps the template it was
// loaded from and saves it back unchanged; connections and parameters are the ones set on it. There is no
// renderer: Prepare builds no pages.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FastReport
{
    public class Report
    {
        private byte[] _template = new byte[0];
        private readonly Dictionary _dictionary = new Dictionary();

        public Dictionary Dictionary { get { return _dictionary; } }

        public Data.ParameterCollection Parameters { get { return _dictionary.Parameters; } }

        public void Load(Stream stream)
        {
            var ms = new MemoryStream();
            stream.CopyTo(ms);
            _template = ms.ToArray();
        }

        public void Load(string fileName)
        {
            _template = File.ReadAllBytes(fileName);
        }

        public void Save(Stream stream)
        {
            stream.Write(_template, 0, _template.Length);
        }

        public bool Prepare()
        {
            return false;
        }

        public Preview.PreviewControl Preview { get; set; }

        /// <summary>
        /// Registers each table of the data set as a data source named after the table, disabled.
        /// </summary>
        public void RegisterData(System.Data.DataSet data)
        {
            foreach (System.Data.DataTable table in data.Tables)
            {
                AddDataSource(table.TableName, table);
            }
        }

        public void RegisterData(System.Data.DataSet data, string name)
        {
            RegisterData(data);
        }

        /// <summary>
        /// Registers business objects (a list, a dictionary) as one data source under the name, disabled.
        /// </summary>
        public void RegisterData(System.Collections.IEnumerable data, string name)
        {
            AddDataSource(name, data);
        }

        private void AddDataSource(string name, object data)
        {
            _dictionary.DataSources.RemoveAll(d => d.Name == name);
            _dictionary.DataSources.Add(new Data.DataSourceBase { Name = name, Reference = data });
        }

        public Data.DataSourceBase GetDataSource(string alias)
        {
            return _dictionary.DataSources.FirstOrDefault(d => d.Name == alias);
        }

        /// <summary>
        /// Shows the prepared report in the preview control set in Preview. Prepare renders no pages, so the
        /// control tells what it holds; without a preview control nothing is shown.
        /// </summary>
        public void ShowPrepared()
        {
            if (Preview != null)
            {
                Preview.ShowPrepared(_template.Length,
                    _dictionary.DataSources.Where(d => d.Enabled).Select(d => d.Name).ToArray(), 0);
            }
        }

        /// <summary>
        /// The report designer is part of the product; the stand-in opens none and reports no change.
        /// </summary>
        public bool Design()
        {
            return false;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Exports the prepared report to the file. Prepare renders no pages, so the file is written with no
        /// pages in it (empty).
        /// </summary>
        public void Export(Export.ExportBase export, string fileName)
        {
            File.WriteAllBytes(fileName, new byte[0]);
        }
    }

    public class Dictionary
    {
        private readonly Data.ConnectionCollection _connections = new Data.ConnectionCollection();
        private readonly Data.ParameterCollection _parameters = new Data.ParameterCollection();

        public Data.ConnectionCollection Connections { get { return _connections; } }
        public Data.ParameterCollection Parameters { get { return _parameters; } }

        public List<Data.DataSourceBase> DataSources { get; } = new List<Data.DataSourceBase>();
    }
}

namespace FastReport.Data
{
    public class DataConnectionBase
    {
        public string ConnectionString { get; set; }
    }

    public class ConnectionCollection : List<DataConnectionBase>
    {
    }

    public class Parameter
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ParameterCollection : List<Parameter>
    {
        public Parameter FindByName(string name)
        {
            return this.FirstOrDefault(p => p.Name == name);
        }
    }
}
