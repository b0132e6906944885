using System;
using System.ComponentModel.DataAnnotations;

namespace DraraLix.DataLayer.DataClasses
{
    /// <summary>
    /// Represents a recovery that is processed by DraraLix.Recovery.exe.
    /// </summary>
    public partial class Recovery : BaseDataClass
    {
        #region [ Members ]

        // Fields
        private Guid m_id;
        private DateTime m_timestamp;
        private int m_sourceId;
        private int m_channelId;
        private DateTime m_startDate;
        private DateTime m_endDate;
        private DateTime? m_processTime;
        private Source m_source;
        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Initializes a new instance of the <see cref="Recovery"/> class.
        /// </summary>
        public Recovery()
        {
            // Every new instance gets a fresh Guid here, so the Id check below fails only if Id is
            // later set to Guid.Empty.
            Id = Guid.NewGuid();
        }

        #endregion


        #region [ Properties ]

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public virtual Guid Id
        {
            get
            {
                return m_id;
            }
            set
            {
                SetProperty(ref m_id, value);
            }
        }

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
        /// Gets or sets the source Id.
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
        /// Gets or sets the start date.
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                return m_startDate;
            }
            set
            {
                SetProperty(ref m_startDate, value);
            }
        }

        /// <summary>
        /// Gets or sets the end date 
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                return m_endDate;
            }
            set
            {
                SetProperty(ref m_endDate, value);
            }
        }

        /// <summary>
        /// Gets or sets the time when the recovery was processed.
        /// </summary>
        public DateTime? ProcessTime
        {
            get
            {
                return m_processTime;
            }
            set
            {
                SetProperty(ref m_processTime, value);
            }
        }

        /// <summary>
        /// Gets or sets the data source.
        /// </summary>
        public virtual Source Source
        {
            get
            {
                return m_source;
            }
            set
            {
                // Source is assigned without SetProperty, so replacing it raises no change
                // notification, unlike SourceId.
                m_source = value;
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
                string msg = null;

                // Only Id and SourceId are validated; ChannelId and the date range are never
                // checked here.
                switch (columnName)
                {
                    case nameof(Id):
                        // Guid.Empty is treated as a missing id.
                        if (Id == Guid.Empty)
                            msg = Resources.ModuleStrings.recoveryValidateId1;

                        break;

                    case nameof(SourceId):
                        // Only a negative SourceId is flagged; zero, the default for a new
                        // instance, is accepted.
                        if (SourceId < 0)
                            msg = Resources.ModuleStrings.recoveryValidateSourceId1;

                        break;
                }

                // Validity is re-announced on each lookup so bound views pick up the latest
                // result.
                RaisePropertyChanged(() => IsValid);

                return msg;
            }
        }
        #endregion
    }
}
