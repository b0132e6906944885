/*
 * Holds the metadata of one channel within one observation. This covers keys tying it to a file,
 * container, data source, observation and ChannelDefinition; trigger details such as channel
 * frequency, characterization values, trigger module and cross-trigger target; and an edit-audit
 * pair. It refers back to its Observation and ChannelDefinition objects and owns a SeriesInstance
 * collection that the constructor creates empty. Each accessor logs any exception through
 * ExceptionLogger.WriteException and rethrows it. Keyed and descriptive setters store through the
 * inherited SetProperty, while the audit and relationship setters assign directly.
 */
using System;
using System.Collections.ObjectModel;
using DraraLix.DataLayer.Helpers;
using Support;

namespace DraraLix.DataLayer.DataClasses
{
    /// <summary>
    /// Defines the meta-data that describes the channels that are used in determining the context of a 
    /// particular trigger event.  If this record is absent for a given ChannelDefinition then that 
    /// channel did not participate in the trigger, but likely was recorded as part of an event triggered
    /// by another channel.
    /// </summary>
    public class ChannelInstance : BaseDataClass
    {
        #region [ Members ]

        // Fields
        private Guid m_fileId;
        /// <summary>
        /// Container, data source, observation, own id, definition id and channel group id are
        /// non-nullable longs, so any that was never set reads as 0 rather than as missing.
        /// </summary>
        private long m_containerId;
        private long m_dataSourceId;
        /// <summary>
        /// Key of the owning observation. The object itself sits in m_observation, and nothing in
        /// this class keeps the key and the object in step.
        /// </summary>
        private long m_observationId;
        private long m_id;
        /// <summary>
        /// Key of the ChannelDefinition this instance belongs to. It is kept apart from
        /// m_channelDefinition in the same way as the observation key.
        /// </summary>
        private long m_channelDefinitionId;
        /// <summary>
        /// Channel frequency and the two characterization values are nullable doubles, so an absent
        /// reading is null and stays distinct from 0.0.
        /// </summary>
        private double? m_channelFrequency;
        private long m_channelGroupId;
        /// <summary>
        /// This instance's own copy of a channel name, separate from ChannelDefinition.ChannelName;
        /// setting either one does not change the other.
        /// </summary>
        private string m_channelName;
        private double? m_characterizationFrequency;
        private double? m_characterizationMagnitude;
        /// <summary>
        /// Trigger module info and the cross-trigger channel index are nullable longs, so a value
        /// that was not given is null, and index 0 remains a real value.
        /// </summary>
        private long? m_channelTriggerModuleInfo;
        private string m_channelTriggerModuleName;
        /// <summary>
        /// Nullable enum: null means no trigger type was set, which is a different state from the
        /// enum's zero member.
        /// </summary>
        private ChannelTriggerType? m_channelTriggerType;
        private string m_crossTriggerDeviceName;
        private long? m_crossTriggerChannelIndex;
        /// <summary>
        /// Audit fields whose setters assign directly instead of calling SetProperty.
        /// </summary>
        private string m_lastEditor;
        private DateTime m_lastEditDate;

