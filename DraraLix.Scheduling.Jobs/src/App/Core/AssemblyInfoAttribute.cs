/*
 * Defines an attribute that accepts a description string but keeps nothing from it.
 */
using System;

namespace App.Core
{
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string description)
        {
        }
    }
}
