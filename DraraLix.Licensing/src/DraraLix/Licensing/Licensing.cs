using System.Reflection;

namespace DraraLix.Licensing
{
    /// <summary>
    /// Where the licensed program and its licence configuration are: a configuration file named Local
    /// lies beside the program, any other name under the configuration path.
    /// </summary>
    public class Licensing
    {
        public const string Local = "Local";

        private static readonly Licensing instance = new Licensing();

        public static Licensing Instance
        {
            get { return instance; }
        }

        /// <summary>The file of the program the licence belongs to (the running application).</summary>
        public string ExecutableDependsOn
        {
            get { return (Assembly.GetEntryAssembly() ?? typeof(Licensing).Assembly).Location; }
        }
    }
}