        /// <summary>
        /// Relationship fields for the parent observation, the parent definition and the child
        /// series instances.
        /// </summary>
        private Observation m_observation;
        private ChannelDefinition m_channelDefinition;
        private ObservableCollection<SeriesInstance> m_seriesInstances;

        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Initializes a new instance of the <see cref="ChannelInstance" /> class.
        /// </summary>
        public ChannelInstance()
        {
            // Only the child collection is created here. Observation and ChannelDefinition start
            // as null until a caller assigns them, and the numeric keys start at 0, so a fresh
            // instance is not linked to anything.
            m_seriesInstances = new ObservableCollection<SeriesInstance>();
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Gets or sets the associated file identifier.
        /// </summary>
        public virtual Guid FileId
        {
            // Every accessor in this class follows this pattern. The body runs inside try, any
            // exception is passed to ExceptionLogger.WriteException with this instance, and the
            // bare throw rethrows the same exception with its original stack trace. The caller
            // still receives the failure, and the log gets an entry first.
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
            // Setter catch blocks also hand the value being stored to the logger, so the log entry
            // shows which value was being written when the failure occurred.
            set
            {
                try
                {
                    // Storage goes through the inherited SetProperty, with the field passed by
                    // reference. Every keyed, measurement and trigger setter in this class uses
                    // the same call form; only the audit and relationship setters differ.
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
        /// Gets or sets observation identifier.
        /// </summary>
        public virtual long ObservationId
        {
            get
            {
                try
                {
                    return m_observationId;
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
                    // Changing the observation key does not touch the Observation reference, so
                    // after this call the two can name different observations until a caller
                    // updates both.
                    SetProperty(ref m_observationId, value);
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
        /// Gets or sets the channel definition identifier.
        /// </summary>
        public virtual long ChannelDefinitionId
        {
            get
            {
                try
                {
                    return m_channelDefinitionId;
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
                    // The same holds for the definition key: the ChannelDefinition reference is
                    // left as it was.
                    SetProperty(ref m_channelDefinitionId, value);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets channel frequency.
        /// </summary>
        public virtual double? ChannelFrequency
        {
            get
            {
                try
                {
                    return m_channelFrequency;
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
                    // A null value is stored as null, and no range check is applied to the
                    // frequency here.
                    SetProperty(ref m_channelFrequency, value);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets channel group identifier.
        /// </summary>
        public virtual long ChannelGroupId
        {
            get
            {
                try
                {
                    return m_channelGroupId;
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
                    // The group id is a plain long with no matching object reference in this
                    // class, so it is only a key.
                    SetProperty(ref m_channelGroupId, value);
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
                    // Stored independently of the linked ChannelDefinition's name; reading one
                    // will not reflect a change made to the other.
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
        /// Gets or sets characterization frequency.
        /// </summary>
        public virtual double? CharacterizationFrequency
        {
            get
            {
                try
                {
                    return m_characterizationFrequency;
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
                    // Like the channel frequency, this accepts null and any double without a range
                    // check.
                    SetProperty(ref m_characterizationFrequency, value);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets characterization magnitued.
        /// </summary>
        public virtual double? CharacterizationMagnitude
        {
            get
            {
                try
                {
                    return m_characterizationMagnitude;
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
                    SetProperty(ref m_characterizationMagnitude, value);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets channel trigger module information.
        /// </summary>
        public virtual long? ChannelTriggerModuleInfo
        {
            get
            {
                try
                {
                    return m_channelTriggerModuleInfo;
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
                    // Null clears the module info; any long is accepted as given.
                    SetProperty(ref m_channelTriggerModuleInfo, value);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets channel trigger module name.
        /// </summary>
        public virtual string ChannelTriggerModuleName
        {
            get
            {
                try
                {
                    return m_channelTriggerModuleName;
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
                    SetProperty(ref m_channelTriggerModuleName, value);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets channel trigger type.
        /// </summary>
        public virtual ChannelTriggerType? ChannelTriggerType
        {
            get
            {
                try
                {
                    return m_channelTriggerType;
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
                    // Assigning null clears the trigger type, and any enum value, including one
                    // with no named member, is passed to SetProperty as given.
                    SetProperty(ref m_channelTriggerType, value);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets cross-trigger device name.
        /// </summary>
        public virtual string CrossTriggerDeviceName
        {
            get
            {
                try
                {
                    return m_crossTriggerDeviceName;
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
                    // The cross-trigger device is held only by name, and nothing here checks that
                    // the name matches another record.
                    SetProperty(ref m_crossTriggerDeviceName, value);
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets or sets the cross-trigger channel index.
        /// </summary>
        public virtual long? CrossTriggerChannelIndex
        {
            get
            {
                try
                {
                    return m_crossTriggerChannelIndex;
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
                    // The index is stored as given. Negative values are not rejected here, and
                    // null means no cross-trigger channel was recorded.
                    SetProperty(ref m_crossTriggerChannelIndex, value);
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
                    // Written straight into the field without SetProperty, unlike the keyed and
                    // trigger properties above, so whatever SetProperty does on a change is not
                    // applied to the editor name.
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
                    // Also assigned directly. DateTime is a value type, so an instance never given
                    // an edit date reads as DateTime.MinValue rather than null.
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
        /// Reference to the parent observation object, independent of ObservationId. Setting either
        /// one leaves the other unchanged.
        /// </summary>
        public virtual Observation Observation
        {
            get
            {
                try
                {
                    return m_observation;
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
                    // identifier matches ObservationId.
                    m_observation = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Reference to the parent definition, independent of ChannelDefinitionId. Setting it does
        /// not add this instance to that definition's ChannelInstances collection, and adding this
        /// instance to that collection does not set this property.
        /// </summary>
        public virtual ChannelDefinition ChannelDefinition
        {
            get
            {
                try
                {
                    return m_channelDefinition;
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
                    // Stores the reference as given, including null, with no comparison against
                    // ChannelDefinitionId.
                    m_channelDefinition = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.WriteException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Child series instances. The getter returns the live collection, so Add and Remove on the
        /// result change this instance's contents and raise CollectionChanged on that same object.
        /// </summary>
        public virtual ObservableCollection<SeriesInstance> SeriesInstances
        {
            get
            {
                try
                {
                    return m_seriesInstances;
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
                    // Replaces the whole collection reference. Handlers on the previous
                    // collection's CollectionChanged stay with the old object, and assigning null
                    // makes the getter return null.
                    m_seriesInstances = value;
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
            // an unknown name, it returns null, which under the IDataErrorInfo convention means no
            // error, so no property here reports a validation message.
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
