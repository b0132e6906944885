using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using App.Core;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyInfo(DraraLix.BuildChangeItem.Descriptions.DraraLixScheduling_Jobs)]
[assembly: AssemblyTitle("DraraLix.Scheduling.Jobs")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("DraraLix AG")]
[assembly: AssemblyProduct("DraraLix.Scheduling.Jobs")]
[assembly: AssemblyCopyright("Copyright ©  2015")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Setting ComVisible to false makes the types in this assembly not visible 
// to COM components.  If you need to access a type in this assembly from 
// COM, set the ComVisible attribute to true on that type.
[assembly: ComVisible(false)]

// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
//
[assembly: AssemblyVersion(DraraLix.BuildChangeItem.VersionNumbers.DraraLixScheduling_Jobs)]
[assembly: AssemblyFileVersion(DraraLix.BuildChangeItem.VersionNumbers.DraraLixScheduling_Jobs)]
