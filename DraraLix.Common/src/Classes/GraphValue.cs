using System;

using DraraLix.DataLayer.Helpers;

namespace DraraLix.Common.Classes
{
    /// <summary>
    /// One point of a chart series.
    /// </summary>
    public class GraphValue
    {
        private DateTime _timestamp;    //!< date and time
        /// <summary>
        /// Nullable, so a timestamp can exist with no measured value. Consumers must treat null as
        /// a gap, not as zero.
        /// </summary>
        private double? _value;         //!< series value
        /// <summary>
        /// Null when the point carries no note.
        /// </summary>
        private string _comment;        //!< value comment


        #region PUBLIC PROPERTIES

        //!< date and time
        public DateTime Timestamp
        {
            get { return _timestamp; }
            set { _timestamp = value; }
        }

        //!< series value
        public double? Value
        {
            get { return _value; }
            set { _value = value; }
        }

        //!< value comment
        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }
        #endregion

        /// <summary>The value as the sources module's history graph reads it.</summary>
        public double? WorkingValue { get { return Value; } set { Value = value; } }

        public string Label { get { return Comment; } set { Comment = value; } }
    }
}
