/*
 * A custom attribute that accepts one string argument and does not keep it.
 */
using System;

namespace DraraLix.Resources.Classes
{
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
