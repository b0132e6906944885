using System;
using System.ComponentModel.DataAnnotations;

namespace DraraLix.DataLayer.DataClasses
{
    /// <summary>
    /// Represents a value read from a  source channel.
    /// </summary>
    public partial class RecordedValue : BaseDataClass
    {
        #region [ Members ]

        // Fields
        private DateTime m_timestamp;
        private int m_sourceId;
        private string m_sourceTag;
        private int m_channelId;
        private string m_channelTag;
        private string m_unit;
        private string m_value;
        private string m_deltaValue;

        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Initializes a new instance of the <see cref="RecordedValue"/> class.
        /// </summary>
        public RecordedValue()
        {
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Gets or sets the Timestamp.
        /// </summary>
        public DateTime Timestamp
        {
            get
            {
                return m_timestamp;
            }
            set
            {
                SetProperty(ref m_timestamp, value);
            }
        }

        /// <summary>
        /// Gets or sets the source id.
        /// </summary>
        public virtual int SourceId
        {
            get
            {
                return m_sourceId;
            }
            set
            {
                SetProperty(ref m_sourceId, value);
            }
        }

        /// <summary>
        /// Gets or sets the source tag.
        /// </summary>
        public virtual string SourceTag
        {
            get
            {
                return m_sourceTag;
            }
            set
            {
                SetProperty(ref m_sourceTag, value);
            }
        }

        /// <summary>
        /// Gets or sets the channel id.
        /// </summary>
        public virtual int ChannelId
        {
            get
            {
                return m_channelId;
            }
            set
            {
                SetProperty(ref m_channelId, value);
            }
        }

        /// <summary>
        /// Gets or sets the channel tag.
        /// </summary>
        public virtual string ChannelTag
        {
            get
            {
                return m_channelTag;
            }
            set
            {
                SetProperty(ref m_channelTag, value);
            }
        }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        public virtual string Unit
        {
            get
            {
                return m_unit;
            }
            set
            {
                SetProperty(ref m_unit, value);
            }
        }

        /// <summary>
        /// Gets or sets the Value read.
        /// </summary>
        public virtual string Value
        {
            get
            {
                return m_value;
            }
            set
            {
                // The reading is kept as a string, so any text is stored and no numeric form is
                // enforced.
                SetProperty(ref m_value, value);
            }
        }

        /// <summary>
        /// Gets or sets the delta calculated between the current and previous Value.
        /// </summary>
        public virtual string DeltaValue
        {
            get
            {
                return m_deltaValue;
            }
            set
            {
                SetProperty(ref m_deltaValue, value);
            }
        }

        #endregion

        #region [ Methods ]

        /// <summary>
        /// Gets the validation error message for the specified entity property.
        /// </summary>
        /// <returns>The validation error message for the entity property, if any; otherwise, <see langword="null"/>.</returns>
        public override string this[string columnName]
        {
            get
            {
                // The result is only returned; this class keeps no per-column error entries.
                string msg = null;

                // Only the ids, Unit and Value are checked; tags, DeltaValue and Timestamp always
                // pass.
                switch (columnName)
                {
                    case nameof(SourceId):
                        // A negative SourceId counts as missing; zero, the default, is accepted.
                        if (SourceId < 0)
                            msg = Resources.ModuleStrings.recordedValuesValidateSourceId1;

                        break;

                    case nameof(ChannelId):
                        // A negative ChannelId counts as missing; zero, the default, is accepted.
                        if (ChannelId < 0)
                            msg = Resources.ModuleStrings.recordedValuesValidateChannelId1;

                        break;

                    case nameof(Unit):
                        // Whitespace-only units are reported as missing, the same as null or
                        // empty.
                        if (Unit.IsNullOrWhiteSpace())
                            msg = Resources.ModuleStrings.recordedValuesValidateUnit1;

                        break;

                    case nameof(Value):
                        // A whitespace-only reading is reported as missing regardless of
                        // DeltaValue.
                        if (Value.IsNullOrWhiteSpace())
                            msg = Resources.ModuleStrings.recordedValuesValidateValue1;

                        break;
                }

                // IsValid is raised on each lookup so bound views recheck overall validity.
                RaisePropertyChanged(() => IsValid);

                return msg;
            }
        }
        #endregion

        /// <summary>
        /// The stored value, as the SCADA history names it (values are stored scaled).
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string ScaledValue
        {
            get { return Value; }
            set { Value = value; }
        }

        /// <summary>
        /// Row details the SCADA history copies into its gap rows and orders by; not stored.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int Quality { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string Message { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string Event { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string MessageString { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string TimeStamp { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool IsHex { get; set; }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int ChannelTypeId { get; set; }

        /// <summary>
        /// The historical power quality graph's names for the value as text and the channel type; a reading
        /// as recorded is significant, a gap filler the graph inserts is not. Not stored.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string ValueString { get { return Value; } set { Value = value; } }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public int MeasurementTypeId { get { return ChannelTypeId; } set { ChannelTypeId = value; } }

        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public bool Significant { get; set; } = true;
    }
}
