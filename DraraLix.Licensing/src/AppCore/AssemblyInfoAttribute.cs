/*
 * An attribute whose constructor accepts a string and discards it without storing anything.
 */
namespace AppCore
{
    using System;

    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
