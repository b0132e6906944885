using System;
using System.Diagnostics;
using System.Linq;

namespace App.Core
{
	/// <summary>
	/// The exception hooks the obfuscator put into the catch blocks: they write the exception and
	/// the values of the failing call to the trace and return; the caller rethrows.
	/// </summary>
	internal static class ExceptionLogger
	{
		internal static void Report(Exception exception, params object[] values)
		{
			Trace.TraceError("{0}{1}{2}", exception, Environment.NewLine,
				string.Join(", ", values.Select(value => value == null ? "null" : value.ToString())));
		}

		internal static void Process(Exception exception, params object[] values)
		{
			Report(exception, values);
		}
	}
}
