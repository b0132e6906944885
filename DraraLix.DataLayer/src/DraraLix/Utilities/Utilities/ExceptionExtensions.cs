using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;

namespace DraraLix.Utilities.Utilities
{
    /// <summary>
    /// Adds where an exception passed through to its <see cref="Exception.Data"/>, so the log
    /// entry written further up tells the namespace, member and values involved. The caller
    /// rethrows the exception unchanged.
    /// </summary>
    internal static class ExceptionExtensions
    {
        /// <summary>
        /// Records the namespace of the method that calls this.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddCallingNamespace(this Exception ex)
        {
            Type caller = new StackFrame(1).GetMethod()?.DeclaringType;
            ex.Data["CallingNamespace"] = caller?.Namespace;
        }

        /// <summary>
        /// Records the calling member, the type of the instance it ran on and the values it held.
        /// </summary>
        internal static void AddMemberInformation(this Exception ex, object instance, object value1 = null, object value2 = null, [CallerMemberName] string memberName = null)
        {
            ex.Data["Member"] = (instance == null ? "" : instance.GetType().FullName + ".") + memberName;
            ex.Data["Values"] = string.Join(", ", new[] { value1, value2 }.Where(value => value != null));
        }
    }
}
