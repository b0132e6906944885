/*
 * Managed view of a 28-byte native string that is reached only through pointers. CopyInit resets
 * the target to an empty state before Module1.StringAssign copies the source in, and Release
 * returns a string to that same state.
 */
using System.Diagnostics.CodeAnalysis;

using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    [NativeCppClass]
    [MiscellaneousBits(64)]
    [UnsafeValueType]
    [DebugInfoInPDB]
    internal struct StringObject
    {
        [SpecialName]
        public static unsafe void CopyInit(StringObject* a, StringObject* s)
        {
            *(int*)((byte*)a + 20) = 7;
            *(int*)((byte*)a + 16) = 0;
            *(short*)a = 0;
            Module1.StringAssign(a, s, 0u, uint.MaxValue);
        }

        [SpecialName]
        public static unsafe void Release(StringObject* a)
        {
            // At 8 or more, offset 0 holds a heap pointer to delete; the value 7 that CopyInit
            // sets stays below that threshold.
            if (8u <= (uint)(*(int*)((byte*)a + 20)))
            {
                Module1.delete(*(int*)a);
            }
            *(int*)((byte*)a + 20) = 7;
            *(int*)((byte*)a + 16) = 0;
            *(short*)a = 0;
            return;
        }
    }
}
