/*
 * Declares an attribute whose single string argument the constructor ignores.
 */
using System;

namespace App.Core
{
	internal class AssemblyInfoAttribute : Attribute
	{
		public AssemblyInfoAttribute(string str)
		{
		}
	}
}
