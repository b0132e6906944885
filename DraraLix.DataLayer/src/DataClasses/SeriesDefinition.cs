/*
 * Holds one series definition as a data-layer entity: its identifiers, display and unit hints,
 * probability and quantity settings, storage method, value type, edit stamps, and links to a
 * channel definition and its series instances. Every accessor is a thin wrapper over a private
 * field. Scalar setters pass through the base class's SetProperty, while the edit stamps and the
 * two related-object properties assign directly. No member computes, converts or checks a value,
 * and the indexer reports no validation errors. Every accessor logs an exception with this
 * instance, plus the value in setters or the column name in the indexer, and then rethrows it.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using DraraLix.DataLayer.Helpers;

namespace DraraLix.DataLayer.DataClasses
{
    public partial class SeriesDefinition : BaseDataClass
    {
        #region [ Members ]

        // Fields
        private Guid _fileId;
        private long _containerId;
        private long _dataSourceId;
        /// <summary>
        /// Kept separately from _channelDefinition; neither setter updates the other, so the id and
        /// the object can disagree until a caller aligns them.
        /// </summary>
        private long _channelDefinitionId;
        private long _id;
        /// <summary>
        /// The three hint fields are nullable, so null stands for "no hint" and is distinct from
        /// every member of the enum.
        /// </summary>
        private HintDefaultDisplay? _hintDefaultDisplay;
        private HintGreekPrefix? _hintGreekPrefix;
        private HintPreferredUnit? _hintPreferredUnits;
        /// <summary>
        /// _probInterval and _probPercentile are nullable, and no range is enforced anywhere in
        /// this class; any double, including NaN or a negative value, is stored as given.
        /// </summary>
        private double? _probInterval;
        private double? _probPercentile;
        private QuantityCharacteristic _quantityCharacteristic;
        private double? _quantityResolution;
        /// <summary>
        /// Held as a nullable long; zero or negative counts are not rejected here.
        /// </summary>
        private long? _quantitySignificantDigits;
        private QuantityUnit _quantityUnits;
        private double? _seriesNominalQuantity;
        private StorageMethod _storageMethod;
        /// <summary>
        /// _valueType and _valueTypeName are stored independently. Setting the enum does not fill
        /// in the name, and a name that matches no enum member is still accepted.
        /// </summary>
        private SeriesValueType _valueType;
        private string _valueTypeName;
        private string _lastEditor;
        private DateTime _lastEditDate;
        private ChannelDefinition _channelDefinition;
        /// <summary>
        /// No constructor creates this collection, unlike the channel instances of an observation,
        /// so SeriesInstances is null on a new object until it is assigned.
        /// </summary>
        private ObservableCollection<SeriesInstance> _seriesInstances;

        #endregion

        #region [ Constructors ]

        #endregion
        #region [ Properties ]

        /// <summary>
        /// Each accessor below wraps the field access in a try/catch that logs through Logger.Log
        /// and rethrows with a bare throw, which keeps the original stack trace; callers see the
        /// same exception they would see without it.
        /// </summary>
        public virtual Guid FileId
        {
            get
            {
                try
                {
                    return _fileId;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this);
                    throw;
                }
            }

            set
            {
                try
                {
                    // The field is passed by reference so that the base class's SetProperty writes
                    // it itself. The plain-assignment setters further down skip that path
                    // entirely.
                    SetProperty(ref _fileId, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }


        }

        /// <summary>
        /// ContainerId and DataSourceId are plain scalars; this class holds no related object for
        /// either of them.
        /// </summary>
        public virtual long ContainerId
        {
            get
            {
                try
                {
                    return _containerId;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    SetProperty(ref _containerId, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }
        }

        public virtual long DataSourceId
        {
            get
            {
                try
                {
                    return _dataSourceId;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    SetProperty(ref _dataSourceId, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }
        }

        public virtual long ChannelDefinitionId
        {
            get
            {
                try
                {
                    return _channelDefinitionId;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this);
                    throw;
                }
            }

            set
            {
                try
                {
                    SetProperty(ref _channelDefinitionId, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }


        }

        /// <summary>
        /// Nothing here generates the identity, so a new instance keeps 0 until it is set.
        /// </summary>
        public virtual long Id
        {
            get
            {
                try
                {
                    return _id;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    SetProperty(ref _id, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }
        }

        /// <summary>
        /// Nullable enum, so a reader must handle null before switching on the value.
        /// </summary>
        public virtual HintDefaultDisplay? HintDefaultDisplay
        {
            get
            {
                try
                {
                    return _hintDefaultDisplay;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this);
                    throw;
                }
            }

            set
            {
                try
                {
                    SetProperty(ref _hintDefaultDisplay, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }


        }

        public virtual HintGreekPrefix? HintGreekPrefix
        {
            get
            {
                try
                {
                    return _hintGreekPrefix;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this);
                    throw;
                }
            }

            set
            {
                try
                {
                    SetProperty(ref _hintGreekPrefix, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }


        }

        /// <summary>
        /// Kept apart from QuantityUnits; nothing here reconciles a preferred unit hint with the
        /// unit actually stored.
        /// </summary>
        public virtual HintPreferredUnit? HintPreferredUnits
        {
            get
            {
                try
                {
                    return _hintPreferredUnits;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this);
                    throw;
                }
            }

            set
            {
                try
                {
                    SetProperty(ref _hintPreferredUnits, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }


        }

        public virtual double? ProbInterval
        {
            get
            {
                try
                {
                    return _probInterval;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this);
                    throw;
                }
            }

            set
            {
                try
                {
                    SetProperty(ref _probInterval, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }


        }

        public virtual double? ProbPercentile
        {
            get
            {
                try
                {
                    return _probPercentile;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this);
                    throw;
                }
            }

            set
            {
                try
                {
                    SetProperty(ref _probPercentile, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }


        }

        /// <summary>
        /// Unlike the hint properties, QuantityCharacteristic, QuantityUnits, StorageMethod and
        /// ValueType are non-nullable enums, so a new instance holds each enum's zero value rather
        /// than null.
        /// </summary>
        public virtual QuantityCharacteristic QuantityCharacteristic
        {
            get
            {
                try
                {
                    return _quantityCharacteristic;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this);
                    throw;
                }
            }

            set
            {
                try
                {
                    SetProperty(ref _quantityCharacteristic, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }


        }

        /// <summary>
        /// Nullable double stored as given; a zero or negative resolution is not rejected here.
        /// </summary>
        public virtual double? QuantityResolution
        {
            get
            {
                try
                {
                    return _quantityResolution;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this);
                    throw;
                }
            }

            set
            {
                try
                {
                    SetProperty(ref _quantityResolution, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }


        }

        public virtual long? QuantitySignificantDigits
        {
            get
            {
                try
                {
                    return _quantitySignificantDigits;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this);
                    throw;
                }
            }

            set
            {
                try
                {
                    SetProperty(ref _quantitySignificantDigits, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }


        }

        public virtual QuantityUnit QuantityUnits
        {
            get
            {
                try
                {
                    return _quantityUnits;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this);
                    throw;
                }
            }

            set
            {
                try
                {
                    SetProperty(ref _quantityUnits, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }


        }

        /// <summary>
        /// Nullable, so null means that no nominal value was given; no code here relates it to
        /// QuantityUnits or to the resolution.
        /// </summary>
        public virtual double? SeriesNominalQuantity
        {
            get
            {
                try
                {
                    return _seriesNominalQuantity;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this);
                    throw;
                }
            }

            set
            {
                try
                {
                    SetProperty(ref _seriesNominalQuantity, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }


        }

        public virtual StorageMethod StorageMethod
        {
            get
            {
                try
                {
                    return _storageMethod;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this);
                    throw;
                }
            }

            set
            {
                try
                {
                    SetProperty(ref _storageMethod, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }


        }

        public virtual SeriesValueType ValueType
        {
            get
            {
                try
                {
                    return _valueType;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this);
                    throw;
                }
            }

            set
            {
                try
                {
                    SetProperty(ref _valueType, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }


        }

        /// <summary>
        /// Goes through SetProperty like ValueType, yet the two are never checked against each
        /// other.
        /// </summary>
        public virtual string ValueTypeName
        {
            get
            {
                try
                {
                    return _valueTypeName;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this);
                    throw;
                }
            }

            set
            {
                try
                {
                    SetProperty(ref _valueTypeName, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }


        }
        /// <summary>
        /// The edit stamps bypass SetProperty and are not filled in by this class, so they keep
        /// their defaults until a caller assigns them.
        /// </summary>
        public virtual string LastEditor
        {
            get
            {
                try
                {
                    return _lastEditor;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this);
                    throw;
                }
            }

            set
            {
                try
                {
                    _lastEditor = value;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }


            }

        }

        /// <summary>
        /// The DateTime is kept exactly as supplied, including its Kind; no time-zone conversion
        /// happens here.
        /// </summary>
        public virtual DateTime LastEditDate
        {
            get
            {
                try
                {
                    return _lastEditDate;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this);
                    throw;
                }
            }

            set
            {
                try
                {
                    _lastEditDate = value;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }


            }

        }

        /// <summary>
        /// Stored directly, without SetProperty, and ChannelDefinitionId is left untouched. The
        /// property is virtual, so a subclass can override it.
        /// </summary>
        public virtual ChannelDefinition ChannelDefinition
        {
            get
            {
                try
                {
                    return _channelDefinition;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this);
                    throw;
                }
            }

            set
            {
                try
                {
                    _channelDefinition = value;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }


            }

        }


        /// <summary>
        /// Replacing the collection stores the new reference with no change notification, and
        /// reading it before any assignment returns null.
        /// </summary>
        public virtual ObservableCollection<SeriesInstance> SeriesInstances
        {
            get
            {
                try
                {
                    return _seriesInstances;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this);
                    throw;
                }
            }

            set
            {
                try
                {
                    _seriesInstances = value;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }


            }

        }

        // This method (default 'is by index' implementation) returns the validation
        // error message for the property with the given name, or the validation error
        // message that applies to the object as a whole (if the given name is null,
        // empty, or a non-public property name.)
        public override string this[string columnName]{get
        {
            // Returns null for every columnName, so no property of a series definition ever
            // reports a validation error through this indexer.
            try
            {
                return null;
            }
            catch (Exception ex)
            {
                Logger.Log(ex, this, columnName);
                throw;
            }
        }}
        #endregion


        #region [ [ Methods ] ]
        #endregion
    }
}
