/*
 * Event data that pairs a process with the exception raised for it and carries a writable Handled
 * flag, which starts as true until a handler sets it to false.
 */
using System;
using System.Diagnostics;

namespace App
{
	internal sealed class ProcessExceptionEventArgs : System.EventArgs
	{
		internal Process ProcessRef;
		internal Exception ErrorRef;
		internal bool HandledValue = true;

		internal ProcessExceptionEventArgs(Process process, Exception error)
		{
			this.ProcessRef = process;
			this.ErrorRef = error;
		}

		public Process Process
		{
			get
			{
				return this.ProcessRef;
			}
		}

		public Exception Error
		{
			get
			{
				return this.ErrorRef;
			}
		}

		public bool Handled
		{
			get
			{
				return this.HandledValue;
			}
			set
			{
				this.HandledValue = value;
			}
		}
	}
}
