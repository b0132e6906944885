/*
 * Declares an empty sealed class with no members, state or behaviour.
 */
namespace DraraLix.Shell.Helpers
{
    public sealed class ResourceWrapper
    {
    }
}
