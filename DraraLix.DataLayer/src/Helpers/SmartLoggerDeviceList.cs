/*
 * Hold a device list and a device's readings as plain data, each exposed through lowercase
 * properties over private fields. SmartLoggerDeviceList keeps header strings and
 * SmartLoggerDeviceListItem entries that pair a value with an id. SmartLoggerDeviceData keeps a
 * device name and id, header strings, int addresses and SmartLoggerDeviceDataValue rows, where
 * each row is a time string with a list of doubles. Every accessor wraps its field read or write
 * in a try/catch that passes the exception to ExceptionLogger.Error and rethrows, and no class
 * validates its fields or links them to one another.
 */
using System;
using System.Collections.Generic;
using Support;

namespace DraraLix.DataLayer.Helpers
{
    public class SmartLoggerDeviceList
    {
        /// <summary>
        /// No code here gives errorcode a meaning. It is stored as given and stays 0 until it is
        /// set.
        /// </summary>
        private int _errorcode;
        private List<string> _header;
        private List<SmartLoggerDeviceListItem> _values;

        /// <summary>
        /// Only the lists are created, so reading header or values on a new instance gives an empty
        /// list rather than null.
        /// </summary>
        public SmartLoggerDeviceList()
        {
            _header = new List<string>();
            _values = new List<SmartLoggerDeviceListItem>();
        }
        
        /// <summary>
        /// Every accessor in these classes has this shape. The try can fail only on the field
        /// access itself, and the catch hands the exception and this object, plus the incoming
        /// value in setters, to ExceptionLogger.Error. It then rethrows with a bare throw, which
        /// keeps the original stack trace.
        /// </summary>
        public int errorcode
        {
            get
            {
                try { return _errorcode; }
                catch (Exception ex) { ExceptionLogger.Error(ex, this); throw; }
            }
            set
            {
                try { _errorcode = value; }
                catch (Exception ex) { ExceptionLogger.Error(ex, this, value); throw; }
            }
        }

        /// <summary>
        /// The getter returns the list itself, not a copy, so a caller that adds to it changes this
        /// object. The setter replaces the reference outright and accepts null, after which readers
        /// get null instead of the empty list from the constructor.
        /// </summary>
        public List<string> header
        {
            get
            {
                try { return _header; }
                catch (Exception ex) { ExceptionLogger.Error(ex, this); throw; }
            }
            set
            {
                try { _header = value; }
                catch (Exception ex) { ExceptionLogger.Error(ex, this, value); throw; }
            }
        }

        public List<SmartLoggerDeviceListItem> values
        {
            get
            {
                try { return _values; }
                catch (Exception ex) { ExceptionLogger.Error(ex, this); throw; }
            }
            set
            {
                try { _values = value; }
                catch (Exception ex) { ExceptionLogger.Error(ex, this, value); throw; }
            }
        }
    }

    /// <summary>
    /// Pairs a value string with an id string; both start null, because no constructor sets them.
    /// </summary>
    public class SmartLoggerDeviceListItem
    {
        private string _value;
        private string _id;

        public string value
        {
            get
            {
                try { return _value; }
                catch (Exception ex) { ExceptionLogger.Error(ex, this); throw; }
            }
            set
            {
                try { _value = value; }
                catch (Exception ex) { ExceptionLogger.Error(ex, this, value); throw; }
            }
        }
        
        public string id
        {
            get
            {
                try { return _id; }
                catch (Exception ex) { ExceptionLogger.Error(ex, this); throw; }
            }
            set
            {
                try { _id = value; }
                catch (Exception ex) { ExceptionLogger.Error(ex, this, value); throw; }
            }
        }
    }

    /// <summary>
    /// Nothing links the lengths of header, addresses and each row's value list. Any one-to-one
    /// correspondence between them holds only if the code that fills them keeps it.
    /// </summary>
    public class SmartLoggerDeviceData
    {
        private int _errorcode;
        private string _devicename;
        private string _deviceid;
        private List<string> _header;
        private List<int> _addresses;
        private List<SmartLoggerDeviceDataValue> _values;

        /// <summary>
        /// As in SmartLoggerDeviceList, only the lists are created; errorcode starts at 0, and
        /// devicename and deviceid start null.
        /// </summary>
        public SmartLoggerDeviceData()
        {
            _header = new List<string>();
            _addresses = new List<int>();
            _values = new List<SmartLoggerDeviceDataValue>();
        }
        
        public int errorcode
        {
            get
            {
                try { return _errorcode; }
                catch (Exception ex) { ExceptionLogger.Error(ex, this); throw; }
            }
            set
            {
                try { _errorcode = value; }
                catch (Exception ex) { ExceptionLogger.Error(ex, this, value); throw; }
            }
        }

        public string devicename
        {
            get
            {
                try { return _devicename; }
                catch (Exception ex) { ExceptionLogger.Error(ex, this); throw; }
            }
            set
            {
                try { _devicename = value; }
                catch (Exception ex) { ExceptionLogger.Error(ex, this, value); throw; }
            }
        }

        public string deviceid
        {
            get
            {
                try { return _deviceid; }
                catch (Exception ex) { ExceptionLogger.Error(ex, this); throw; }
            }
            set
            {
                try { _deviceid = value; }
                catch (Exception ex) { ExceptionLogger.Error(ex, this, value); throw; }
            }
        }

        public List<string> header
        {
            get
            {
                try { return _header; }
                catch (Exception ex) { ExceptionLogger.Error(ex, this); throw; }
            }
            set
            {
                try { _header = value; }
                catch (Exception ex) { ExceptionLogger.Error(ex, this, value); throw; }
            }
        }

        public List<int> addresses
        {
            get
            {
                try { return _addresses; }
                catch (Exception ex) { ExceptionLogger.Error(ex, this); throw; }
            }
            set
            {
                try { _addresses = value; }
                catch (Exception ex) { ExceptionLogger.Error(ex, this, value); throw; }
            }
        }

        public List<SmartLoggerDeviceDataValue> values
        {
            get
            {
                try { return _values; }
                catch (Exception ex) { ExceptionLogger.Error(ex, this); throw; }
            }
            set
            {
                try { _values = value; }
                catch (Exception ex) { ExceptionLogger.Error(ex, this, value); throw; }
            }
        }
    }

    public class SmartLoggerDeviceDataValue
    {
        /// <summary>
        /// time stays a string, with no parsing or format check here, so any text is stored as
        /// given. Both fields are private by default.
        /// </summary>
        string _time;
        List<double> _value;

        /// <summary>
        /// value starts as an empty list, so numbers can be appended to a new row without first
        /// assigning a list.
        /// </summary>
        public SmartLoggerDeviceDataValue()
        {
            _value = new List<double>();
        }

        public string time
        {
            get
            {
                try { return _time; }
                catch (Exception ex) { ExceptionLogger.Error(ex, this); throw; }
            }
            set
            {
                try { _time = value; }
                catch (Exception ex) { ExceptionLogger.Error(ex, this, value); throw; }
            }
        }

        public List<double> value
        {
            get
            {
                try { return _value; }
                catch (Exception ex) { ExceptionLogger.Error(ex, this); throw; }
            }
            set
            {
                try { _value = value; }
                catch (Exception ex) { ExceptionLogger.Error(ex, this, value); throw; }
            }
        }
    }
}
