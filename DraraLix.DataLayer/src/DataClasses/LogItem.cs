/*
 * Holds one log entry: a timestamp, the class and function that wrote it, a message, and
 * acknowledgement details. Category and level are stored as integers, and each is also exposed as
 * an enum view over the same field. The Message setter truncates text so that it fits the
 * 250-character column. The indexer validates Id and AcknowledgedBy.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace DraraLix.DataLayer.DataClasses
{
    public partial class LogItem : BaseDataClass
    {
        private int _id;
        private DateTime _timestamp;
        /// <summary>
        /// Backs both CategoryValue and Category; _levelValue does the same for LevelValue and
        /// Level.
        /// </summary>
        private int _categoryValue;
        private string _class;
        private string _function;
        private int _levelValue;
        private string _message;
        private string _acknowledgedBy;
        private DateTime? _acknowledgedDate;
        private bool _isAcknowledged;

        public LogItem()
        {

        }

        #region Database Fields
        public virtual int Id
        {
            get { return _id; }
            set { SetProperty(ref _id, value); }
        }

        public virtual DateTime Timestamp
        {
            get { return _timestamp; }
            set { SetProperty(ref _timestamp, value); }
        }

        public virtual int CategoryValue
        {
            get { return _categoryValue; }
            set { SetProperty(ref _categoryValue, value); }
        }

        public virtual LogCategory Category
        {
            // The cast accepts any stored integer, including one that matches no named LogCategory
            // member.
            get { return (LogCategory) _categoryValue; }
            set
            {
                // Returns early when the value is unchanged, so no notification is raised.
                if (_categoryValue == (int)value)
                    return;

                _categoryValue = (int) value;
                RaisePropertyChanged(() => Category);
            }
        }

        [StringLength(250)]
        public virtual string Class
        {
            get { return _class; }
            set { SetProperty(ref _class, value); }
        }

        [StringLength(250)]
        public virtual string Function
        {
            get { return _function; }
            set { SetProperty(ref _function, value); }
        }

        public virtual int LevelValue
        {
            get { return _levelValue; }
            set { SetProperty(ref _levelValue, value); }
        }

        public virtual LogLevel Level
        {
            get { return (LogLevel) _levelValue; }
            set
            {
                if (_levelValue == (int)value)
                    return;

                _levelValue = (int)value;
                RaisePropertyChanged(() => Level);
            }
        }

        [StringLength(250)]
        public virtual string Message
        {
            get { return _message; }
            set
            {
                // This comparison comes first, so assigning null when the message is already null
                // returns early. A null that differs from the current value is stored as is.
                if (_message == value)
                    return;

                // Truncation happens after the equality check. Assigning the same 300-character
                // string twice therefore stores its first 250 characters both times and raises
                // Message both times, because the stored text never equals the incoming value.
                if (value != null && value.Length > 250)
                    _message = value.Substring(0, 250);
                else
                    _message = value;

                RaisePropertyChanged(() => Message);
            }
        }

        [StringLength(50)]
        public virtual string AcknowledgedBy
        {
            get { return _acknowledgedBy; }
            set { SetProperty(ref _acknowledgedBy, value); }
        }

        public virtual DateTime? AcknowledgedDate
        {
            get { return _acknowledgedDate; }
            set { SetProperty(ref _acknowledgedDate, value); }
        }

        public virtual bool IsAcknowledged
        {
            get { return _isAcknowledged; }
            // Assigned directly, without SetProperty, so no change notification is raised.
            set { _isAcknowledged = value; }
        }
        #endregion

        /// <summary>
        /// Unlike Screen, this indexer returns its message without recording it in _errors.
        /// </summary>
        public override string this[string columnName]
        {
            get
            {
                string result = null;
                switch (columnName)
                {
                    case ("Id"):
                        // Only negative values fail, so an Id of 0 is accepted.
                        if (Id < 0)
                            result = "Id field is required or the Id is not positive!";
                        break;
                    case ("AcknowledgedBy"):
                        // Fails whenever no acknowledger is set, which includes any entry that has
                        // not been acknowledged yet.
                        if (string.IsNullOrEmpty(AcknowledgedBy))
                            result = "AcknowledgedBy field is required!";
                        break;
                }

                RaisePropertyChanged(() => IsValid);
                return result;
            }
        }
    }
}
