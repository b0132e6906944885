/*
 * Holds a fixed set of lower-case function names and exposes them through the Functions property.
 * The static constructor builds the list once, before the class is first used. Nothing else in the
 * class assigns the list.
 */
using System.Collections.Generic;


namespace DraraLix.DataLayer.DataClasses
{
    public static class EclFunctions
    {
        #region [ Members ]

        private static List<string> _functions;
        #endregion

        #region [ Constructors ]

        /// <summary>
        /// Runs once, before Functions is first read, so the list is already filled when any caller
        /// reads it.
        /// </summary>
        static EclFunctions()
        {
            List<string> Funtions = new List<string>();

            // 28 names are added in alphabetical order, all in lower case.
            Funtions.Add("abs");
            Funtions.Add("acos");
            Funtions.Add("acosh");
            Funtions.Add("asin");
            Funtions.Add("asinh");
            Funtions.Add("atan");
            Funtions.Add("atan2");
            Funtions.Add("atanh");
            Funtions.Add("cbrt");
            Funtions.Add("ceil");
            Funtions.Add("conj");
            Funtions.Add("cos");
            Funtions.Add("cosh");
            Funtions.Add("exp");
            Funtions.Add("expm1");
            Funtions.Add("floor");
            Funtions.Add("ilogb");
            Funtions.Add("imag");
            Funtions.Add("int");
            Funtions.Add("log");
            Funtions.Add("log10");
            Funtions.Add("log1p");
            Funtions.Add("log2");
            Funtions.Add("logb");
            Funtions.Add("nearbyint");
            Funtions.Add("pow");
            Funtions.Add("proj");
            Funtions.Add("real");

            EclFunctions.Functions = Funtions;
        }

        #endregion
        #region [ Properties ]

        public static List<string> Functions
        {
            get
            {
                return _functions;
            }

            // The setter is private, so only the static constructor can replace the list.
            private set
            {
                _functions = value;
            }
        }

        #endregion
    }
}
