using System;
using DraraLix.DataLayer.Helpers;

namespace DraraLix.DataLayer.DataClasses
{
    /// <summary>
    /// Required because instances are written with BinaryFormatter inside
    /// SeriesInstance.SeriesValuesBytes. The stored bytes record fields by name, so renaming or
    /// removing a field stops existing rows from deserializing.
    /// </summary>
    [Serializable]
    public class SeriesValue : BaseDataClass
    {
        ///<summary>
        /// Creates a new <see cref="SeriesValue"/> instance.
        ///</summary>
        public SeriesValue()
        {
        }

        /// <summary>
        /// This and the other private fields form the serialized layout that SeriesInstance
        /// persists. Changing their names or types breaks reading previously stored bytes.
        /// </summary>
        private Guid _fileId;
        ///<summary>
        /// Gets or sets the GUID file identifier of the source file for this time-series data value record
        ///</summary>
        public virtual Guid FileId
        {
            get { return _fileId; }
            set { bool fileIdChanged = SetProperty(ref _fileId, value, "FileID"); }
        }

        private Int64 _containerId;
        ///<summary>
        /// Gets or sets the container identifier for this time-series data value record
        ///</summary>
        public virtual Int64 ContainerId
        {
            get { return _containerId; }
            set { bool containerIdChanged = SetProperty(ref _containerId, value, "ContainerID"); }
        }

        private Int64 _dataSourceId;
        ///<summary>
        /// Gets or sets the data source identifier for this time-series data value record
        ///</summary>
        public virtual Int64 DataSourceId
        {
            get { return _dataSourceId; }
            set { bool dataSourceIdChanged = SetProperty(ref _dataSourceId, value, "DataSourceID"); }
        }

        private Int64 _observationId;
        ///<summary>
        /// Gets or sets the observation identifier of the source file for this time-series data value record
        ///</summary>
        public virtual Int64 ObservationId
        {
            get { return _observationId; }
            set { bool observationIdChanged = SetProperty(ref _observationId, value, "ObservationID"); }
        }

        private Int64 _channelInstanceId;
        ///<summary>
        /// Gets or sets the channel instance identifier for this time-series data value record
        ///</summary>
        public virtual Int64 ChannelInstanceId
        {
            get { return _channelInstanceId; }
            set
            {
                // The name given to SetProperty is "FileGroupFlowID", not this property's name.
                bool fileGroupFlowIdChanged = SetProperty(ref _channelInstanceId, value, "FileGroupFlowID");
            }
        }
      
        private Int64 _seriesInstanceId;
        ///<summary>
        /// Gets or sets the time-series instance identifier for this time-series data value record
        ///</summary>
        public virtual Int64 SeriesInstanceId
        {
            get { return _seriesInstanceId; }
            set { bool timeSeriesDataSetIdChanged = SetProperty(ref _seriesInstanceId, value, "TimeSeriesDataSetID"); }
        }

        private Int64 _id;
        ///<summary>
        /// Gets or sets the primary key for this time-series data value record
        ///</summary>
        public virtual Int64 Id
        {
            get { return _id; }
            set { SetProperty(ref _id, value, "ID"); }
        }

        private DateTime _timestamp;
        /// <summary>
        /// Gets or sets the time-series timestamp value for this time-series data value record
        /// </summary>
        public virtual DateTime Timestamp
        {
            get { return _timestamp; }
            set
            {
                // Equal values return early, so assigning the current timestamp raises no change
                // notification.
                if (Common.Equals(_timestamp, value))
                    return;

                _timestamp = value;

                // This notifies through RaisePropertyChanged instead of SetProperty. Neither path
                // marks the owning SeriesInstance's bytes as stale.
                RaisePropertyChanged(() => Timestamp);
            }
        }

        private string _value;
        /// <summary>
        /// Gets or sets the time-series value for this time-series data value record
        /// </summary>
        public virtual string Value
        {
            get { return _value; }
            set { bool valueChanged = SetProperty(ref _value, value, "Value"); }
        }

        #region Overrides

        /// <summary>
        /// Returns an indexed value of the current object instance.
        /// </summary>
        /// <param name="columnName">The property name to be indexed</param>
        /// <returns>The indexed value of the property represented by column name if it exists, otherwise null.</returns>
        public override string this[string columnName]
        {
            get { return null; }
        }

        #endregion
    }
}
