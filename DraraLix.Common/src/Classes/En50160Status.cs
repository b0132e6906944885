/*
 * Four status values; OK comes first, so a default or unset value reads as OK.
 */
using System.Collections.Concurrent;

namespace DraraLix.Common.Classes
{
    public enum En50160Status
    {
        OK,
        Not7Days,
        MissingData,
        LimitViolation,
    }
}
