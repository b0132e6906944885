#region Using directives

using System;
using System.Reflection;
using System.Runtime.InteropServices;
using App;

#endregion

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle("DraraLix.Shell")]
[assembly: AssemblyDescription("DraraLix Shell application")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("ALDENOR Informationstechnik GmbH")]
[assembly: AssemblyProduct("DraraLix.Shell")]
[assembly: AssemblyCopyright("(c) 2009-2013 ALDENOR Informationstechnik GmbH. All Rights Reserved.")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Setting ComVisible to false makes the types in this assembly not visible 
// to COM components.  If you need to access a type in this assembly from 
// COM, set the ComVisible attribute to true on that type.
[assembly: ComVisible(false)]
[assembly: AssemblyInfo("2015.37.1.4")]

// The following GUID is for the ID of the typelib if this project is exposed to COM
[assembly: Guid("6052d793-7d51-4ec9-8735-57b46cf6bf57")]

namespace App
{
    [AttributeUsage (AttributeTargets.Assembly)]
    class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute (String str)
        {
        }
    }
}
