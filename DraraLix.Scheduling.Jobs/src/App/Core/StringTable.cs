/*
 * Holds fourteen assembly-wide static text fields. They are writable fields rather than constants,
 * so any code in the assembly can replace a value, and every later reader sees the change.
 */
namespace App.Core
{
    internal sealed class StringTable
    {
        internal static string Text01 = "";
        internal static string Text02 = "";
        internal static string Text03 = "";
        internal static string Text04 = "";
        internal static string Text05 = "";
        internal static string Text06 = "";
        internal static string Text07 = "";
        internal static string Text08 = "";
        internal static string Text09 = "";
        internal static string Text10 = "";
        internal static string Text11 = "";
        internal static string Text12 = "";
        internal static string Text13 = "";
        internal static string Text14 = "";
    }
}
