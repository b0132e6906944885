/*
 * Fourteen internal static string fields, Message01 to Message14, shared by the assembly. The
 * public constructor makes an instance with no state of its own.
 */
namespace DraraLix.Resources.Classes
{
    internal sealed class AppMessages
    {
        public AppMessages()
        {
        }

        /// <summary>
        /// These fields are not readonly, so any code in the assembly can reassign one at run time,
        /// and every later reader sees the new text.
        /// </summary>
        internal static string Message01 = "";
        internal static string Message02 = "";
        internal static string Message03 = "";
        internal static string Message04 = "";
        internal static string Message05 = "";
        internal static string Message06 = "";
        internal static string Message07 = "";
        internal static string Message08 = "";
        internal static string Message09 = "";
        internal static string Message10 = "";
        internal static string Message11 = "";
        internal static string Message12 = "";
        internal static string Message13 = "";
        internal static string Message14 = "";
    }
}
