/*
 * Wraps a single boolean callback, given to the constructor and kept fixed by its private setter;
 * the message holds nothing else.
 */
using System;

namespace DraraLix.Common.Messages
{
    public class ShowSourceDetailsMessage
    {
        //
        // Constructeur
        //
        public ShowSourceDetailsMessage(Action<bool> callback)
        {
            Callback = callback;
        }

        //
        // Fonctions propriétés
        //
        public Action<bool> Callback { get; private set; }
    }
}
