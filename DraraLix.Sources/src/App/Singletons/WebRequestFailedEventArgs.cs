/*
 * Pairs a failed HttpWebRequest with the exception it raised, for passing to event handlers. Both
 * are set once by the internal constructor and exposed read-only.
 */
using System;
namespace App.Singletons {
	internal sealed class WebRequestFailedEventArgs : EventArgs {
		
		internal System.Net.HttpWebRequest request;
		
		internal System.Exception exception;
		
		/// <summary>
		/// Either argument may be null and is stored as given.
		/// </summary>
		internal WebRequestFailedEventArgs(System.Net.HttpWebRequest request, System.Exception exception) {
			this.request = request;
			this.exception = exception;
		}
		
		public System.Net.HttpWebRequest Request {
			get {
				return this.request;
			}
		}
		
		public System.Exception Exception {
			get {
				return this.exception;
			}
		}
	}
}
