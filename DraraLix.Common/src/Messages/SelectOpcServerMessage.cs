/*
 * Holds a host name and a string callback, both given to the constructor, plus a
 * SelectedOpcServerName that starts null until something assigns it.
 */
using System;

namespace DraraLix.Common.Messages
{
    public class SelectOpcServerMessage
    {
        //
        // Constructeur
        //
        public SelectOpcServerMessage(string hostname, Action<string> callback)
        {
            Hostname = hostname;
            Callback = callback;
        }
        
        //
        // Fonctions propriétés
        //
        public string Hostname { get; set; }

        public string SelectedOpcServerName { get; set; }

        /// <summary>
        /// The private setter means only the callback cannot be replaced once the message exists.
        /// </summary>
        public Action<string> Callback { get; private set; }
    }
}
