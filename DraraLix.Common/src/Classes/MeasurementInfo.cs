using System;
using System.ComponentModel;
using DraraLix.DataLayer.Helpers;

namespace DraraLix.Common.Classes
{
    /// <summary>
    /// Parameters of one measurement query. Every property has a plain setter with no validation,
    /// so ids may be zero or negative unless the caller checks them.
    /// </summary>
    public class MeasurementInfo
    {
        private int _sourceId;                                                     //!< Source id
        private int _channelId;                                                    //!< Channel id
        private Phase _phase;                                                      //!< Phase
        private QuantityType _quantityType;                                        //!< Quantity type
        private QuantityMeasured _quantityMeasured;                                //!< Quantity measured
        private QuantityUnit _quantityUnit;                                        //!< Measurement unit
        private QuantityCharacteristic _quantityCharacteristic;                    //!< Quantity characteristic
        private SeriesValueType _valueType;                                        //!< Value type
        private int _channelGroupId;                                               //!< Channel Group Id (harmonics, THDs, interharmonics)
        /// <summary>
        /// True asks for 15-minute values, and false asks for 10-minute values.
        /// </summary>
        private bool _fifteenMinuteValues;                                         //!< Should 15 or 10 Minute Values be fetched

        public int SourceId { get { return _sourceId; } set { _sourceId = value; } }
        public int ChannelId { get { return _channelId; } set { _channelId = value; } }
        public Phase Phase { get { return _phase; } set { _phase = value; } }
        public QuantityType QuantityType { get { return _quantityType; } set { _quantityType = value; } }
        public QuantityMeasured QuantityMeasured { get { return _quantityMeasured; } set { _quantityMeasured = value; } }
        public QuantityUnit QuantityUnit { get { return _quantityUnit; } set { _quantityUnit = value; } }
        public QuantityCharacteristic QuantityCharacteristic { get { return _quantityCharacteristic; } set { _quantityCharacteristic = value; } }
        public SeriesValueType ValueType { get { return _valueType; } set { _valueType = value; } }
        /// <summary>
        /// DefaultValueAttribute only describes the default to designers and serializers. It does
        /// not initialise the field. The value is 0 anyway because int fields start at 0.
        /// </summary>
        [DefaultValueAttribute(0)]
        public int ChannelGroupId { get { return _channelGroupId; } set { _channelGroupId = value; } }
        /// <summary>
        /// Same as above: the attribute does not set anything, and false comes from the bool field
        /// default.
        /// </summary>
        [DefaultValueAttribute(false)]
        public bool FifteenMinuteValues { get { return _fifteenMinuteValues; } set { _fifteenMinuteValues = value; } }

        /// <summary>Whether the series can be charted (a tree item without data is shown but not charted).</summary>
        public bool IsSeriesEnabled { get; set; }

        /// <summary>The table the series is read from: 0 for the recorded trend values, otherwise the harmonic or interharmonic table.</summary>
        public int DataTargetTable { get; set; }

        /// <summary>How many tree levels up the chart takes its title from (0: the item itself).</summary>
        public int GoUpHierarchyLevel { get; set; }

        /// <summary>Whether the related series of the same group are charted with this one.</summary>
        public bool GetRelatedCharts { get; set; }
    }

}
