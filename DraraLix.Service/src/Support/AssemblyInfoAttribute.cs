/*
 * Sets assembly-level metadata, including title, description, product, version, a fixed COM GUID
 * and fa-IR as the neutral resources language. It also declares a small attribute class that takes
 * one string.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;

[assembly: AssemblyTitle("DraraLix.Service")]
[assembly: AssemblyDescription("دامپایان، انتقال و ذخیره داده")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("belririo")]
[assembly: AssemblyProduct("سامانه اسمارت کالکت")]
[assembly: AssemblyCopyright("Copyright © 2015")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: Guid("e7f02fc5-f4b5-4e4f-baf4-f2fa26d8143d")]
[assembly: ComVisible(false)]
[assembly: CLSCompliant(true)]
[assembly: SecurityPermission(SecurityAction.RequestMinimum, SkipVerification = true)]
[assembly: AssemblyVersion("2015.37.1.4")]
[assembly: NeutralResourcesLanguage("fa-IR")]

namespace Support;

/// <summary>
/// Has no members and its constructor ignores the string, so applying it only stores the argument
/// in metadata.
/// </summary>
internal class AssemblyInfoAttribute : Attribute
{
	public AssemblyInfoAttribute(string str)
	{
	}
}
