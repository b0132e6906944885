// Stand-in for the OPC .NET API (namespaces Opc, Opc.Da, Opc.Hda and OpcCom), which is not served.
// OPC DA servers are COM/DCOM servers on Windows; none can be activated on this machine. So this
// is a plain stand-in: a server object can be made, but connecting to it (and listing the servers
// of a host) fails the way an unregistered COM server does, with a COMException "class not
// registered" (REGDB_E_CLASSNOTREG); the server stays unconnected.
using System;
using System.Net;
using System.Runtime.InteropServices;

namespace Opc
{
    public static class UrlScheme
    {
        public const string DA = "opcda";
    }

    /// <summary>An OPC server address: scheme://host/path (e.g. opcda://host/Vendor.Server.1).</summary>
    public class URL
    {
        private readonly string _url;

        public URL(string url)
        {
            if (url == null)
                throw new ArgumentNullException("url");
            _url = url;
            string rest = url;
            int scheme = rest.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0)
            {
                Scheme = rest.Substring(0, scheme);
                rest = rest.Substring(scheme + 3);
            }
            int slash = rest.IndexOf('/');
            HostName = slash >= 0 ? rest.Substring(0, slash) : rest;
            Path = slash >= 0 ? rest.Substring(slash + 1) : "";
        }

        public string Scheme { get; private set; }

        public string HostName { get; private set; }

        public string Path { get; private set; }

        public override string ToString()
        {
            return _url;
        }
    }

    public class ConnectData
    {
        public ConnectData(NetworkCredential credentials)
        {
            Credentials = credentials;
        }

        public NetworkCredential Credentials { get; private set; }
    }

    public class ItemIdentifier
    {
        public ItemIdentifier()
        {
        }

        public ItemIdentifier(string itemName)
        {
            ItemName = itemName;
        }

        public string ItemName { get; set; }
    }

    public class Specification
    {
        public static readonly Specification COM_DA_20 = new Specification("OPC DA 2.0");

        private readonly string _name;

        private Specification(string name)
        {
            _name = name;
        }

        public override string ToString()
        {
            return _name;
        }
    }

    internal static class ComServers
    {
        private const int REGDB_E_CLASSNOTREG = unchecked((int) 0x80040154);

        internal static Exception NotRegistered(string what)
        {
            return new COMException("No OPC COM server can be activated on this machine (" + what + "): class not registered.", REGDB_E_CLASSNOTREG);
        }
    }
}

namespace Opc.Da
{
    public enum browseFilter
    {
        all,
        branch,
        item
    }

    public class BrowseFilters
    {
        public BrowseFilters()
        {
            BrowseFilter = browseFilter.all;
        }

        public browseFilter BrowseFilter { get; set; }
    }

    public class BrowsePosition
    {
    }

    public class BrowseElement
    {
        public string ItemName { get; set; }

        public bool HasChildren { get; set; }

        public bool IsItem { get; set; }
    }

    public class Item : ItemIdentifier
    {
    }

    public class ItemValueResult : ItemIdentifier
    {
        public object Value { get; set; }

        public DateTime Timestamp { get; set; }

        public bool TimestampSpecified { get; set; }
    }

    /// <summary>An OPC DA server reached through COM; connecting always fails here.</summary>
    public class Server : IDisposable
    {
        public Server(OpcCom.Factory factory, URL url)
        {
            Url = url;
        }

        public URL Url { get; private set; }

        public bool IsConnected { get; private set; }

        public void Connect(URL url, ConnectData connectData)
        {
            if (url == null)
                throw new ArgumentNullException("url");
            Url = url;
            throw ComServers.NotRegistered(url.ToString());
        }

        public void Disconnect()
        {
            IsConnected = false;
        }

        public ItemValueResult[] Read(Item[] items)
        {
            throw NotConnected();
        }

        public BrowseElement[] Browse(ItemIdentifier itemID, BrowseFilters filters, out BrowsePosition position)
        {
            position = null;
            throw NotConnected();
        }

        public void BrowseClose()
        {
            throw NotConnected();
        }

        public void Dispose()
        {
            IsConnected = false;
        }

        private static Exception NotConnected()
        {
            return new InvalidOperationException("The OPC server is not connected.");
        }
    }
}

namespace Opc.Hda
{
    // The service imports Opc.Hda without using any of its types; this keeps the namespace.
    internal static class Namespace
    {
    }
}

namespace OpcCom
{
    /// <summary>Creates OPC servers over COM.</summary>
    public class Factory
    {
    }

    /// <summary>Lists the OPC servers of a host through its OPC enumerator COM server.</summary>
    public class ServerEnumerator
    {
        public Opc.URL[] GetAvailableServers(Opc.Specification specification, string host, Opc.ConnectData connectData)
        {
            throw Opc.ComServers.NotRegistered("OPCEnum on " + host);
        }
    }
}
