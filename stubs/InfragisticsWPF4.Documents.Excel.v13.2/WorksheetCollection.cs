// Stand-in for Infragistics 13.2's Excel WorksheetCollection.
using System.Collections.ObjectModel;

namespace Infragistics.Documents.Excel
{
    public class WorksheetCollection : Collection<Worksheet>
    {
        /// <summary>
        /// Any name is accepted here, even a duplicate, whereas Infragistics throws for a name
        /// already in the collection.
        /// </summary>
        public Worksheet Add(string name)
        {
            var worksheet = new Worksheet(name);
            Add(worksheet);
            return worksheet;
        }
    }
}
