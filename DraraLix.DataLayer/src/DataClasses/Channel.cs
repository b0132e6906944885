/*
 * Holds one measurement point's configuration and runtime state as an Entity Framework entity that
 * also serves as a bindable object. Each property keeps its value in a private field, and its
 * setter goes through the inherited SetProperty or RaisePropertyChanged so bound views hear of
 * changes; every accessor tags any exception with member details and rethrows it. The int *Value
 * properties and the enum properties ChannelType, RegisterType, DataType and FactorDataType read
 * and write the same fields. Validation runs one property at a time through the string indexer,
 * which records messages in the inherited _errors map that IsValid counts, so a property only
 * counts against validity after the indexer has checked it.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;
using DraraLix.Utilities.Utilities;

namespace DraraLix.DataLayer.DataClasses
{
    /// <summary>
    /// A measurement point on a modbus or OPC server.
    /// </summary>
    public partial class Channel : BaseDataClass
    {
        /// <summary>
        /// Create a new instance of <see cref="Channel"/>.
        /// </summary>
        public Channel()
        {
            // Starts with an empty collection so code that adds alarms to a new Channel needs no
            // null check; the property has a public setter, so a caller or the data layer can
            // still replace the collection.
            Alarms = new ObservableCollection<Alarm>();
        }

        /// <summary>
        /// Backing fields for the properties below. _channelTypeValue, _registerTypeValue,
        /// _dataTypeValue and _factorDataTypeValue are each shared by an int property and an enum
        /// property, so writing through either one changes both.
        /// </summary>
        private int _sourceId;
        private int _id;
        private int _channelTypeValue;
        private string _description;
        private string _tag;
        private string _channelName;
        private Guid _unitId;
        private string _unitStr;
        private string _eclFunction;
        private string _opcItemPath;
        private string _calculation;
        private int _interval;
        private int _register;
        private int _registerTypeValue;
        private int _numberOfWords;
        private int _dataTypeValue;
        /// <summary>
        /// Null means no correction has been given; nothing in this class turns null into zero, so
        /// the two stay distinct.
        /// </summary>
        private decimal? _correction;
        private int _unitFactorRegister;
        private double _unitFactor;
        private int _factorDataTypeValue;
        private string _group;
        private bool _storeDelta;
        private double _lowerLimit;
        private double _upperLimit;
        private bool _isActive;
        private bool _isNew;
        private bool _isSelected;
        /// <summary>
        /// Two readings are kept apart: the latest one and the latest one that was stored. The
        /// setters only assign and notify, so callers decide when each is updated.
        /// </summary>
        private RecordedValue _lastRecordedValue;
        private RecordedValue _lastStoredRecordedValue;

        /// <summary>
        /// The reference to the <see cref="Source"/> that the <see cref="Channel"/> is measuring on.
        /// </summary>
        public virtual int SourceId
        {
            // The try block around a plain field read mirrors the setter: any exception is tagged
            // with this instance by AddMemberInformation and rethrown with a bare throw, which
            // keeps the original stack trace. Every accessor in this class follows the same
            // pattern.
            get
            {
                try
                {
                    return _sourceId;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // SetProperty gets the field by reference and the property name as a string,
                    // so the string must be kept in step if the property is renamed. The setter's
                    // catch also passes the new value to AddMemberInformation, so it shows up with
                    // any failure.
                    SetProperty(ref _sourceId, value, "SourceId");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// The ID.
        /// </summary>
        public virtual int Id
        {
            get
            {
                try
                {
                    return _id;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // Id is also checked by the indexer's "Id" rule, which for Modbus sources
                    // bounds it by the source's register count.
                    SetProperty(ref _id, value, "Id");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// The channel's numeric type.
        /// </summary>
        public virtual int ChannelTypeValue
        {
            get
            {
                try
                {
                    return _channelTypeValue;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // Writes the same field that ChannelType casts; the change is announced under
                    // the name ChannelTypeValue only, so views bound to ChannelType are not told.
                    SetProperty(ref _channelTypeValue, value, "ChannelTypeValue");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// The <see cref="Channel"/>'s type.
        /// </summary>
        public virtual ChannelTypes ChannelType
        {
            get
            {
                try
                {
                    // A plain cast: a stored number with no matching ChannelTypes member comes
                    // back as that number without error.
                    return (ChannelTypes)_channelTypeValue;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }

            set
            {
                try
                {
                    // Returning early on an equal value keeps bound views from hearing of a change
                    // that did not happen. The notification goes out only for ChannelType, not for
                    // ChannelTypeValue, though both read this field.
                    if (_channelTypeValue == (int)value) return;
                    _channelTypeValue = (int)value;
                    RaisePropertyChanged(() => ChannelType);
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// A unique tag that identifies the channel.
        /// </summary>
        [StringLength(50)]
        [Index("ChannelTagIndex", IsUnique = true)]
        public virtual string Tag
        {
            get
            {
                try
                {
                    return _tag;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // The Index attribute above makes the database reject a second Channel with
                    // the same tag when changes are saved. This setter does not look for
                    // duplicates, and the indexer only rejects a null or empty tag.
                    SetProperty(ref _tag, value, "Tag");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// A descriptive name of the <see cref="Channel"/>
        /// </summary>
        [StringLength(50)]
        public virtual string ChannelName
        {
            get
            {
                try
                {
                    return _channelName;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    SetProperty(ref _channelName, value, "Name");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// A source defined group that this <see cref="Channel"/> is suppose to belong to.
        /// </summary>
        /// <remarks>
        /// Default = "Other"
        /// </remarks>
        [StringLength(50)]
        [DefaultValue("Other")]
        public virtual string Group
        {
            get
            {
                try
                {
                    // The DefaultValue attribute above is metadata only and does not assign the
                    // field, so a new Channel returns null here until Group is set.
                    return _group;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    SetProperty(ref _group, value, "Group");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// A more complete description of what the <see cref="Channel"/> measures.
        /// </summary>
        [StringLength(250)]
        public virtual string Description
        {
            get
            {
                try
                {
                    return _description;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // The 250 character limit comes from the StringLength attribute on the
                    // property; this setter neither cuts nor checks the length.
                    SetProperty(ref _description, value, "Description");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Reference to the <see cref="Channel"/>'s unit.
        /// </summary>
        public virtual Guid UnitId
        {
            get
            {
                try
                {
                    return _unitId;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // Unit and Unit.DeltaAllowed are announced after every assignment, whatever
                    // SetProperty decides, so views bound through the Unit navigation property
                    // refresh when the id changes. The Unit object itself is not reloaded or
                    // reassigned here.
                    SetProperty(ref _unitId, value, "UnitId");
                    RaisePropertyChanged(() => Unit);
                    RaisePropertyChanged(() => Unit.DeltaAllowed);
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Unit string for unit not in database.
        /// </summary>
        [StringLength(50)]
        [Obsolete()]
        public virtual string UnitStr
        {
            // Marked Obsolete, so code that reads or writes this property gets a compiler warning;
            // the getter and setter work like the others.
            get
            {
                try
                {
                    return _unitStr;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    SetProperty(ref _unitStr, value, "UnitStr");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Function name that can be referenced in code.
        /// </summary>
        [StringLength(100)]
        public string EclFunction
        {
            get
            {
                try
                {
                    // Unlike the properties around it, EclFunction is not virtual, so a derived
                    // type cannot override it.
                    return _eclFunction;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    SetProperty(ref _eclFunction, value, "EclFunction");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// A specific path to the OPC data item to collect data on.
        /// </summary>
        [StringLength(250)]
        public virtual string OpcItemPath
        {
            get
            {
                try
                {
                    return _opcItemPath;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // An active channel on an OPC source must have this set; the indexer's
                    // "IsActive" rule reports an empty path.
                    SetProperty(ref _opcItemPath, value, "OpcItemPath");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// An optional calculation that is done on the measurements before storing or sending it to other devices/destinations.
        /// </summary>
        /// <remarks>The calculation is done right after the data has been collected and before it is stored in a output destination.</remarks>
        public virtual string Calculation
        {
            get
            {
                try
                {
                    return _calculation;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // Stored as text with no length attribute, and it is not parsed or checked in
                    // this class.
                    SetProperty(ref _calculation, value, "Calculation");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// The interval in milliseconds that the <see cref="Channel"/> should be measured. 
        /// </summary>
        public virtual int Interval
        {
            get
            {
                try
                {
                    return _interval;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // No range is enforced here or in the indexer, so zero or a negative interval
                    // is accepted as given.
                    SetProperty(ref _interval, value, "Interval");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// The numeric register type.
        /// </summary>
        public virtual int RegisterTypeValue
        {
            get
            {
                try
                {
                    return _registerTypeValue;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    SetProperty(ref _registerTypeValue, value, "RegisterTypeValue");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// The modbus register maintype.
        /// </summary>
        public virtual RegisterTypes RegisterType
        {
            get
            {
                try
                {
                    // Same cast rule as ChannelType; this is the value the NumberOfWords rule
                    // compares against.
                    return (RegisterTypes)_registerTypeValue;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }

            set
            {
                try
                {
                    // As with ChannelType, only the RegisterType name is raised. Changing the
                    // register type does not rerun the NumberOfWords rule, so a word-count message
                    // can stay stale until that rule is asked for again.
                    if (_registerTypeValue == (int)value) return;
                    _registerTypeValue = (int)value;
                    RaisePropertyChanged(() => RegisterType);
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// The modbus register address where the measurement is located.
        /// </summary>
        public virtual int Register
        {
            get
            {
                try
                {
                    return _register;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // The indexer has no case for Register, so any address is accepted here.
                    SetProperty(ref _register, value, "Register");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// The number of modbus registers/words to collect.
        /// </summary>
        public virtual int NumberOfWords
        {
            get
            {
                try
                {
                    return _numberOfWords;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // Its allowed range depends on the register type and the source type, checked
                    // in the indexer's NumberOfWords case: 1 to 4 for holding and input registers,
                    // 1 to 32 for single-bit holding registers.
                    SetProperty(ref _numberOfWords, value, "NumberOfWords");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// The numeric datatype.
        /// </summary>
        public virtual int DataTypeValue
        {
            get
            {
                try
                {
                    return _dataTypeValue;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // Writes the field that DataType and IsBool read; only DataTypeValue is
                    // announced, so views showing DataType or IsBool are not told.
                    SetProperty(ref _dataTypeValue, value, "DataTypeValue");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// The <see cref="Channel"/>'s data type.
        /// </summary>
        public virtual ModbusDataTypes DataType
        {
            get
            {
                try
                {
                    // The enum view of _dataTypeValue; IsBool reads this to decide whether the
                    // channel holds a bit.
                    return (ModbusDataTypes)_dataTypeValue;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }

            set
            {
                try
                {
                    // Same early return and single notification as the other enum setters.
                    if (_dataTypeValue == (int)value) return;
                    _dataTypeValue = (int)value;
                    RaisePropertyChanged(() => DataType);
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// A correction factor (y = ax + b) that is done to the data read where b is the correction factor.
        /// </summary>
        public virtual decimal? Correction
        {
            get
            {
                try
                {
                    return _correction;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    SetProperty(ref _correction, value, "Correction");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// The register where a correction factor is supplied.
        /// </summary>
        public virtual int UnitFactorRegister
        {
            get
            {
                try
                {
                    return _unitFactorRegister;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // Not checked by the indexer, and nothing in this class ties it to UnitFactor;
                    // both are kept as given.
                    SetProperty(ref _unitFactorRegister, value, "UnitFactorRegister");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// The correction factor.
        /// </summary>
        public virtual double UnitFactor
        {
            get
            {
                try
                {
                    return _unitFactor;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // IsScaled reads this value: both 0 and 1 count as no scaling.
                    SetProperty(ref _unitFactor, value, "UnitFactor");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// The numeric data type of <see cref="UnitFactor"/>.
        /// </summary>
        public virtual int FactorDataTypeValue
        {
            get
            {
                try
                {
                    return _factorDataTypeValue;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // Shares its field with FactorDataType; neither is validated against DataType
                    // or against UnitFactor.
                    SetProperty(ref _factorDataTypeValue, value, "FactorDataTypeValue");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// The <see cref="Channel"/>'s correction factor data type.
        /// </summary>
        public virtual ModbusDataTypes FactorDataType
        {
            get
            {
                try
                {
                    // The enum view of _factorDataTypeValue, a cast with no range check like the
                    // other enum properties.
                    return (ModbusDataTypes)_factorDataTypeValue;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }

            set
            {
                try
                {
                    // Same early return and single notification as the other enum setters.
                    if (_factorDataTypeValue == (int)value) return;
                    _factorDataTypeValue = (int)value;
                    RaisePropertyChanged(() => FactorDataType);
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Option to only store data if the data have modified since last storing it. 
        /// </summary>
        /// <remarks>
        /// It is also possible to specify a delta in the <see cref="Unit"/> that the <see cref="Channel"/> is using.
        /// </remarks>
        public virtual bool StoreDelta
        {
            get
            {
                try
                {
                    return _storeDelta;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    SetProperty(ref _storeDelta, value, "StoreDelta");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// The lower limit to send event when <see cref="Channel"/> goes below.
        /// </summary>
        public virtual double LowerLimit
        {
            get
            {
                try
                {
                    return _lowerLimit;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // The setters do not compare LowerLimit with UpperLimit and the indexer has no
                    // case for either, so a lower limit above the upper one is accepted.
                    SetProperty(ref _lowerLimit, value, "LowerLimit");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// The upper limit to send an event when <see cref="Channel"/> goes above.
        /// </summary>
        public virtual double UpperLimit
        {
            get
            {
                try
                {
                    return _upperLimit;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    SetProperty(ref _upperLimit, value, "UpperLimit");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Checked when <see cref="Channel"/> is configured and active.
        /// </summary>
        public virtual bool IsActive
        {
            get
            {
                try
                {
                    return _isActive;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // Turning this on makes the "IsActive" validation rule require an item path on
                    // OPC sources; that rule runs only when the indexer is asked for "IsActive".
                    SetProperty(ref _isActive, value, "IsActive");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Last recorded value.
        /// </summary>
        public virtual RecordedValue LastRecordedValue
        {
            get
            {
                try
                {
                    return _lastRecordedValue;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // Holds whatever object is assigned; this setter neither compares it with
                    // LastStoredRecordedValue nor updates that property.
                    SetProperty(ref _lastRecordedValue, value, "LastRecordedValue");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Last recorded value that has been stored.
        /// </summary>
        public virtual RecordedValue LastStoredRecordedValue
        {
            get
            {
                try
                {
                    return _lastStoredRecordedValue;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // Assigned separately from LastRecordedValue; nothing in this class copies one
                    // into the other.
                    SetProperty(ref _lastStoredRecordedValue, value, "LastStoredRecordedValue");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }
        /// <summary>
        /// Checked when the <see cref="Channel"/> is new.
        /// </summary>
        public virtual bool IsNew
        {
            get
            {
                try
                {
                    return _isNew;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    // No validation rule or other member of this class reads IsNew or IsSelected;
                    // their meaning rests with callers.
                    SetProperty(ref _isNew, value, "IsNew");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Checked for channel to be selected and should to bulkchanges on the channel.
        /// </summary>
        public virtual bool IsSelected
        {
            get
            {
                try
                {
                    return _isSelected;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
            set
            {
                try
                {
                    SetProperty(ref _isSelected, value, "IsSelected");
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets whether the <see cref="Channel"/> is valid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                try
                {
                    // Counts only the messages the indexer has recorded, so a Channel whose
                    // properties were never validated through the indexer reports true here even
                    // with, for example, an empty Tag.
                    return _errors.Count == 0;
                }
                catch (Exception ex)
                {
                    ex.AddMemberInformation(this);
                    throw;
                }
            }
        }

        /// <summary>
        /// The next time the <see cref="Channel"/> should be measured - ad hoc.
        /// </summary>
        public virtual DateTime NextCollectTime { get; set; }

        /// <summary>
        /// The username used when last editing the <see cref="Channel"/>.
        /// </summary>
        public virtual string LastEditor { get; set; }

        /// <summary>
        /// The date when last editing the <see cref="Channel"/>.
        /// </summary>
        public virtual DateTime LastEditDate { get; set; }

        /// <summary>
        /// The database <see cref="DataLayer.DataClasses.Source"/>.
        /// </summary>
        public virtual Source Source { get; set; }

        /// <summary>
        /// The database <see cref="DataLayer.DataClasses.Unit"/>.
        /// </summary>
        public virtual Unit Unit { get; set; }

        /// <summary>
        /// The database <see cref="DataLayer.DataClasses.Alarm"/>.
        /// </summary>
        public virtual ObservableCollection<Alarm> Alarms { get; set; }

        /// <summary>
        /// Overrides to ToString() to return the Tag of the <see cref="Channel"/>, prefixed with the source name when it does not already start with it.
        /// </summary>
        /// <returns>A <see cref="System.String"/> representation of the tag.</returns>
        public override string ToString()
        {
            try
            {
                // The source name is added as a prefix only when the tag does not already start
                // with it. Tag "Pump1" on source "PLC" gives "PLC - Pump1", while "PLC-Pump1"
                // stays as it is. A new channel without a tag or a source shows what it has.
                return Tag == null || Source?.Tag == null || Tag.StartsWith(Source.Tag) ?
                    Tag ?? string.Empty :
                    $"{Source.Tag} - {Tag}";
            }
            catch (Exception ex)
            {
                ex.AddMemberInformation(this);
                throw;
            }
        }

        /// <summary>
        /// Defines the indexer to determine what properties of the <see cref="Channel"/> that should be validated. 
        /// </summary>
        public override string this[string columnName]
        {
            // Given a property name, each call clears the previous message for that name, runs
            // that property's rule, stores any new message and raises IsValid and Error. A name
            // with no case below clears any stored message and returns null.
            get
            {
                string validationResult = default(string);
                try
                {
                    validationResult = null;

                    // Reset any Errors already recorded for given property
                    if (_errors.ContainsKey(columnName))
                    {
                        // Removing first means a property that has become valid loses its old
                        // message, and the Add at the end never meets a key that is already
                        // present.
                        bool blah = _errors.Remove(columnName);

                    }

                    // Each case sets validationResult for its own property only. Rules that look
                    // at the source give no error while Source is null, because the "Source" case
                    // reports that on its own.
                    switch (columnName)
                    {
                        case "Id":
                            // A negative id fails for every source type. For Modbus TCP or RTU
                            // sources zero also fails, and so does any id above the source's
                            // NumberOfRegisters: with 100 registers, Id 0 gives
                            // channelValidateId2, Id 150 gives channelValidateId3, and Id -1 gives
                            // channelValidateId4 from this first test.
                            if (Id < 0) validationResult = Resources.ModuleStrings.channelValidateId4;
                            else if (Source != null && (Source.Type == SourceType.ModbusTcp || Source.Type == SourceType.ModbusRtu))
                            {
                                if (Id <= 0) validationResult = Resources.ModuleStrings.channelValidateId2;
                                // Source was checked for null on entry to this branch, so the
                                // null-conditional here always reaches NumberOfRegisters.
                                if (Id > Source?.NumberOfRegisters) validationResult = Resources.ModuleStrings.channelValidateId3;
                            }
                            break;
                        case "Source":
                            // Only this rule reports a missing Source; the other rules that read
                            // the source skip their checks instead.
                            if (Source == null) validationResult = Resources.ModuleStrings.channelValidateSource1;
                            break;
                        case "Tag":
                            // Only null or empty fails, so a tag of spaces passes; uniqueness is
                            // left to the database index on Tag.
                            if (string.IsNullOrEmpty(Tag)) validationResult = Resources.ModuleStrings.channelValidateTag1;
                            break;
                        case "UnitId":
                            if (UnitId == Guid.Empty) validationResult = Resources.ModuleStrings.channelValidateUnit1;
                            break;
                        case "NumberOfWords":
                            // Without a Source none of these checks apply; the "Source" case
                            // reports the missing source. The non-short-circuit | still
                            // evaluates both comparisons.
                            if (Source?.Type == SourceType.ModbusRtu | Source?.Type == SourceType.ModbusTcp)
                            {
                                // Holding registers allow 1 to 4 words, so NumberOfWords 5 returns
                                // channelValidateRegisterModbus. The break leaves the whole
                                // switch, so no later test runs once one fails.
                                if (RegisterType == RegisterTypes.HoldingRegister)
                                {
                                    if (NumberOfWords < 1 | NumberOfWords > 4)
                                    {
                                        validationResult = Resources.ModuleStrings.channelValidateRegisterModbus;
                                        break;
                                    }
                                }
                            }
                            if (Source?.Type == SourceType.ModbusRtu | Source?.Type == SourceType.ModbusTcp)
                            {
                                // Single-bit holding registers allow 1 to 32 words: 20 passes,
                                // while 0 or 33 returns channelValidateRegisterModbusSingleBit.
                                if (RegisterType == RegisterTypes.HoldingRegisterSingleBit)
                                {
                                    if (NumberOfWords < 1 | NumberOfWords > 32)
                                    {
                                        validationResult = Resources.ModuleStrings.channelValidateRegisterModbusSingleBit;
                                        break;
                                    }
                                }
                            }
                            if (Source?.Type == SourceType.ModbusRtu | Source?.Type == SourceType.ModbusTcp)
                            {
                                // Input registers use the same 1 to 4 range and the same message
                                // as holding registers.
                                if (RegisterType == RegisterTypes.InputRegister)
                                {
                                    if (NumberOfWords < 1 | NumberOfWords > 4)
                                    {
                                        validationResult = Resources.ModuleStrings.channelValidateRegisterModbus;
                                        break;
                                    }
                                }
                            }
                            // The | operator binds tighter than &&, so this reads as: a TCP or RTU
                            // source, register type OpcValue and a word count other than 1. On an
                            // OPC source this test never fires, and register types not tested
                            // above get no word-count rule.
                            if (Source?.Type == SourceType.ModbusRtu | Source?.Type == SourceType.ModbusTcp && RegisterType == RegisterTypes.OpcValue && NumberOfWords != 1)
                            {
                                validationResult = Resources.ModuleStrings.channelValidateRegisterOpc;
                            }
                            break;
                        case "IsActive":
                            // Only an active channel is checked, so an inactive OPC channel is
                            // accepted without an item path.
                            if (IsActive)
                            {
                                // Without a Source this check does not apply.
                                if (Source?.Type == SourceType.Opc)
                                {
                                    if (string.IsNullOrEmpty(OpcItemPath))
                                    {
                                        validationResult = Resources.ModuleStrings.channelValidateOpcItemPath;
                                    }
                                }
                            }
                            break;
                    }

                    // if there is an error, then add it to the list of errors
                    if (string.IsNullOrEmpty(validationResult) == false)
                    {
                        // Only non-empty messages are recorded, so IsValid turns false as soon as
                        // any one property holds a message.
                        _errors.Add(columnName, validationResult);
                    }
                    // Raised after every lookup, whether or not anything changed, so views bound
                    // to IsValid or Error read them again.
                    RaisePropertyChanged(() => IsValid);
                    RaisePropertyChanged(() => Error);
                    return validationResult;
                }
                catch (Exception ex)
                {
                    // The column name and the partial result are attached to the exception before
                    // it is rethrown.
                    ex.AddMemberInformation(this, columnName, validationResult);
                    throw;
                }
            }
        }

        /// <summary>
        /// True when the channel's readings are multiplied by a unit factor.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool IsScaled
        {
            // Exact comparisons: UnitFactor 1 or 0 means unscaled, while 0.1, 2 or even 1.0000001
            // counts as scaled. Zero counts as unscaled rather than as a factor that would zero
            // every reading.
            get { return UnitFactor != 0 && UnitFactor != 1; }
        }

        /// <summary>
        /// The colour the SCADA history draws the channel in; not stored.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public System.Drawing.Color OutputColor { get; set; }

        /// <summary>
        /// True for bit channels (a coil or a single bit of a register).
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool IsBool
        {
            // The range test relies on the enum's numeric order: every member whose value lies
            // from SingleBit1 to SingleBit32 counts as a bit channel, along with Bit. Only
            // DataType is read here, not FactorDataType.
            get { return DataType == ModbusDataTypes.Bit || (DataType >= ModbusDataTypes.SingleBit1 && DataType <= ModbusDataTypes.SingleBit32); }
        }
    }
}
