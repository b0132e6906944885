using System.ComponentModel.DataAnnotations;

namespace DraraLix.DataLayer.DataClasses
{
    /// <summary>
    /// One step of an <see cref="Action"/>: an e-mail to send, or a Modbus register to write over
    /// TCP (address and port) or RTU (a serial port), or a Smartcontrol command.
    /// </summary>
    public partial class ActionLine : BaseDataClass
    {
        #region [ Members ]
        private int _id;
        private int _actionId;
        private int _position;
        private ActionTypes _type;
        /// <summary>
        /// A new line starts active, before any value is loaded or set; every other field starts at
        /// its type's default.
        /// </summary>
        private bool _isActive = true;
        private string _sender;
        private string _recipients;
        private string _subject;
        private string _body;
        private string _ipAddress;
        private int _port;
        /// <summary>
        /// Nullable, so a line that uses no serial port holds no id here, while Port, Slave and the
        /// other int fields always hold a number, 0 by default.
        /// </summary>
        private System.Guid? _serialPortId;
        private int _slave;
        private RegisterTypes _registerType;
        private int _register;
        private int _registerCount;
        private int _code;
        private double _deviation;
        private bool _writeChanges;
        private int _timeout;
        #endregion

        #region [ Properties ]
        /// <summary>
        /// Key of the table; ActionId ties the line to the action it belongs to.
        /// </summary>
        [Key]
        public virtual int Id
        {
            get { return _id; }
            set { SetProperty(ref _id, value); }
        }

        /// <summary>
        /// By Entity Framework naming convention this is the foreign key of the Action navigation
        /// property below.
        /// </summary>
        public virtual int ActionId
        {
            get { return _actionId; }
            set { SetProperty(ref _actionId, value); }
        }

        /// <summary>
        /// Order of the line within its action.
        /// </summary>
        public virtual int Position
        {
            get { return _position; }
            set { SetProperty(ref _position, value); }
        }

        public virtual ActionTypes Type
        {
            get { return _type; }
            set { SetProperty(ref _type, value); }
        }

        public virtual bool IsActive
        {
            get { return _isActive; }
            set { SetProperty(ref _isActive, value); }
        }

        /// <summary>
        /// Up to 250 characters, as for Recipients and Subject; the attribute also sets the width
        /// of the column.
        /// </summary>
        [StringLength(250)]
        public virtual string Sender
        {
            get { return _sender; }
            set { SetProperty(ref _sender, value); }
        }

        /// <summary>
        /// All addresses of the line share this one string of at most 250 characters.
        /// </summary>
        [StringLength(250)]
        public virtual string Recipients
        {
            get { return _recipients; }
            set { SetProperty(ref _recipients, value); }
        }

        [StringLength(250)]
        public virtual string Subject
        {
            get { return _subject; }
            set { SetProperty(ref _subject, value); }
        }

        /// <summary>
        /// No length attribute, so Body is the one mail field not held to 250 characters.
        /// </summary>
        public virtual string Body
        {
            get { return _body; }
            set { SetProperty(ref _body, value); }
        }

        /// <summary>
        /// Fifty characters hold the text of any IPv4 address (at most 15) or IPv6 address (at most
        /// 45).
        /// </summary>
        [StringLength(50)]
        public virtual string IpAddress
        {
            get { return _ipAddress; }
            set { SetProperty(ref _ipAddress, value); }
        }

        public virtual int Port
        {
            get { return _port; }
            set { SetProperty(ref _port, value); }
        }

        /// <summary>
        /// Pairs with the SerialPort navigation property by naming convention.
        /// </summary>
        public virtual System.Guid? SerialPortId
        {
            get { return _serialPortId; }
            set { SetProperty(ref _serialPortId, value); }
        }

        /// <summary>
        /// Modbus slave (device) address.
        /// </summary>
        public virtual int Slave
        {
            get { return _slave; }
            set { SetProperty(ref _slave, value); }
        }

        public virtual RegisterTypes RegisterType
        {
            get { return _registerType; }
            set { SetProperty(ref _registerType, value); }
        }

        public virtual int Register
        {
            get { return _register; }
            set { SetProperty(ref _register, value); }
        }

        public virtual int RegisterCount
        {
            get { return _registerCount; }
            set { SetProperty(ref _registerCount, value); }
        }

        /// <summary>
        /// The value to write.
        /// </summary>
        public virtual int Code
        {
            get { return _code; }
            set { SetProperty(ref _code, value); }
        }

        public virtual double Deviation
        {
            get { return _deviation; }
            set { SetProperty(ref _deviation, value); }
        }

        public virtual bool WriteChanges
        {
            get { return _writeChanges; }
            set { SetProperty(ref _writeChanges, value); }
        }

        /// <summary>
        /// Time-out of the device call, in milliseconds.
        /// </summary>
        public virtual int Timeout
        {
            get { return _timeout; }
            set { SetProperty(ref _timeout, value); }
        }

        /// <summary>
        /// Entity Framework can load a virtual navigation property lazily through a proxy; the same
        /// holds for SerialPort.
        /// </summary>
        public virtual Action Action { get; set; }

        public virtual SerialPort SerialPort { get; set; }
        #endregion

        #region [ Methods ]
        /// <summary>
        /// After the details dialog closed with OK, tells bound lists that the line's values changed.
        /// </summary>
        public void RefreshChangedPropertyAndNotity(bool isOk)
        {
            // With isOk false nothing is raised, so a cancelled dialog leaves bound lists showing
            // what they showed before.
            if (isOk)
                RaisePropertyChanged(string.Empty);
        }
        #endregion
    }
}
