/*
 * Carries only a boolean callback; the constructor stores it, and the private setter stops
 * anything outside the class from replacing it later.
 */
using System;

namespace DraraLix.Common.Messages
{
    public class ShowChannelSelectionMessage
    {
        //
        // Constructeur
        //
        public ShowChannelSelectionMessage(Action<bool> callback)
        {
            Callback = callback;
        }

        //
        // Fonctions propriétés
        //
        public Action<bool> Callback { get; private set; }
    }
}
