using DraraLix.DataLayer.Helpers;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Reflection;
using System.IO;

namespace DraraLix.DataLayer.DataClasses
{
    public partial class SeriesInstance : BaseDataClass
    {
        /// <summary>
        /// Creates a new SeriesInstance.
        /// To be used by the DataContext when it materializes the rows from database.
        /// This constructor is not meant to be called from client code.
        /// </summary>
        public SeriesInstance()
            : base()
        {
            // The handler is attached from the start so that any add or remove on a fresh instance
            // marks the bytes stale. A new instance that is never touched stays clean, so
            // SeriesValuesBytes returns its unset field rather than a serialized empty collection.
            _seriesValues = new ObservableCollection<SeriesValue>();
            _seriesValues.CollectionChanged += SeriesValues_CollectionChanged;
        }

        #region Identifiers

        private Guid _fileId;
        /// <summary>
        /// Gets or sets the GUID file identifier of the source file for this time-series instance record.
        /// </summary>
        public virtual Guid FileId
        {
            get { return _fileId; }
            // The name given to SetProperty is "FileID", which differs from the property name.
            set { bool fileIdChanged = SetProperty(ref _fileId, value, "FileID"); }
        }

        private Int64 _containerId;
        /// <summary>
        /// Gets or sets the container identifier for this time-series instance record.
        /// </summary>
        public virtual Int64 ContainerId
        {
            get { return _containerId; }
            set
            {
                SetProperty(ref _containerId, value, "ContainerID");
            }
        }

        private Int64 _dataSourceId;
        /// <summary>
        /// Gets or sets the data source identifier for this time-series instance record.
        /// </summary>
        public virtual Int64 DataSourceId
        {
            get { return _dataSourceId; }
            set
            {
                SetProperty(ref _dataSourceId, value, "DataSourceID");
            }
        }

        private Int64 _observationId;
        /// <summary>
        /// Gets or sets the observation identifier for this time-series instance record.
        /// </summary>
        public virtual Int64 ObservationId
        {
            get { return _observationId; }
            set { bool observationIdChanged = SetProperty(ref _observationId, value, "ObservationID"); }
        }

        private Int64 _channelInstanceId;
        /// <summary>
        /// Gets or sets the channel instance identifier for this time-series instance record.
        /// </summary>
        public virtual Int64 ChannelInstanceId
        {
            get { return _channelInstanceId; }
            set
            {
                // SetProperty is passed "FileGroupFlowID", not this property's name.
                SetProperty(ref _channelInstanceId, value, "FileGroupFlowID");
            }
        }

        private Int64 _id;
        /// <summary>
        /// Gets or sets the primary key for this time-series instance record.
        /// </summary>
        public virtual Int64 Id
        {
            get { return _id; }
            set { SetProperty(ref _id, value, "ID"); }
        }



        private Int64 _channelDefinitionId;
        /// <summary>
        /// Gets or sets the channel definition identifier for this time-series instance record
        /// </summary>
        public virtual Int64 ChannelDefinitionId
        {
            get { return _channelDefinitionId; }
            // SetProperty is passed "DataSeriesTypeID", not this property's name.
            set { bool seriesDefinitionIdChanged = SetProperty(ref _channelDefinitionId, value, "DataSeriesTypeID"); }
        }

        private Int64 _seriesDefinitionId;
        /// <summary>
        /// Gets or sets the series definition identifier for this time-series instance record.
        /// </summary>
        public virtual Int64 SeriesDefinitionId
        {
            get { return _seriesDefinitionId; }
            set { bool seriesDefinitionIdChanged = SetProperty(ref _seriesDefinitionId, value, "SeriesTypeID"); }
        }

        #endregion



        #region Metadata

        private double? _seriesBaseQuantity;
        /// <summary>
        /// Gets or sets the series base quantity value for this time-series instance record.
        /// </summary>
        public virtual double? SeriesBaseQuantity
        {
            get { return _seriesBaseQuantity; }
            set { bool seriesBaseQuantityChanged = SetProperty(ref _seriesBaseQuantity, value, "BaseQuantity"); }
        }

        private double _seriesNominalQuantity;
        /// <summary>
        /// Gets or sets the series nominal quantity value for this time-series instance record.
        /// </summary>
        public virtual double SeriesNominalQuantity
        {
            get { return _seriesNominalQuantity; }
            set { bool seriesNominalQuantityChanged = SetProperty(ref _seriesNominalQuantity, value, "NominalQuantity"); }
        }

        private string _seriesOffset;
        /// <summary>
        /// Gets or sets the time-series offset for this time-series instance record.
        /// </summary>
        [StringLength(100)]
        public virtual string SeriesOffset
        {
            get { return _seriesOffset; }
            set { bool seriesOffsetChanged = SetProperty(ref _seriesOffset, value, "Offset"); }
        }

