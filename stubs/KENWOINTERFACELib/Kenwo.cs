// Stand-in for KENWOINTERFACELib, the SmartControl controllers' COM library (Windows only, not
// served). It is a plain stand-in: the library object can be made, but no controller can be
// reached from here, so every connection it opens reports itself not connected (Connected,
// IsConnected and IsRealtimeOpen are false) and its reads fail with a COMException. The working
// table, flash data set and record types are the interfaces the callers read through.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace KENWOINTERFACELib
{
    public enum WorkingTableType
    {
        KIT_READMODBUS,
        KIT_READMBUS,
        KIT_READFIELD,
        KIT_LON
    }

    public class Kenwo
    {
        public IKenwoConnection AddServer(string server, int port, string password)
        {
            return new KenwoConnection(server);
        }

        public IKenwoConnection OpenConnection(object address, object port, object group)
        {
            return new KenwoConnection(Convert.ToString(address));
        }

        public IKenwoConnection OpenKenwoConnectionFromDeviceAddress(object deviceAddress, object slaveId, object useGateway)
        {
            return new KenwoConnection(Convert.ToString(deviceAddress));
        }
    }

    public interface IKenwoConnection
    {
        object Connected { get; }

        object IsConnected { get; }

        object IsRealtimeOpen();

        NetworkVariables NetworkVariablesList { get; }

        WorkingTableSet ReadWorkingTable(int table);

        WorkingTableSet GetWorkingTables();

        WorkingTableSet CreateDirectAccessWorkingTableSetFromAllDynamicDevices();

        DataSet ReadFlashRange(DateTime start, DateTime end, int table);

        void Close();

        void CloseConnection();
    }

    public interface WorkingTableSet
    {
        object Count { get; }

        WorkingTableEntry this[int index] { get; }

        WorkingTableEntry Get(int index);

        WorkingTableEntry FindEntry(int id);
    }

    public interface WorkingTableEntry
    {
        int Id { get; }

        object Number { get; }

        string Name { get; }

        string NetworkAddress { get; }

        object value { get; }
    }

    public interface NetworkVariables
    {
        int Count { get; }

        /// <summary>The variable's raw id (the name Item is the method giving its name).</summary>
        [IndexerName("Values")]
        object this[int index] { get; }

        string Item(int index);
    }

    /// <summary>Records read from a controller's flash memory.</summary>
    public interface DataSet
    {
        object GetRecordCount();

        data GetValue(int index);

        data GetAt(int id);

        void MoveFirst();
    }

    /// <summary>One record of a DataSet.</summary>
    public interface data
    {
        object Value { get; }

        object GetCurrentRecordDateTime();

        WorkingTableType GetRecordClassType();
    }

    public interface IModBusDataCollection
    {
        object Size();

        void GetAt(int index, out object raw);
    }

    public interface IMBusDataCollection
    {
        object Size();

        void GetAt(int index, out object raw, out string parameter, out string type);
    }

    public interface IFieldDataCollection
    {
        object Size();

        void GetAt(int index, out object raw);
    }

    public interface ILONDataCollection
    {
        object Size();

        void GetAt(int index, out object raw, out object networkVariable);
    }

    public interface ModBusDataCollection : data, IModBusDataCollection
    {
    }

    public interface MBusDataCollection : data, IMBusDataCollection
    {
    }

    public interface FieldDataCollection : data, IFieldDataCollection
    {
    }

    public interface LONDataCollection : data, ILONDataCollection
    {
    }

    /// <summary>A connection to a controller that cannot be reached from this machine.</summary>
    internal sealed class KenwoConnection : IKenwoConnection
    {
        private readonly string _address;

        internal KenwoConnection(string address)
        {
            _address = address;
        }

        public object Connected
        {
            get { return false; }
        }

        public object IsConnected
        {
            get { return false; }
        }

        public object IsRealtimeOpen()
        {
            return false;
        }

        public NetworkVariables NetworkVariablesList
        {
            get { throw NotConnected(); }
        }

        public WorkingTableSet ReadWorkingTable(int table)
        {
            throw NotConnected();
        }

        public WorkingTableSet GetWorkingTables()
        {
            throw NotConnected();
        }

        public WorkingTableSet CreateDirectAccessWorkingTableSetFromAllDynamicDevices()
        {
            throw NotConnected();
        }

        public DataSet ReadFlashRange(DateTime start, DateTime end, int table)
        {
            throw NotConnected();
        }

        public void Close()
        {
        }

        public void CloseConnection()
        {
        }

        private Exception NotConnected()
        {
            return new COMException("The SmartControl controller " + _address + " is not connected.");
        }
    }
}
