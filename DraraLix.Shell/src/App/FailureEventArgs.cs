/*
 * Hands an exception and a string dictionary to event handlers through get-only properties over
 * fields that the constructor fills.
 */
using System;
using System.Collections.Generic;

namespace App
{
	internal sealed class FailureEventArgs : EventArgs
	{
		internal FailureEventArgs(Dictionary<string, string> dictionary, Exception exception)
		{
			this.PropertyBag = dictionary;
			this.Cause = exception;
		}

		public Dictionary<string, string> Metadata
		{
			get
			{
				return this.PropertyBag;
			}
		}

		public Exception Error
		{
			get
			{
				return this.Cause;
			}
		}

		/// <summary>
		/// Holds the caller's own dictionary rather than a copy, so later changes to it show
		/// through Metadata.
		/// </summary>
		internal Dictionary<string, string> PropertyBag;

		internal Exception Cause;
	}
}
