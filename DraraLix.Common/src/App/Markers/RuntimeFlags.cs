using System;

namespace App.Markers {
	/// <summary>
	/// A process-wide switch that starts on. The field is internal, so code in the assembly can
	/// change it directly without using the property.
	/// </summary>
	internal sealed class RuntimeFlags {
		internal static bool enabled = true;
		public static bool IsEnabled {
			get {
				try {
					return enabled;
				} catch (Exception e) {
					ExceptionLogger.Log(e);
					throw;
				}
			}
		}
	}
}
