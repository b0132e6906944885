/*
 * Holds the static description of one channel: its identity keys (file, container, data source and
 * its own id), naming, phase, quantity details and physical channel, plus a link to its DataSource
 * and collections of SeriesDefinition and ChannelInstance children. Every accessor runs inside a
 * try/catch that passes any exception to ExceptionLogger.WriteException with the instance (and,
 * for setters, the incoming value) and then rethrows it. The identity, naming and measurement
 * setters store through the inherited SetProperty. The audit fields and relationship properties
 * assign their fields directly. The error indexer returns null for every column.
 */
using System;
using System.Collections.ObjectModel;
using DraraLix.DataLayer.Helpers;
using Support;

namespace DraraLix.DataLayer.DataClasses
{
    /// <summary>
    /// Contains the static meta-data for a channel, including its name, quantity measured and phase
    /// </summary>
    public partial class ChannelDefinition : BaseDataClass
    {
        #region [ Members ]

        // Fields
        private Guid m_fileId;
        /// <summary>
        /// Container, data source and the channel's own id are non-nullable longs, so a value that
        /// was never set reads as 0 rather than as missing.
        /// </summary>
        private long m_containerId;
        /// <summary>
        /// Holds only the key of the data source. The DataSource object lives in the separate field
        /// m_dataSource, and nothing in this class updates one when the other is assigned, so the
        /// two can disagree until a caller sets both.
        /// </summary>
        private long m_dataSourceId;
        private long m_id;
        private string m_channelName;
        private string m_groupName;
        private string m_otherChannelIdentifier;
        /// <summary>
        /// Phase, QuantityMeasured and QuantityType hold enum values, so a new instance starts each
        /// at the enum's zero value, whichever member that is.
        /// </summary>
        private Phase m_phase;
        /// <summary>
        /// Nullable, so a missing physical channel or primary series index is stored as null and
        /// stays distinct from index 0. Callers must check HasValue before reading .Value, which
        /// throws InvalidOperationException on null.
        /// </summary>
        private long? m_physicalChannel;
        private long? m_primarySeriesIndex;
        private QuantityMeasured m_quantityMeasured;
        private string m_quantityName;
        private QuantityType m_quantityType;
        /// <summary>
        /// The two audit fields are written by setters that assign directly rather than through
        /// SetProperty, so they do not take the same path as the other scalar fields.
        /// </summary>
        private string m_lastEditor;
        private DateTime m_lastEditDate;

