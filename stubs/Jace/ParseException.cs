// Stand-in for Jace.NET's ParseException: a formula that cannot be read.
using System;

namespace Jace
{
    public class ParseException : Exception
    {
        public ParseException(string message) : base(message)
        {
        }
    }
}
