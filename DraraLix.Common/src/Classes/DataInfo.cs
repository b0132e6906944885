/*
 * A mutable record that identifies one channel of measured data, combining a file Guid, container,
 * data source and observation ids and a channel name with phase, quantity and series-value-type
 * descriptors from DraraLix.DataLayer.Helpers; every property reads and writes its own backing
 * field with no checks.
 */
using System;
using DraraLix.DataLayer.Helpers;

namespace DraraLix.Common.Classes
{
    public class DataInfo
    {
        /// <summary>
        /// A new instance starts with Guid.Empty and zero ids, so callers must assign them before
        /// the record identifies any data.
        /// </summary>
        private Guid _fileId;
        private long _containerId;
        private long _dataSourceId;
        private long _observationId;
        /// <summary>
        /// Null until set; the setter accepts null or empty names without complaint.
        /// </summary>
        private string _channelName;
        /// <summary>
        /// Each descriptor starts at the default value of its type until a caller assigns it.
        /// </summary>
        private Phase _phase;
        private QuantityMeasured _quantityMeasured;
        private QuantityType _quantityType;
        private QuantityCharacteristic _quantityCharacteristic;
        private QuantityUnit _quantityUnit;
        private SeriesValueType _valueType;

        #region Properties

        public Guid FileId
        {
            get { return _fileId; }
            set { _fileId = value; }
        }

        public long ContainerId
        {
            get { return _containerId; }
            set { _containerId = value; }
        }

        public long DataSourceId
        {
            get { return _dataSourceId; }
            set { _dataSourceId = value; }
        }

        public long ObservationId
        {
            get { return _observationId; }
            set { _observationId = value; }
        }

        public string ChannelName
        {
            get { return _channelName; }
            set { _channelName = value; }
        }

        public Phase Phase
        {
            get { return _phase; }
            set { _phase = value; }
        }

        public QuantityMeasured QuantityMeasured
        {
            get { return _quantityMeasured; }
            set { _quantityMeasured = value; }
        }

        public QuantityType QuantityType
        {
            get { return _quantityType; }
            set { _quantityType = value; }
        }

        public QuantityCharacteristic QuantityCharacteristic
        {
            get { return _quantityCharacteristic; }
            set { _quantityCharacteristic = value; }
        }

        public QuantityUnit QuantityUnit
        {
            get { return _quantityUnit; }
            set { _quantityUnit = value; }
        }

        public SeriesValueType ValueType
        {
            get { return _valueType; }
            set { _valueType = value; }
        }


        #endregion
    }
}
