namespace DraraLix.DataLayer.DataClasses
{
    // The columns the screen element maps bind: the method an element calls, and the picture of
    // the switches.

    public partial class ScreenDateTimeElement
    {
        /// <summary>
        /// Without [NotMapped], Entity Framework maps each of these members to a column of the same
        /// name, so a rename changes the column it binds.
        /// </summary>
        public string DateTimeMethod { get; set; }
    }

    public partial class ScreenGraphElement
    {
        public string GraphMethod { get; set; }
    }

    public partial class ScreenHotSpot
    {
        public string HotSpotMethod { get; set; }
    }

    public partial class ScreenNumericDisplay
    {
        public string NumericDisplayMethod { get; set; }
    }

    public partial class ScreenPushButton
    {
        public string ClickMethod { get; set; }
    }

    public partial class ScreenRadialGauge
    {
        public string RadialGaugeMethod { get; set; }
    }

    public partial class ScreenTextElement
    {
        public string TextMethod { get; set; }
    }

    public partial class ScreenValueDisplay
    {
        public string ValueDisplayMethod { get; set; }
    }

    public partial class ScreenSwitch
    {
        /// <summary>
        /// A byte[] with no length attribute maps to a binary column with no size limit.
        /// </summary>
        public byte[] Image { get; set; }
    }

    public partial class ScreenToggleSwitch
    {
        public byte[] Image { get; set; }
    }
}
