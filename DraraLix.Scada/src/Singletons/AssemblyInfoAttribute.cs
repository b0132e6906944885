/*
 * Assembly-level attribute that takes one string and stores nothing.
 */
namespace Singletons
{
    using System;

    [AttributeUsage(AttributeTargets.Assembly)]
    internal class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
