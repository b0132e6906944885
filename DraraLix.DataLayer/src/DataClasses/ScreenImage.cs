using System.Xml.Serialization;

namespace DraraLix.DataLayer.DataClasses
{
    /// <summary>
    /// Image element: validation here covers only the source 1 selection.
    /// </summary>
    public class ScreenImage : ScreenElement
    {
        // Constructor
        public ScreenImage()
        {
        }

        /// <summary>
        /// Replaces the base rules; an inverted min/max is accepted without an error.
        /// </summary>
        [XmlIgnore()]
        public override string this[string columnName]
        {
            get
            {
                string ret = null;

                // clear any existing error for this property. raised later if there's still a problem.
                if (_errors.ContainsKey(columnName))
                    _errors.Remove(columnName);
                
                switch (columnName)
                {
                    case "SourceId1":
                        if (SourceId1 < 0)
                            ret = @"You must select a source 1.";
                        break;
                }

                // if there's an error, add it to the collection
                if (ret != null)
                    _errors.Add(columnName, ret);

                RaisePropertyChanged(() => IsValid);
                RaisePropertyChanged(() => Error);
                return ret;
            }
        }
    }
}
