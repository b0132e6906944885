using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DraraLix.Common.Classes
{
    /// <summary>
    /// One chart series with its name, unit labels and points.
    /// </summary>
    public class SeriesData
    {
        private string _channelName;                            //!< Channel (Series) Name          
        /// <summary>
        /// UnitType holds the quantity type as text, and Unit holds the unit string. Both are free
        /// strings with no check against each other.
        /// </summary>
        private string _unitType;                               //!< Quantity type
        private string _unit;                                   //!< Unit of A Series Value Type Property Value
        /// <summary>
        /// Not initialised, so Data is null until a collection is assigned. Callers must assign it
        /// before they add points.
        /// </summary>
        private ObservableCollection<GraphValue> _data;         //!< List of series value and timestamp

        #region PUBLIC PROPERTIES

        //!< Channel (Series) Name 
        public string ChannelName
        {
            get { return _channelName; }
            set { _channelName = value; }
        }

        //!< Quantity type
        public string UnitType
        {
            get { return _unitType; }
            set { _unitType = value; }
        }

        //!< Unit of A Series Value Type Property Value
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        //!< List of series value and timestamp
        public ObservableCollection<GraphValue> Data
        {
            get { return _data; }
            set { _data = value; }
        }

        /// <summary>
        /// The series colour; the graph names its series, legend boxes and colour pickers after it.
        /// </summary>
        public System.Drawing.Color Color { get; set; }

        #endregion

        /// <summary>
        /// The SCADA history's names for the series name and values.
        /// </summary>
        public string Name
        {
            get { return ChannelName; }
            set { ChannelName = value; }
        }

        public ObservableCollection<GraphValue> Values
        {
            get { return Data; }
            set { Data = value; }
        }

        public string Title { get; set; }

        //!< Channel whose recorded values the series shows (none for a PQDIF series)
        public int ChannelId { get; set; }
    }
}
