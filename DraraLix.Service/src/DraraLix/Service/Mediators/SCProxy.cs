using System;
using System.Collections.Generic;
using DraraLix.Service.Proxies;
using KENWOINTERFACELib;

namespace DraraLix.Service.Mediators
{
    /// <summary>The SmartControl controller as the mediator reads it, over SmartControlProxy.</summary>
    internal static class SCProxy
    {
        /// <summary>Opens the connection to the controller (address, port, password).</summary>
        internal static bool ValidateAddress(string key, int port, string password)
        {
            // True when the connection for this key is open.
            return SmartControlProxy.AddClient(key, port, password);
        }

        /// <summary>Working table 0 and the controller's network variables.</summary>
        internal static void GetLocalSmartControlData(string key, out WorkingTableSet dataTable, out Dictionary<int, string> receiverTable)
        {
            // On failure both outputs are set to null, so callers test dataTable for null and
            // never see partial tables.
            if (!SmartControlProxy.ReadCurrentValues(key, out dataTable, out receiverTable))
            {
                dataTable = null;
                receiverTable = null;
            }
        }

        internal static bool SmartControlKeyExist(string key)
        {
            return SmartControlProxy.IsConnected(key);
        }

        internal static void CloseSmartControlConnection(string key)
        {
            SmartControlProxy.CloseClient(key);
        }

        internal static bool ValueExist(Dictionary<int, string> receiverTable, int column)
        {
            return receiverTable.ContainsKey(column);
        }

        internal static string GetValue(Dictionary<int, string> receiverTable, int column)
        {
            // Throws KeyNotFoundException for a missing column, so ValueExist comes first.
            return receiverTable[column];
        }

        internal static WorkingTableEntry GetAtCol(WorkingTableSet dataTable, int column)
        {
            return dataTable.FindEntry(column);
        }
    }

    internal sealed class SmartControlAccessException : Exception
    {
        internal SmartControlAccessException(string message) : base(message)
        {
        }
    }
}
