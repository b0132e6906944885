using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("DraraLix.Reports")]
[assembly: AssemblyVersion("2015.37.1.4")]
