using System;
using System.ComponentModel.DataAnnotations;

namespace DraraLix.DataLayer.DataClasses
{
    /// <summary>
    /// Represents a command that can be created to be executed in periodically basis by the Console Application.
    /// </summary>
    public partial class Command : BaseDataClass
    {
        #region [ Members ]

        // Fields
        private int m_id;
        private DateTime m_timestamp;
        private string m_executeCommand;
        private string m_param1;
        private string m_param2;
        private string m_param3;
        private DateTime? m_processTime;

        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Initializes a new instance of the <see cref="Command"/> class.
        /// </summary>
        public Command()
        {

        }

        #endregion


        #region [ Properties ]

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        public virtual int Id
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
        /// Gets or sets the timestamp.
        /// </summary>
        public virtual DateTime Timestamp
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
        /// Gets or sets the execute command.
        /// </summary>
        [StringLength(250)]
        public virtual string ExecuteCommand
        {
            get
            {
                return m_executeCommand;
            }
            set
            {
                SetProperty(ref m_executeCommand, value);
            }
        }

        /// <summary>
        /// Gets or sets the param1.
        /// </summary>
        [StringLength(250)]
        public virtual string Param1
        {
            get
            {
                return m_param1;
            }
            set
            {
                SetProperty(ref m_param1, value);
            }
        }

        /// <summary>
        /// Gets or sets the param2.
        /// </summary>
        [StringLength(250)]
        public virtual string Param2
        {
            get
            {
                return m_param2;
            }
            set
            {
                SetProperty(ref m_param2, value);
            }
        }

        /// <summary>
        /// Gets or sets the param3.
        /// </summary>
        [StringLength(250)]
        public virtual string Param3
        {
            get
            {
                return m_param3;
            }
            set
            {
                SetProperty(ref m_param3, value);
            }
        }

        /// <summary>
        /// Gets or sets the time when the command was processed.
        /// </summary>
        public DateTime? ProcessTime
        {
            // ProcessTime is nullable; a null value is how this class represents a command not yet
            // processed.
            get
            {
                return m_processTime;
            }
            set
            {
                SetProperty(ref m_processTime, value);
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

                // Only Id and ExecuteCommand are checked; timestamps and parameters never produce
                // a message.
                switch (columnName)
                {
                    case nameof(Id):
                        // Only a negative Id is reported, so the default of zero on a new command
                        // passes.
                        if (Id < 0)
                            msg = Resources.ModuleStrings.commandValidateId1;

                        break;

                    case nameof(ExecuteCommand):
                        // A command text made only of whitespace is reported as missing, the same
                        // as null or empty.
                        if (ExecuteCommand.IsNullOrWhiteSpace())
                            msg = Resources.ModuleStrings.commandValidateExecuteCommand1;

                        break;
                }

                // IsValid is re-raised on every lookup, whether or not a message was produced.
                RaisePropertyChanged(() => IsValid);

                return msg;
            }
        }
        #endregion
    }
}
