using System;
using System.ComponentModel.DataAnnotations;

namespace DraraLix.DataLayer.DataClasses
{
    /// <summary>
    /// Represents a history value read from a  source channel.
    /// </summary>
    public class RecordedValueHistory : BaseDataClass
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
        /// Initializes a new instance of the <see cref="RecordedValueHistory"/> class.
        /// </summary>
        public RecordedValueHistory()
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
                // Value and DeltaValue are held as strings, so a reading is stored exactly as
                // given without numeric conversion.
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
                // No entries are stored or cleared here; the returned message alone carries the
                // result for each column.
                string msg = null;

                // SourceTag, ChannelTag, DeltaValue and Timestamp are never validated; only the
                // ids, Unit and Value are checked.
                switch (columnName)
                {
                    case nameof(SourceId):
                        // A negative SourceId is reported as missing; zero, the default, passes.
                        if (SourceId < 0)
                            msg = Resources.ModuleStrings.recordedValuesHistoryValidateSourceId1;

                        break;

                    case nameof(ChannelId):
                        // A negative ChannelId is reported as missing; zero, the default, passes.
                        if (ChannelId < 0)
                            msg = Resources.ModuleStrings.recordedValuesHistoryValidateChannelId1;

                        break;

                    case nameof(Unit):
                        // A unit of only whitespace is reported as missing, as is null or empty.
                        if (Unit.IsNullOrWhiteSpace())
                            msg = Resources.ModuleStrings.recordedValuesHistoryValidateUnit1;

                        break;

                    case nameof(Value):
                        // A value of only whitespace is reported as missing, so a blank reading
                        // fails even if DeltaValue is filled.
                        if (Value.IsNullOrWhiteSpace())
                            msg = Resources.ModuleStrings.recordedValuesHistoryValidateValue1;

                        break;
                }

                // IsValid is raised after every check so bound views re-evaluate, even for columns
                // not handled above.
                RaisePropertyChanged(() => IsValid);

                return msg;
            }
        }

        #endregion
    }
}
