/*
 * Pairs a string callback, fixed at construction by its private setter, with a SelectedOpcItem
 * property that starts null and is set separately from the callback.
 */
using System;

namespace DraraLix.Common.Messages
{
    public class SelectOpcItemMessage
    {
        //
        // Constructeur
        //
        public SelectOpcItemMessage(Action<string> callback)
        {
            Callback = callback;
        }
        
        //
        // Fonctions propriétés
        //
        public string SelectedOpcItem { get; set; }

        public Action<string> Callback { get; private set; }
    }
}
