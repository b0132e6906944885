using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;


namespace DraraLix.DataLayer.DataClasses
{
    /// <summary>
    /// DataClass representing the <see cref="Alarm"/>
    /// </summary>
    public partial class Alarm : BaseDataClass
    {
        #region [ Members ]

        /// <summary>
        /// Source Id for the <see cref="Alarm"/>
        /// </summary>
        private int _sourceId;

        /// <summary>
        /// Channel Id for the <see cref="Alarm"/>
        /// </summary>
        private int _channelId;

        /// <summary>
        /// Id for the <see cref="Alarm"/>
        /// </summary>
        private int _id;

        /// <summary>
        /// ActionId for the <see cref="Alarm"/>
        /// </summary>
        private string _actionId;

        /// <summary>
        /// Operator for the <see cref="Alarm"/>
        /// </summary>
        private string _operator;

        /// <summary>
        /// Value for the <see cref="Alarm"/>
        /// </summary>
        private double _value;

        /// <summary>
        /// Active for the <see cref="Alarm"/>
        /// </summary>
        private bool _isActive;

        /// <summary>
        /// LastEditor for the <see cref="Alarm"/>
        /// </summary>
        private string _lastEditor;

        /// <summary>
        /// LastEditDate For the <see cref="Alarm"/>
        /// </summary>
        private DateTime _lastEditDate;

        /// <summary>
        /// IsProcessed For the <see cref="Alarm"/>
        /// </summary>
        private bool _isProcessed;

        /// <summary>
        /// Source Entity Framework Navigation Property for <see cref="Alarm"/>
        /// </summary>
        private Source _source;

        /// <summary>
        /// Channel Entity Framework Navigation Property for <see cref="Alarm"/>
        /// </summary>
        private Channel _channel;

        /// <summary>
        /// Action Entity Framework Navigation Property for <see cref="Alarm"/>
        /// </summary>
        private Action _action;

        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Creates a new blank instance of <see cref="Alarm"/>
        /// </summary>
        public Alarm()
        {

        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Gets or sets the value for the <see cref="Alarm"/>
        /// </summary>
        public virtual int SourceId
        {
            get
            {
                return _sourceId;
            }
            set
            {
                SetProperty(ref _sourceId, value, "SourceId");
            }
        }

        /// <summary>
        /// Gets or sets the value for the <see cref="Alarm"/>
        /// </summary>
        public virtual int ChannelId
        {
            get
            {
                return _channelId;
            }
            set
            {
                SetProperty(ref _channelId, value, "ChannelId");
            }
        }

        /// <summary>
        /// Gets or sets the value for the <see cref="Alarm"/>
        /// </summary>
        public virtual int Id
        {
            get
            {
                return _id;
            }
            set
            {
                SetProperty(ref _id, value, "Id");
            }
        }

        /// <summary>
        /// Gets or sets the value for the <see cref="Alarm"/>
        /// </summary>
        public String ActionId
        {
            get
            {
                return _actionId;
            }
            set
            {
                SetProperty(ref _actionId, value, "ActionId");
            }
        }

        /// <summary>
        /// Gets or sets the value for the <see cref="Alarm"/>
        /// </summary>
        public String Operator
        {
            get
            {
                return _operator;
            }
            set
            {
                SetProperty(ref _operator, value, "Operator");
            }
        }

        /// <summary>
        /// Gets or sets the value for the <see cref="Alarm"/>
        /// </summary>
        public double Value
        {
            get
            {
                return _value;
            }
            set
            {
                SetProperty(ref _value, value, "Value");
            }
        }

        /// <summary>
        /// Gets or sets the value for the <see cref="Alarm"/>
        /// </summary>
        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                SetProperty(ref _isActive, value, "IsActive");
            }
        }

        /// <summary>
        /// Gets or sets the value for the <see cref="Alarm"/>
        /// </summary>
        public virtual String LastEditor
        {
            get
            {
                return _lastEditor;
            }
            set
            {
                _lastEditor = value;
            }
        }

        /// <summary>
        /// Unlike the properties above, this setter assigns the field directly, so changing
        /// LastEditDate raises no change notification through SetProperty.
        /// </summary>
        public virtual DateTime LastEditDate
        {
            get
            {
                return _lastEditDate;
            }
            set
            {
                _lastEditDate = value;
            }
        }

        /// <summary>
        /// IsProcessed is assigned directly, so setting it raises no change notification and is not
        /// routed through SetProperty.
        /// </summary>
        public bool IsProcessed
        {
            get
            {
                return _isProcessed;
            }
            set
            {
                _isProcessed = value;
            }
        }

        /// <summary>
        /// Gets or sets the Source Entity Framework Navigation Property for <see cref="Alarm"/>
        /// </summary>
        public virtual Source Source
        {
            get
            {
                return _source;
            }
            set
            {
                _source = value;
            }
        }

        /// <summary>
        /// Gets or sets the Channel Entity Framework Navigation Property for <see cref="Alarm"/>
        /// </summary>
        public virtual Channel Channel
        {
            get
            {
                return _channel;
            }
            set
            {
                _channel = value;
            }
        }

        /// <summary>
        /// Gets or sets the Action Entity Framework Navigation Property for <see cref="Alarm"/>
        /// </summary>
        public virtual Action Action
        {
            get
            {
                return _action;
            }
            set
            {
                _action = value;
            }
        }

        #endregion

        /// <summary>
        /// Indexer of the <see cref="BaseDataClass"/> used to validate
        /// the <see cref="BaseDataClass"/>
        /// </summary>
        /// <param name="columnName">Name of the Column</param>
        /// <returns>Error String</returns>
        public override string this[string columnName]
        {
            // Runs whenever a column is validated and returns null when the column has no error.
            get
            {
                string error = null;

                // Any earlier error for this column is dropped first, so _errors only ever holds
                // the result of the latest check and Add below cannot hit a duplicate key.
                if (_errors.ContainsKey(columnName))
                    _errors.Remove(columnName);

                switch (columnName)
                {
                    case "Id":
                        // A negative result from Bit.BitwiseDecoding is reported as a negative
                        // threshold and skips the Modbus branch.
                        if (Bit.BitwiseDecoding(this) < 0)
                            error = Resources.ModuleStrings.alarmValidateValueIsNegative;
                        else
                        {
                            // Source is checked for null first, so an alarm whose navigation
                            // property is not loaded never reaches GetSourceType.
                            if ((Source != null) &&
                                (Source.Type == SourceType.ModbusTcp ||
                                Source.Type == SourceType.ModbusRtu))
                            {
                                // This call is made only for ModbusTcp and ModbusRtu sources, and
                                // its return value is not used.
                                Bit.BitwiseDecoding(this);
                            }
                        }

                        break;

                    case "ActionId":
                        Source source = Source;
                        break;
                }

                // Only a non-empty message is stored, so a valid column leaves no entry in
                // _errors.
                if (!String.IsNullOrEmpty(error))
                    _errors.Add(columnName, error);

                // IsValid and Error are raised after _errors has been updated, so bound views read
                // the state that includes this column's result.
                RaisePropertyChanged(() => IsValid);
                RaisePropertyChanged(() => Error);

                return error;
            }
        }
    }
}
