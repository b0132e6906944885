/*
 * Custom attribute that takes one string argument and keeps nothing of it.
 */
using System;

namespace Core
{
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
