using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using DraraLix.DataLayer.Helpers;


namespace DraraLix.DataLayer.DataClasses
{
    /// <summary>
    /// Date/time element: the base min/max rule is replaced, so only source 1 is checked.
    /// </summary>
    public partial class ScreenDateTimeElement : ScreenElement
    {
        // Constructor
        public ScreenDateTimeElement()
        {
        }

        /// <summary>
        /// Does not call the base indexer, so the MinValue/MaxValue checks never run for this type.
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

        /// <summary>
        /// The shown time's offset from UTC in milliseconds; not stored.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int TimeOffset { get; set; }
    }
}
