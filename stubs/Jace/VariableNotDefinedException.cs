// Stand-in for Jace.NET's VariableNotDefinedException: a formula naming a variable it was not given.
using System;

namespace Jace
{
    public class VariableNotDefinedException : Exception
    {
        public VariableNotDefinedException(string message) : base(message)
        {
        }
    }
}
