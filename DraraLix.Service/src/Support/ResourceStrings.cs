/*
 * Holds fourteen strings fetched from ResourceLoader by numeric key. They are static, non-readonly
 * fields that are all initialized together when the class is first used, so a failing lookup
 * surfaces as a TypeInitializationException.
 */
namespace Support;

internal sealed class ResourceStrings
{
    /// <summary>
    /// Initializers run in declaration order, starting with Text01.
    /// </summary>
    internal static string Text01 = ResourceLoader.GetString(29304);

    internal static string Text02 = ResourceLoader.GetString(29436);

    internal static string Text03 = ResourceLoader.GetString(29505);

    internal static string Text04 = ResourceLoader.GetString(29787);

    internal static string Text05 = ResourceLoader.GetString(29818);

    internal static string Text06 = ResourceLoader.GetString(29877);

    internal static string Text07 = ResourceLoader.GetString(29948);

    internal static string Text08 = ResourceLoader.GetString(28569);

    internal static string Text09 = ResourceLoader.GetString(29961);

    internal static string Text10 = ResourceLoader.GetString(29972);

    internal static string Text11 = ResourceLoader.GetString(30035);

    internal static string Text12 = ResourceLoader.GetString(30108);

    internal static string Text13 = ResourceLoader.GetString(30117);

    internal static string Text14 = ResourceLoader.GetString(30178);
}
