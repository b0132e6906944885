using System;
using System.Collections.Generic;


namespace EmbeddedResources
{ // Namespace -----------

    /// <summary>
    /// Name/Value Pairs: Argument(s)
    /// </summary>
    internal sealed class DictionaryEventArgs : EventArgs
    { // Class  ---------------

        /// <summary>
        /// The dictionary is stored by reference, so a handler that changes Values changes the
        /// caller's dictionary.
        /// </summary>
        internal Dictionary<string, string> values;
        internal System.Exception error;

        /// <summary>
        /// Constructor
        /// </summary>		
        internal DictionaryEventArgs(Dictionary<string, string> values, System.Exception error)
        { // Constructor -------
            this.values = values;
            // Error may be null, and Values may be null when an error happened.
            this.error = error;
        } // -----------------

        /// <summary>
        /// Gets The Values
        /// </summary>	
        public Dictionary<string, string> Values
        { // Property ------------
            get { return values; }
        } // -------------------

        /// <summary>
        /// Gets The Exception (If Any)
        /// </summary>	
        public System.Exception Error
        { // Property ------------
            get { return error; }
        } // -------------------
    }// -------------------End Class

} // --------------End Namespace
