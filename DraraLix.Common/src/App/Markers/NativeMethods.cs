namespace App.Markers {
	using DraraLix.Common.Classes;
	using System;
	using System.Runtime.InteropServices;
	using System.Text;

	/// <summary>
	/// Internal P/Invoke declarations for kernel32 and user32 calls. Each GetProcAddress overload
	/// returns the export as a typed delegate, so a caller can invoke it directly.
	/// </summary>
	internal sealed class NativeMethods {
		/// <summary>
		/// 1024 and 64 are passed as access-right masks, for example to OpenProcess.
		/// </summary>
		internal const uint DefaultAccessMask = 1024u;
		internal const uint ReadAccessMask = 64u;
		internal const int NoneValue = 0;
		/// <summary>
		/// Sequential layout keeps the field order that native code writes into. Reordering or
		/// removing fields would shift every later field.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		internal sealed class ProcessBasicInformation {
			/// <summary>
			/// Every field is IntPtr, so the struct size follows the process bitness: 6 × 8 = 48
			/// bytes in 64-bit and 6 × 4 = 24 bytes in 32-bit.
			/// </summary>
			internal IntPtr reserved1;
			internal IntPtr pebBaseAddress;
			internal IntPtr reserved2;
			internal IntPtr reserved3;
			internal IntPtr uniqueProcessId;
			internal IntPtr inheritedFromUniqueProcessId;
		}
		[DllImport("kernel32.dll", EntryPoint = "SetLastError", ExactSpelling = true)]
		internal static extern void SetLastError(uint dwErrCode);
		[DllImport("kernel32.dll", EntryPoint = "CloseHandle", ExactSpelling = true)]
		internal static extern int CloseHandle(IntPtr p0);
		[DllImport("kernel32.dll", EntryPoint = "OpenProcess", ExactSpelling = true)]
		internal static extern IntPtr OpenProcess(uint dwDesiredAccess, int bInheritHandle, uint dwProcId);
		[DllImport("kernel32.dll", EntryPoint = "GetCurrentProcessId", ExactSpelling = true)]
		internal static extern uint GetCurrentProcessId();
		/// <summary>
		/// SetLastError = true lets the caller read the failure code through
		/// Marshal.GetLastWin32Error after a zero handle is returned.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Auto, SetLastError = true)]
		internal static extern IntPtr LoadLibrary(string lpFileName);
		/// <summary>
		/// These overloads all bind to the same GetProcAddress export and differ only in the
		/// delegate type they return. ANSI marshaling is required because GetProcAddress takes an
		/// ANSI name.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
		internal static extern QueryProcessInformationDelegate GetProcAddressForProcessInfo(IntPtr hModule, string procName);
		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
		internal static extern QueryProcessDebugPortDelegate GetProcAddressForQueryDebugPort(IntPtr hModule, string procName);
		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
		internal static extern CheckRemoteDebuggerPresentDelegate GetProcAddressForRemoteDebugger(IntPtr hModule, string procName);
		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
		internal static extern NoArgumentDelegate GetProcAddressForNoArguments(IntPtr hModule, string procName);
		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
		internal static extern OutputDebugStringDelegate GetProcAddressForOutputDebugString(IntPtr hModule, string procName);
		[DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, ExactSpelling = true)]
		internal static extern EnumWindowsFunction GetProcAddressForEnumWindows(IntPtr hModule, string procName);
		/// <summary>
		/// The caller supplies the buffer and its capacity in p2. The return value is the number of
		/// characters copied, or 0 on failure.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetClassName", CharSet = CharSet.Auto)]
		internal static extern int GetClassName(IntPtr wnd, StringBuilder p1, int p2);

		/// <summary>
		/// ProcessBasicInformation is a class, so it is marshaled by reference and the native side
		/// fills the same object the caller passed in.
		/// </summary>
		internal delegate int QueryProcessInformationDelegate(IntPtr ProcessHandle, int ProcessInformationClass, ProcessBasicInformation ProcessInformation, uint ProcessInformationLength, out uint ReturnLength);
		internal delegate int QueryProcessDebugPortDelegate(IntPtr ProcessHandle, int ProcessInformationClass, out uint debugPort, uint ProcessInformationLength, out uint ReturnLength);
		internal delegate int NoArgumentDelegate();
		/// <summary>
		/// LPStr marshals the text as an ANSI byte string.
		/// </summary>
		internal delegate void OutputDebugStringDelegate([MarshalAs(UnmanagedType.LPStr)] string lpOutputString);
		internal delegate int CheckRemoteDebuggerPresentDelegate(IntPtr hProcess, ref int pbDebuggerPresent);
		/// <summary>
		/// A nonzero return from this callback continues enumeration, and zero stops it.
		/// </summary>
		internal delegate int EnumWindowsProc(IntPtr wnd, IntPtr lParam);
		internal delegate int EnumWindowsFunction(EnumWindowsProc lpEnumFunc, IntPtr lParam);
	}
}
