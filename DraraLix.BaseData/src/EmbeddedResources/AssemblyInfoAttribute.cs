/*
 * An attribute whose constructor takes a description string but stores nothing.
 */
using System;

namespace EmbeddedResources
{
	internal class AssemblyInfoAttribute : Attribute
	{
		public AssemblyInfoAttribute(string description)
		{
		}
	}
}
