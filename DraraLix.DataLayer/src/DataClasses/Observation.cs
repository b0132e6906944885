/*
 * Holds one recorded observation as a data-layer entity: its identifiers, trigger timing, voltage
 * extremes, characterization values, and links to a data source, monitor settings and channel
 * instances. Most setters hand the new value to the base class's SetProperty, while the
 * related-object references, the edit stamps and the trigger-index string are assigned directly.
 * The trigger channel ids are kept as a semicolon-delimited string. ChannelTriggerIndex parses
 * that string on every read and rebuilds it on every write, and TriggerChannelNames resolves the
 * parsed ids against ChannelInstances to produce display text. Every accessor logs any exception
 * with this instance, setters also with the incoming value, and then rethrows it.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Text;
using System.Data.Entity;
using System.Windows;
using DraraLix.DataLayer.Helpers;

namespace DraraLix.DataLayer.DataClasses
{
    /// <summary>
    /// This is a class for information regarding observations
    /// </summary>
    public class Observation : BaseDataClass
    {
        #region [ Members ]

        // Fields
        private Guid _fileId;
        private long _containerId;
        /// <summary>
        /// Scalar key kept beside the DataSource reference further down; neither setter updates the
        /// other, so the id and the object can disagree until a caller aligns them.
        /// </summary>
        private long _dataSourceId;
        private long _id;
        private long _monitorSettingsId;
        /// <summary>
        /// Only the ChannelTriggerIndex setter reads this field, to skip reassigning the same array
        /// instance. The getter rebuilds its result from _channelTriggerIndexString instead, so the
        /// string is the value that actually counts.
        /// </summary>
        private long[] _channelTriggerIndex;
        private long? _characterizationDisturbanceDirection;
        private long? _characterizationDisturbanceDirectionQuality;
        private double? _characterizationDuration;
        private bool _deleted;
        private DisturbanceCategory _disturbanceCategory;
        private long? _observationAggregationSerial;
        private string _observationName;
        private long? _observationSerial;
        private DateTime _timeCreated;
        private DateTime _timeStart;
        private DateTime _timeEnd;
        private DateTime? _timeTriggered;
        private TriggerMethod _triggerMethod;
        private double _voltageMin;
        private double _voltageMax;
        /// <summary>
        /// Semicolon-delimited form of the trigger ids, for example "3;7;12"; this is what the
        /// ChannelTriggerIndex getter parses.
        /// </summary>
        private string _channelTriggerIndexString;
        private string _lastEditor;
        private DateTime _lastEditDate;
        private DataSource _dataSource;
        private MonitorSetting _monitorSetting;
        /// <summary>
        /// Created empty by the constructor, but the setter accepts null, which TriggerChannelNames
        /// then treats the same as having no channels.
        /// </summary>
        private ObservableCollection<ChannelInstance> _channelInstances;

        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Starting with an empty collection lets callers add channel instances at once without a
        /// null check; the property setter stores it directly, without SetProperty.
        /// </summary>
        public Observation()
        {
            ChannelInstances = new ObservableCollection<ChannelInstance>();
        }
        #endregion
        #region [ Properties ]

        /// <summary>
        /// Each accessor below wraps its body in a try/catch that logs through Logger.Log and
        /// rethrows with a bare throw, which keeps the original stack trace, so callers receive the
        /// same exception they would get without the wrapper.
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
                    SetProperty(ref _fileId, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }


        }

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
        /// <summary>
        /// Mapped scalar key for the data source; the matching DataSource object is excluded from
        /// mapping, so this id is the only persisted link.
        /// </summary>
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
        /// Stored independently of MonitorSetting; assigning one does not change the other.
        /// </summary>
        public virtual long MonitorSettingsId
        {
            get
            {
                try
                {
                    return _monitorSettingsId;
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
                    SetProperty(ref _monitorSettingsId, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }
        }
        /// <summary>
        /// A collection of the channel instances that triggered the observation
        /// </summary>
        public virtual long[] ChannelTriggerIndex
        {
            // Recomputes the array from ChannelTriggerIndexString on each read, so every call
            // returns a new array and edits to it are not stored back. For "3;7;12" it returns {3,
            // 7, 12}; for a string that IsNullOrEmptyOrWhiteSpace judges blank it returns null
            // rather than an empty array.
            get
            {
                try
                {
                    if (ChannelTriggerIndexString.IsNullOrEmptyOrWhiteSpace())
                    {
                        return null;
                    }
                    // Split keeps empty entries, so a string such as "3;;7", or one ending in ";",
                    // yields an empty part that long.Parse rejects with a FormatException, which
                    // the catch logs and rethrows.
                    var stringindices = ChannelTriggerIndexString.Split(';');
                    return Array.ConvertAll(stringindices, long.Parse);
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
                    // Arrays compare by reference here, so the work is skipped only when the very
                    // same instance is assigned again; a new array with equal contents still
                    // rewrites the string and raises both notifications.
                    if (_channelTriggerIndex == value) return;
                    _channelTriggerIndex = value;
                    // Writes through the string property, so {3, 7, 12} becomes "3;7;12". An empty
                    // array becomes an empty string, which the getter then reads back as null, not
                    // as an empty array.
                    ChannelTriggerIndexString = _channelTriggerIndex == null ? null : string.Join(";", _channelTriggerIndex.Select(p => p.ToString()).ToArray());
                    // Both names are raised here because the string setter stores its value
                    // without any notification of its own.
                    RaisePropertyChanged(() => ChannelTriggerIndex);
                    RaisePropertyChanged(() => ChannelTriggerIndexString);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }
                
            }
        }
        /// <summary>
        /// Semicolon delimited string of ChannelTriggerIndex
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual string ChannelTriggerIndexString
        {
            // Hidden from editor member lists by the attribute, yet public and virtual; it holds
            // the text that the ChannelTriggerIndex getter parses.
            get
            {
                try
                {
                    return _channelTriggerIndexString;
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
                    // Assigned directly, without SetProperty or notification, and
                    // _channelTriggerIndex is left untouched. Setting the string alone therefore
                    // changes what ChannelTriggerIndex returns without raising its change
                    // notification.
                    _channelTriggerIndexString = value;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }


            }
        }
        public virtual long? CharacterizationDisturbanceDirection
        {
            get
            {
                try
                {
                    return _characterizationDisturbanceDirection;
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
                    SetProperty(ref _characterizationDisturbanceDirection, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }


        }

        /// <summary>
        /// Read-only display text rebuilt on every read. For each parsed trigger id, in string
        /// order, the first channel instance whose Id matches contributes its ToString(), and the
        /// pieces are joined by commas. With ids "3;7;3" and channels whose Ids are 3 and 5, the
        /// result is channel 3's text, a comma, then channel 3's text again: id 7 has no match and
        /// duplicates are not removed.
        /// </summary>
        public virtual string TriggerChannelNames
        {
            get
            {
                // Declared outside the try so the catch can pass the partly built text and the
                // channel being handled to Logger.Log.
                StringBuilder triggerchannelnames = null;
                ChannelInstance Channel = null;
                try
                {
                    // A blank trigger string, or a null or empty ChannelInstances, falls through
                    // to the empty string at the end instead of throwing.
                    if (ChannelTriggerIndexString.IsNullOrEmptyOrWhiteSpace() == false)
                    {

                        if (ChannelInstances != null && ChannelInstances.Count > 0)
                        {
                            triggerchannelnames = new StringBuilder();
                            // Reads the ChannelTriggerIndex property, so the string is parsed
                            // here, and a malformed entry throws a FormatException that the catch
                            // logs with the partial text.
                            foreach (var channelId in ChannelTriggerIndex)
                            {
                                // The collection is scanned again for each id, so the work grows
                                // with the number of ids times the number of channels; when
                                // several instances share an Id, only the first one is used.
                                Channel = ChannelInstances.FirstOrDefault(c => c.Id == channelId);
                                if (Channel != null)
                                {
                                    if (triggerchannelnames.Length > 0) triggerchannelnames.Append(",");
                                    var ingored = triggerchannelnames.Append(Channel.ToString());
                                }
                            }
                            // If none of the ids matched, the builder is still empty and an empty
                            // string is returned, the same result as the no-channel case.
                            return triggerchannelnames.ToString();
                        }
                    }

                    return "";
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, triggerchannelnames, Channel);
                    throw;
                }
            }
        }

        public virtual long? CharacterizationDisturbanceDirectionQuality
        {
            get
            {
                try
                {
                    return _characterizationDisturbanceDirectionQuality;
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
                    SetProperty(ref _characterizationDisturbanceDirectionQuality, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }


        }
        public virtual double? CharacterizationDuration
        {
            get
            {
                try
                {
                    return _characterizationDuration;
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
                    SetProperty(ref _characterizationDuration, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }


        }
        /// <summary>
        /// A flag only; nothing in this class filters on it or acts on it.
        /// </summary>
        public virtual bool Deleted
        {
            get
            {
                try
                {
                    return _deleted;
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
                    SetProperty(ref _deleted, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }
        }
        public virtual DisturbanceCategory DisturbanceCategory
        {
            get
            {
                try
                {
                    return _disturbanceCategory;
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
                    SetProperty(ref _disturbanceCategory, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }


        }
        public virtual long? ObservationAggregationSerial
        {
            get
            {
                try
                {
                    return _observationAggregationSerial;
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
                    SetProperty(ref _observationAggregationSerial, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }


        }
        public virtual string ObservationName
        {
            get
            {
                try
                {
                    return _observationName;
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
                    SetProperty(ref _observationName, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }
        }
        public virtual long? ObservationSerial
        {
            get
            {
                try
                {
                    return _observationSerial;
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
                    SetProperty(ref _observationSerial, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }


        }
        /// <summary>
        /// The constructor does not set this, so it holds DateTime's default value until something
        /// assigns it.
        /// </summary>
        public virtual DateTime TimeCreated
        {
            get
            {
                try
                {
                    return _timeCreated;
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
                    SetProperty(ref _timeCreated, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }
        }
        public virtual DateTime TimeStart
        {
            get
            {
                try
                {
                    return _timeStart;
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
                    SetProperty(ref _timeStart, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }
        }
        public virtual DateTime TimeEnd
        {
            get
            {
                try
                {
                    return _timeEnd;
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
                    SetProperty(ref _timeEnd, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }
        }
        /// <summary>
        /// Derived on each read as TimeEnd minus TimeStart, with no setter. A start of 10:00:00 and
        /// an end of 10:00:02.5 give 2.5 seconds; an end earlier than the start gives a negative
        /// TimeSpan rather than an error.
        /// </summary>
        public virtual TimeSpan Duration
        {
            get
            {
                try
                {
                    return TimeEnd.Subtract(TimeStart);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this);
                    throw;
                }
            }
        }
        /// <summary>
        /// Nullable, unlike TimeStart and TimeEnd, so an observation can exist without a trigger
        /// time.
        /// </summary>
        public virtual DateTime? TimeTriggered
        {
            get
            {
                try
                {
                    return _timeTriggered;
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
                    SetProperty(ref _timeTriggered, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }
        }
        public virtual TriggerMethod TriggerMethod
        {
            get
            {
                try
                {
                    return _triggerMethod;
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
                    SetProperty(ref _triggerMethod, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }

        }
        /// <summary>
        /// VoltageMin and VoltageMax are stored as given; nothing here checks that the minimum does
        /// not exceed the maximum.
        /// </summary>
        public virtual double VoltageMin
        {
            get
            {
                try
                {
                    return _voltageMin;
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
                    SetProperty(ref _voltageMin, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }
        }
        public virtual double VoltageMax
        {
            get
            {
                try
                {
                    return _voltageMax;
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
                    SetProperty(ref _voltageMax, value);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }

            }
        }
        /// <summary>
        /// The edit stamps are plain assignments with no SetProperty call, and nothing in this
        /// class fills them in.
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
        /// NotMapped tells Entity Framework to leave this property out of the model, so only
        /// DataSourceId is persisted and the framework does not populate this reference. It is also
        /// the only related-object property here that is not virtual.
        /// </summary>
        [NotMapped]
        public DataSource DataSource
        {
            get
            {
                try
                {
                    return _dataSource;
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
                    _dataSource = value;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }


            }

        }
        /// <summary>
        /// Virtual and mapped, unlike DataSource. Its setter stores the reference directly and does
        /// not update MonitorSettingsId.
        /// </summary>
        public virtual MonitorSetting MonitorSetting
        {
            get
            {
                try
                {
                    return _monitorSetting;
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
                    _monitorSetting = value;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }


            }

        }
        /// <summary>
        /// Replacing the collection stores the new reference without any change notification, so
        /// anything bound to the old collection keeps observing it.
        /// </summary>
        public virtual ObservableCollection<ChannelInstance> ChannelInstances
        {
            get
            {
                try
                {
                    return _channelInstances;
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
                    _channelInstances = value;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, value);
                    throw;
                }


            }

        }

        #endregion

        #region [ [ Methods ] ]

        #endregion



        // This method (default 'is by index' implementation) returns the validation
        // error message for the property with the given name, or the validation error
        // message that applies to the object as a whole (if the given name is null,
        // empty, or a non-public property name.)
        public override string this[string columnName]
        {
            // Returns null for every column name, so no property of an observation ever reports a
            // validation error through this indexer.
            get
            {
                try
                {
                    return null;
                }
                catch (Exception ex)
                {
                    Logger.Log(ex, this, columnName);
                    throw;
                }
            }
        }
    }
}
