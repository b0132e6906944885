/*
 * Managed declaration of a native type with no fields; CopyFrom takes two handle pointers and
 * leaves both unchanged.
 */
using System.Diagnostics.CodeAnalysis;

using System.Runtime.CompilerServices;
using Microsoft.VisualC;

namespace std
{
    [NativeCppClass]
    [MiscellaneousBits(64)]
    [DebugInfoInPDB]
    internal struct NativeHandle
    {
        [SpecialName]
        public static unsafe void CopyFrom(NativeHandle* a, NativeHandle* s)
        {
        }
    }
}
