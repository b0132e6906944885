/*
 * Event data for an operation: success, cancel and retry flags, an exception, and title, message
 * and details text.
 */
using System;

namespace App.Core
{
	internal sealed class OperationEventArgs : EventArgs
	{
		internal bool SucceededState;

		internal bool CancelledState;

		internal bool RetryState;

		internal Exception ErrorValue;

		internal static bool ShowMessagesDefault = true;

		internal static bool ShowWarningsDefault = true;

		public string Title;

		public string Message;

		public string Details;

		/// <summary>
		/// Read-only outside; assembly code sets it through the internal SucceededState, which
		/// starts false.
		/// </summary>
		public bool Succeeded
		{
			get
			{
				return this.SucceededState;
			}
		}

		public bool Cancelled
		{
			get
			{
				return this.CancelledState;
			}
			set
			{
				this.CancelledState = value;
			}
		}

		public bool RetryRequested
		{
			get
			{
				return this.RetryState;
			}
			set
			{
				this.RetryState = value;
			}
		}

		public Exception Error
		{
			get
			{
				return this.ErrorValue;
			}
		}

		/// <summary>
		/// Backed by a static field, so a set on any instance changes what every instance reports;
		/// it starts true.
		/// </summary>
		public bool ShowMessages
		{
			get
			{
				return OperationEventArgs.ShowMessagesDefault;
			}
			set
			{
				OperationEventArgs.ShowMessagesDefault = value;
			}
		}

		/// <summary>
		/// Shares state across instances the same way as ShowMessages.
		/// </summary>
		public bool ShowWarnings
		{
			get
			{
				return OperationEventArgs.ShowWarningsDefault;
			}
			set
			{
				OperationEventArgs.ShowWarningsDefault = value;
			}
		}
		public OperationEventArgs()
		{
		}
	}
}