        private PhysicalType _seriesPhysicalType;
        /// <summary>
        /// Gets or sets the series physical type for this time-series instance record.
        /// </summary>
        public virtual PhysicalType SeriesPhysicalType
        {
            get { return _seriesPhysicalType; }
            set { bool seriesPhysicalTypeChanged = SetProperty(ref _seriesPhysicalType, value, "PhysicalType"); }
        }

        private double _seriesScale;
        /// <summary>
        /// Gets or sets the series scale value for this time-series instance record.
        /// </summary>
        public virtual double SeriesScale
        {
            get { return _seriesScale; }
            set { bool seriesScaleChanged = SetProperty(ref _seriesScale, value, "Scale"); }
        }

        private Int64? _seriesShareChannelIndex;
        /// <summary>
        /// Gets or sets the series shared channel index value for this time-series instance record.
        /// </summary>
        public virtual Int64? SeriesShareChannelIndex
        {
            get { return _seriesShareChannelIndex; }
            set { bool seriesShareChannelIndexChanged = SetProperty(ref _seriesShareChannelIndex, value, "ShareChannelIndex"); }
        }

        private Int64? _seriesShareSeriesIndex;
        /// <summary>
        /// Gets or sets the series shared series index value for this time-series instance record.
        /// </summary>
        public virtual Int64? SeriesShareSeriesIndex
        {
            get { return _seriesShareSeriesIndex; }
            set { bool seriesShareSeriesIndexChanged = SetProperty(ref _seriesShareSeriesIndex, value, "ShareSeriesIndex"); }
        }
        #endregion
        
        #region Data

