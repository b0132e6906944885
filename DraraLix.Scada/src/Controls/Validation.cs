using DraraLix.Scada.Resources;

namespace DraraLix.Scada.Controls
{
    /// <summary>
    /// The controls' validation messages.
    /// </summary>
    internal static class Validation
    {
        /// <summary>
        /// Read from the module strings on each access, so these follow the current culture.
        /// </summary>
        public static string XPosError { get { return ModuleStrings.validationXPosCannotBeZero; } }
        public static string YPosError { get { return ModuleStrings.validationYPosCannotBeZero; } }
        public static string DigitosEnteirosError { get { return ModuleStrings.validationNumberOfDigitsCannotBeSmallerThenOne; } }
        /// <summary>
        /// These two are constants and do not follow the culture.
        /// </summary>
        public const string HeightError = "The height must be greater than zero.";
        public const string WidthError = "The width must be greater than zero.";
    }
}
