using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

namespace std
{
    /// <summary>
    /// Native narrow string of 28 bytes: characters (inline below a capacity of 16) or a pointer to them at
    /// offset 0, the length at offset 16 and the capacity at offset 20.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    [NativeCppClass]
    [MiscellaneousBits(64)]
    [UnsafeValueType]
    [DebugInfoInPDB]
    internal struct StringData
    {
    }
}