        private byte[] _seriesValuesBytes;
        /// <summary>
        /// Stored form of SeriesValues. The getter serializes only when the collection is flagged
        /// dirty; otherwise it returns the last bytes it produced or received.
        /// </summary>
        public virtual byte[] SeriesValuesBytes
        {
            get
            {
                //  If it was dirty then we need to persist the actual values
                //  as raw bytes.  This is done to cut back on the overhead
                //  of Entity Framework change tracking.
                if (_collectionIsDirty)
                {
                    MemoryStream serializationStream = null;
                    try
                    {
                        serializationStream = new MemoryStream();
                        BinaryFormatter binaryFormatter = new BinaryFormatter();

                        binaryFormatter.Serialize(serializationStream, _seriesValues);
                        // The length is read after Serialize has finished writing, so the array is
                        // sized to exactly the serialized payload.
                        _seriesValuesBytes = new byte[serializationStream.Length];

                        // Serialize leaves the stream position at the end. Without rewinding, Read
                        // would copy nothing and the array would stay all zeros.
                        serializationStream.Seek(0, SeekOrigin.Begin);
                        // The (int) cast limits the payload to int.MaxValue bytes.
                        int result = serializationStream.Read(_seriesValuesBytes, 0, (int)serializationStream.Length);
                    }
                    finally
                    {
                        if (serializationStream != null)
                            serializationStream.Dispose();
                    }

                    _collectionIsDirty = false;
                }

                return _seriesValuesBytes;
            }
            set
            {
                //  Changes to _seriesValuesBytes will be picked up by
                //  Entity Framework change tracking.
                if (SetProperty(ref _seriesValuesBytes, value))
                {
                    //  Will attempt to populate _seriesValues and
                    //  set _collectionIsDirty to FALSE.

                    MemoryStream deserializationStream = null;
                    try
                    {
                        deserializationStream = new MemoryStream(_seriesValuesBytes);
                        BinaryFormatter binaryFormatter = new BinaryFormatter();
                        // The binder rejects any type it does not allow. The resulting
                        // SerializationException propagates out of this setter, and by then the
                        // bytes field already holds the new value.
                        binaryFormatter.Binder = new SeriesValuesBinder();

                        // The handler is detached before the collection is replaced, so later
                        // edits to the old collection no longer flag this instance.
                        if (_seriesValues != null)
                            _seriesValues.CollectionChanged -= SeriesValues_CollectionChanged;

                        _seriesValues = (ObservableCollection<SeriesValue>)binaryFormatter.Deserialize(deserializationStream);

                        if (_seriesValues != null)
                            _seriesValues.CollectionChanged += SeriesValues_CollectionChanged;

                        // The collection was just built from these bytes, so both forms agree and
                        // nothing needs re-serializing.
                        _collectionIsDirty = false;
                    }
                    finally
                    {
                        if (deserializationStream != null)
                            deserializationStream.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the series values for this time-series instance record.
        /// </summary>
        /// <remarks>
        /// Marking this collection with the <see cref="NotMappedAttribute"/> will
        /// exclude it from Entity Framework object tracking and legacy database
        /// synchronization and instead store the serialized values in the <see cref="SeriesValuesBytes"/>
        /// property.
        /// </remarks>
        [NotMapped]
        public ObservableCollection<SeriesValue> SeriesValues
        {
            get { return _seriesValues; }
            set
            {
                // The handler is detached first and reattached below to whatever collection is
                // current. Assigning the same collection again therefore still leaves exactly one
                // subscription.
                if (_seriesValues != null)
                    _seriesValues.CollectionChanged -= SeriesValues_CollectionChanged;

                //  Entity Framework will no track changes to _seriesValues but
                //  will track changes to _seriesValuesBytes which is the persisted
                //  version of _seriesValues making it less obstrusive to have
                //  this collection as one-to-many.
                if (SetProperty(ref _seriesValues, value))
                {
                    //  Whenever someone explictly sets the time-series values
                    //  record, we need signify that our persistence properties
                    //  are stale.
                    _collectionIsDirty = true;
                }

                // A null assignment leaves nothing subscribed, and the next read of
                // SeriesValuesBytes serializes null.
                if (_seriesValues != null)
                    _seriesValues.CollectionChanged += SeriesValues_CollectionChanged;
            }
        }

        private bool _collectionIsDirty;

        private ObservableCollection<SeriesValue> _seriesValues;
        /// <summary>
        /// This event is raised when the collection changes.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event args.</param>
        private void SeriesValues_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any add, remove, replace, move or reset marks the bytes stale. Changing a property
            // on a SeriesValue already in the collection raises no CollectionChanged. Such an edit
            // is therefore not re-serialized until the collection itself changes or is reassigned.
            _collectionIsDirty = true;
        }

        /// <summary>
        /// Restricts the types that may be read back from the stored series values.
        /// </summary>
        private sealed class SeriesValuesBinder : SerializationBinder
        {
            /// <summary>
            /// The first lookup uses the full stored assembly name. The fallback retries with only
            /// the simple name, so data written under another version of the same assembly still
            /// resolves.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName, false)
                    ?? Type.GetType(typeName + ", " + new AssemblyName(assemblyName).Name, false);
                // Unknown and disallowed types fail the same way, so no type outside the rules
                // below is ever created from stored bytes.
                if (type == null || !IsAllowed(type))
                    throw new SerializationException("Unexpected type in series values: " + typeName);
                return type;
            }

            private static bool IsAllowed(Type type)
            {
                // Arrays are judged by their element type. For example, SeriesValue[] passes
                // because SeriesValue is in this assembly.
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                    || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid))
                    return true;
                // Every type in the assembly that defines SeriesValue is accepted, including types
                // added to it later.
                if (type.Assembly == typeof(SeriesValue).Assembly)
                    return true;
                if (!type.IsGenericType)
                    return false;
                Type definition = type.GetGenericTypeDefinition();
                // Generic helper types nested in ObservableCollection<> are written along with its
                // fields. They are accepted on the same terms as the collection itself.
                if (definition.DeclaringType == typeof(ObservableCollection<>))
                    definition = typeof(ObservableCollection<>);
                // Only these generic definitions are accepted, and only when every type argument
                // passes the same rules. For example, List<SeriesValue> passes but
                // Dictionary<string, string> is rejected.
                return (definition == typeof(ObservableCollection<>) || definition == typeof(Collection<>)
                    || definition == typeof(List<>) || definition == typeof(Nullable<>))
                    && type.GetGenericArguments().All(IsAllowed);
            }
        }

        #endregion

        #region Navigation Properties

        private string _lastEditor;
        /// <summary>
        /// Gets or sets the last editor of this optional time-series instance record.
        /// </summary>
        public virtual string LastEditor
        {
            get { return _lastEditor; }
            // This and the setters below assign the field directly rather than going through
            // SetProperty like the identifier and metadata properties do.
            set { _lastEditor = value; }
        }

        private DateTime _lastEditDate;
        /// <summary>
        /// Gets or sets the last edit date of this optional time-series instance record.
        /// </summary>
        public virtual DateTime LastEditDate
        {
            get { return _lastEditDate; }
            set { _lastEditDate = value; }
        }

        private ChannelInstance _channelInstance;
        /// <summary>
        /// Gets or sets the channel instance for this time-series instance record.
        /// </summary>
        public virtual ChannelInstance ChannelInstance
        {
            get { return _channelInstance; }
            set { _channelInstance = value; }
        }

        private SeriesDefinition _seriesDefinition;
        /// <summary>
        /// Gets or sets the series definition for this time-series instance record.
        /// </summary>
        public virtual SeriesDefinition SeriesDefinition
        {
            get { return _seriesDefinition; }
            set { _seriesDefinition = value; }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Returns an indexed value of the current object instance.
        /// </summary>
        /// <param name="columnName">The property name to be indexed.</param>
        /// <returns>The indexed value of the property represented by column name if it exists, otherwise null.</returns>
        public override string this[string columnName]
        {
            // Returns null for every column name.
            get { return null; }
        }

        #endregion
    }
}
