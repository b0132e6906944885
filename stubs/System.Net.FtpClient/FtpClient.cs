// Stand-in for System.Net.FtpClient (not served): the FTP client the PQDIF FTP mediator uses,
// handing each call on to the served FluentFTP client (same protocol work: login, passive data
// connections, listings, downloads, deletes).
using System;
using System.IO;
using System.Linq;
using System.Net;

namespace System.Net.FtpClient
{
    public enum FtpDataConnectionType
    {
        PASV
    }

    public enum FtpDataType
    {
        Binary
    }

    public enum FtpFileSystemObjectType
    {
        File,
        Directory,
        Link
    }

    public class FtpListItem
    {
        internal FtpListItem(FluentFTP.FtpListItem item)
        {
            FullName = item.FullName;
            Name = item.Name;
            Type = EnumMap.Map<FtpFileSystemObjectType>(item.Type);
        }

        /// <summary>The item's path on the server.</summary>
        public string FullName { get; private set; }

        public string Name { get; private set; }

        public FtpFileSystemObjectType Type { get; private set; }
    }

    /// <summary>Carries an enum value over to FluentFTP's enum of the same member name, and back.</summary>
    internal static class EnumMap
    {
        internal static T Map<T>(Enum value)
        {
            return (T) Enum.Parse(typeof(T), value.ToString());
        }
    }

    public class FtpClient
    {
        private readonly FluentFTP.FtpClient _client = new FluentFTP.FtpClient();
        private FtpDataConnectionType _dataConnectionType;

        public string Host
        {
            get { return _client.Host; }
            set { _client.Host = value; }
        }

        public NetworkCredential Credentials
        {
            get { return _client.Credentials; }
            set { _client.Credentials = value; }
        }

        public FtpDataConnectionType DataConnectionType
        {
            get { return _dataConnectionType; }
            set
            {
                _dataConnectionType = value;
                _client.DataConnectionType = EnumMap.Map<FluentFTP.FtpDataConnectionType>(value);
            }
        }

        /// <summary>When true, each data transfer gets its own connection; when false they share the control connection.</summary>
        public bool EnableThreadSafeDataConnections
        {
            get { return _client.EnableThreadSafeDataConnections; }
            set { _client.EnableThreadSafeDataConnections = value; }
        }

        public void Connect()
        {
            _client.Connect();
        }

        public void Disconnect()
        {
            _client.Disconnect();
        }

        public void SetWorkingDirectory(string path)
        {
            _client.SetWorkingDirectory(path);
        }

        public FtpListItem[] GetListing(string path)
        {
            return _client.GetListing(path).Select(i => new FtpListItem(i)).ToArray();
        }

        public Stream OpenRead(string path, FtpDataType type)
        {
            return _client.OpenRead(path, EnumMap.Map<FluentFTP.FtpDataType>(type));
        }

        public void DeleteFile(string path)
        {
            _client.DeleteFile(path);
        }
    }
}
