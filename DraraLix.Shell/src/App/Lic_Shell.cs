namespace App
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    internal sealed class NativeMethods
    {
        /// <summary>
        /// Access right for OpenProcess; 0x400 is the Windows PROCESS_QUERY_INFORMATION value.
        /// </summary>
        internal const uint ProcessQueryInformation = 0x400;
        /// <summary>
        /// 0x40 is the Windows PAGE_EXECUTE_READWRITE memory protection value.
        /// </summary>
        internal const uint PageExecuteReadWrite = 0x40;
        internal const int NoFlags = 0;
        private static bool isChecked;

        [DllImport("kernel32.dll", EntryPoint="SetLastError", ExactSpelling=true)]
        internal static extern void SetLastError(uint errorCode);
        [DllImport("kernel32.dll", EntryPoint="CloseHandle", ExactSpelling=true)]
        internal static extern int CloseHandle(IntPtr handle);
        [DllImport("kernel32.dll", EntryPoint="OpenProcess", ExactSpelling=true)]
        internal static extern IntPtr OpenProcess(uint desiredAccess, int inheritHandle, uint processId);
        [DllImport("kernel32.dll", EntryPoint="GetCurrentProcessId", ExactSpelling=true)]
        internal static extern uint GetCurrentProcessId();
        /// <summary>
        /// SetLastError is on so Marshal.GetLastWin32Error can report why the load failed; a failed
        /// load returns IntPtr.Zero.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint="LoadLibrary", SetLastError=true, CharSet=CharSet.Auto)]
        internal static extern IntPtr LoadLibrary(string fileName);
        /// <summary>
        /// GetProcAddress is bound several times, each with a different delegate return type, so
        /// the marshaller turns the export's address into that delegate. The procName must match an
        /// ANSI export name.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint="GetProcAddress", CharSet=CharSet.Ansi, ExactSpelling=true)]
        internal static extern QueryProcessInformationDelegate GetProcAddress(IntPtr module, string procName);
        [DllImport("kernel32.dll", EntryPoint="GetProcAddress", CharSet=CharSet.Ansi, ExactSpelling=true)]
        internal static extern QueryDebugPortDelegate GetProcAddress2(IntPtr module, string procName);
        [DllImport("kernel32.dll", EntryPoint="GetProcAddress", CharSet=CharSet.Ansi, ExactSpelling=true)]
        internal static extern CheckDebuggerPresentDelegate GetProcAddress3(IntPtr module, string procName);
        [DllImport("kernel32.dll", EntryPoint="GetProcAddress", CharSet=CharSet.Ansi, ExactSpelling=true)]
        internal static extern ParameterlessDelegate GetProcAddress4(IntPtr module, string procName);
        [DllImport("kernel32.dll", EntryPoint="GetProcAddress", CharSet=CharSet.Ansi, ExactSpelling=true)]
        internal static extern DebugOutputDelegate GetProcAddress5(IntPtr module, string procName);
        [DllImport("kernel32.dll", EntryPoint="GetProcAddress", CharSet=CharSet.Ansi, ExactSpelling=true)]
        internal static extern EnumWindowsDelegate GetProcAddress6(IntPtr module, string procName);
        [DllImport("user32.dll", EntryPoint="GetClassName", CharSet=CharSet.Auto)]
        internal static extern int GetClassName(IntPtr windowHandle, StringBuilder className, int maxCount);

        /// <summary>
        /// ProcessBasicInformation is a class, so it is passed by reference and filled in place.
        /// </summary>
        internal delegate int QueryProcessInformationDelegate(IntPtr ProcessHandle, int ProcessInformationClass, ProcessBasicInformation ProcessInformation, uint ProcessInformationLength, out uint ReturnLength);

        internal delegate int QueryDebugPortDelegate(IntPtr ProcessHandle, int ProcessInformationClass, out uint debugPort, uint ProcessInformationLength, out uint ReturnLength);

        internal delegate int ParameterlessDelegate();

        internal delegate void DebugOutputDelegate([MarshalAs(UnmanagedType.LPStr)] string lpOutputString);

        internal delegate int CheckDebuggerPresentDelegate(IntPtr hProcess, ref int pbDebuggerPresent);

        /// <summary>
        /// Keep the delegate referenced for the whole enumeration, or the garbage collector may
        /// reclaim it while native code still calls it.
        /// </summary>
        internal delegate int EnumWindowsProc(IntPtr wnd, IntPtr lParam);

        internal delegate int EnumWindowsDelegate(EnumWindowsProc lpEnumFunc, IntPtr lParam);

        /// <summary>
        /// Field order and IntPtr widths must match the native structure on both 32-bit and 64-bit
        /// processes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal sealed class ProcessBasicInformation
        {
            internal IntPtr Reserved1;
            internal IntPtr PebBaseAddress;
            internal IntPtr Reserved2;
            internal IntPtr Reserved3;
            internal IntPtr UniqueProcessId;
            internal IntPtr InheritedFromUniqueProcessId;
        }
    }

    internal sealed class DebugGuard
    {
        /// <summary>
        /// The guard stays on unless some code sets this to false.
        /// </summary>
        internal static bool enabled = true;

        public static bool IsEnabled
        {
            get
            {
                try
                {
                    return enabled;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Log(exception);
                    // A bare throw keeps the original stack trace after ExceptionLogger.Log has seen
                    // the exception.
                    throw;
                }
            }
        }
    }
}
