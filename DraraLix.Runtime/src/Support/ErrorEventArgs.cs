/*
 * Carries a string-to-string data map and an exception as event arguments. The internal
 * constructor stores both, and Data and Error expose them read-only, while the backing fields stay
 * internal and writable inside the assembly.
 */
namespace Support
{
    #region NAMESPACES

    using System;
    using System.Collections.Generic;

    #endregion

	internal sealed class ErrorEventArgs : EventArgs
	{
        #region CONSTRUCTORS

		internal ErrorEventArgs(Dictionary<string, string> data, Exception error)
		{
			this.data = data;
			this.error = error;
		}

        #endregion

        #region PROPERTIES

		public Dictionary<string, string> Data
		{
            get
            {
                return data;
            }
		}
		public Exception Error
		{
			get
			{
				return error;
			}
		}

        #endregion

        #region VARIABLES

		internal Dictionary<string, string> data;
		internal Exception error;

        #endregion
	}
}