        /// <summary>
        /// Relationship fields: the related DataSource object and the two child collections. Their
        /// setters also bypass SetProperty.
        /// </summary>
        private DataSource m_dataSource;
        private ObservableCollection<SeriesDefinition> m_seriesDefinitions;
        private ObservableCollection<ChannelInstance> m_channelInstances;

        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Initializes a new instance of the <see cref="ChannelDefinition" /> class.
        /// </summary>
        public ChannelDefinition()
        {
            // Both collections are created here, so children can be added to a new instance at
            // once through SeriesDefinitions.Add or ChannelInstances.Add without a null check.
            // They stay non-null until a caller assigns null through the setters.
            m_seriesDefinitions = new ObservableCollection<SeriesDefinition>();
            m_channelInstances = new ObservableCollection<ChannelInstance>();
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Gets or sets the associated file identifier.
        /// </summary>
        public virtual Guid FileId
        {
            // Every accessor in this class follows this pattern. The body runs inside try, any
            // exception is passed to ExceptionLogger.WriteException together with this instance,
            // and the bare throw rethrows the same exception with its original stack trace.
            // Callers therefore still see the failure, and the log gets an entry first.
            get
            {
                try
                {
                    return m_fileId;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this);
                    throw;
                }
            }
            // Setter catch blocks also pass the value being stored to the logger, so the log entry
            // records which value was being written when the failure happened.
            set
            {
                try
                {
                    // Storage goes through the inherited SetProperty, with the field passed by
                    // reference, so the field is written inside that helper rather than here.
                    // Every identity, naming and measurement setter in this class uses the same
                    // call form.
                    SetProperty(ref m_fileId, value);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets container identifier.
        /// </summary>
        public virtual long ContainerId
        {
            get
            {
                try
                {
                    return m_containerId;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    SetProperty(ref m_containerId, value);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }


        /// <summary>
        /// Gets or sets data source identifier.
        /// </summary>
        public virtual long DataSourceId
        {
            get
            {
                try
                {
                    return m_dataSourceId;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    SetProperty(ref m_dataSourceId, value);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets the internal identifier.
        /// </summary>
        public virtual long Id
        {
            get
            {
                try
                {
                    return m_id;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // The Id setter goes through SetProperty like the other keys. Nothing in this
                    // class stops it from being changed after the instance has been placed in
                    // collections or linked from other objects.
                    SetProperty(ref m_id, value);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets the entity name.
        /// </summary>
        public virtual string ChannelName
        {
            get
            {
                try
                {
                    return m_channelName;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    SetProperty(ref m_channelName, value);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets the group name.
        /// </summary>
        public virtual string GroupName
        {
            get
            {
                try
                {
                    return m_groupName;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    SetProperty(ref m_groupName, value);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets other channel identifier.
        /// </summary>
        public virtual string OtherChannelIdentifier
        {
            get
            {
                try
                {
                    return m_otherChannelIdentifier;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    SetProperty(ref m_otherChannelIdentifier, value);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets phase.
        /// </summary>
        public virtual Phase Phase
        {
            get
            {
                try
                {
                    return m_phase;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    SetProperty(ref m_phase, value);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets the physical channel.
        /// </summary>
        public virtual long? PhysicalChannel
        {
            get
            {
                try
                {
                    return m_physicalChannel;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    SetProperty(ref m_physicalChannel, value);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets the primary series index.
        /// </summary>
        public virtual long? PrimarySeriesIndex
        {
            get
            {
                try
                {
                    return m_primarySeriesIndex;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // Null is an accepted value here and is passed through to SetProperty like any
                    // other.
                    SetProperty(ref m_primarySeriesIndex, value);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets quantity measured.
        /// </summary>
        public virtual QuantityMeasured QuantityMeasured
        {
            get
            {
                try
                {
                    return m_quantityMeasured;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    SetProperty(ref m_quantityMeasured, value);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets quantity name.
        /// </summary>
        public virtual string QuantityName
        {
            get
            {
                try
                {
                    return m_quantityName;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    SetProperty(ref m_quantityName, value);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets quantity type.
        /// </summary>
        public virtual QuantityType QuantityType
        {
            get
            {
                try
                {
                    return m_quantityType;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    SetProperty(ref m_quantityType, value);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets the last editor's username.
        /// </summary>
        public virtual string LastEditor
        {
            get
            {
                try
                {
                    return m_lastEditor;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // Written straight into the field without SetProperty, unlike the identity and
                    // measurement properties above, so whatever SetProperty does when a value
                    // changes is not applied to the editor name.
                    m_lastEditor = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets the last edit date.
        /// </summary>
        public virtual DateTime LastEditDate
        {
            get
            {
                try
                {
                    return m_lastEditDate;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // Also assigned directly. DateTime is a value type, so an instance that was
                    // never given an edit date reads as DateTime.MinValue rather than null.
                    m_lastEditDate = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        #region [ Relationship Specific Properties ]
        /// <summary>
        /// Reference to the data source object. It is independent of DataSourceId: setting this
        /// property leaves the id unchanged, and setting the id leaves this reference unchanged.
        /// </summary>
        public virtual DataSource DataSource
        {
            get
            {
                try
                {
                    return m_dataSource;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // Stores the reference as given, including null, with no check that its
                    // identifier matches DataSourceId.
                    m_dataSource = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Child series definitions. The getter returns the live collection, so Add and Remove on
        /// the result change this instance's contents and raise CollectionChanged on that same
        /// object.
        /// </summary>
        public virtual ObservableCollection<SeriesDefinition> SeriesDefinitions
        {
            get
            {
                try
                {
                    return m_seriesDefinitions;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // Replaces the whole collection reference. Handlers attached to the previous
                    // collection's CollectionChanged stay on the old object and do not see changes
                    // to the new one, and assigning null makes the getter return null.
                    m_seriesDefinitions = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Instances of this channel, created empty by the constructor and returned as the live
        /// collection. Adding a ChannelInstance here does not set that instance's ChannelDefinition
        /// or ChannelDefinitionId; those must be assigned separately.
        /// </summary>
        public virtual ObservableCollection<ChannelInstance> ChannelInstances
        {
            get
            {
                try
                {
                    return m_channelInstances;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // Like the SeriesDefinitions setter, this swaps the reference outright, so
                    // code holding the old collection keeps editing a list that is no longer
                    // attached to this instance.
                    m_channelInstances = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }
        #endregion


        #endregion

        #region [ Methods ]

        #region [ IDataErrorInfo Interface Executor methods ]

        /// <summary>
        /// Gets associated error message for property in this data class specified by 
        /// a given columnName.
        /// </summary>
        /// <param name="columnName">Name of the column for which to get error message.</param>
        /// <returns>Error associated with specified columnName.</returns>
        public override string this[string columnName]
        {
            // Overrides the inherited column-error indexer. For any columnName, including null or
            // a name that matches no property, the getter returns null. Under the IDataErrorInfo
            // convention a null result means the column has no error, so no property of this class
            // reports a validation message.
            get
            {
                try
                {
                    return null;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, columnName);
                    throw;
                }
            }
        }

        #endregion

        #endregion
    }
}
