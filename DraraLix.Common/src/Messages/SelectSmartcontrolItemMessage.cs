/*
 * Holds an integer callback fixed at construction by its private setter, and a SelectedScItem
 * integer that starts at zero and is set separately.
 */
using System;

namespace DraraLix.Common.Messages
{
    public class SelectSmartcontrolItemMessage
    {
        //
        // Constructeur
        //
        public SelectSmartcontrolItemMessage(Action<int> callback)
        {
            Callback = callback;
        }
        
        //
        // Fonctions propriétés
        //
        public int SelectedScItem { get; set; }

        public Action<int> Callback { get; private set; }
    }
}
