/*
 * Wraps a single boolean callback, set at construction and not replaceable afterward because its
 * setter is private; it carries no other data.
 */
using System;

namespace DraraLix.Common.Messages
{
    public class ShowChannelDetailsMessage
    {
        //
        // Constructeur
        //
        public ShowChannelDetailsMessage(Action<bool> callback)
        {
            Callback = callback;
        }

        //
        // Fonctions propriétés
        //
        public Action<bool> Callback { get; private set; }
    }
}
