using System.Xml.Serialization;

namespace DraraLix.DataLayer.DataClasses
{
    /// <summary>
    /// Hot spot element: only a missing source 1 is reported as an error.
    /// </summary>
    public partial class ScreenHotSpot : ScreenElement
    {
        // Constructor
        public ScreenHotSpot()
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

        /// <summary>
        /// The screen the hot spot opens.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string NavigateToScreen
        {
            get { return Action1; }
            set { Action1 = value; }
        }

        /// <summary>
        /// The document the hot spot opens.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string NavigateToDocument
        {
            get { return Action2; }
            set { Action2 = value; }
        }
    }
}
