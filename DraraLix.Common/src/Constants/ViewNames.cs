using DraraLix.Common.BaseClasses;

namespace DraraLix.Common.Constants
{
    /// <summary>
    /// Names of the shell's views, as <see cref="StringConst"/> gives them; the start view is the home view.
    /// </summary>
    public static class ViewNames
    {
        public const string StartView = StringConst.SHELLHOMEVIEW;

        /// <summary>The runtime's start view.</summary>
        public const string InfoView = StringConst.SHELLINFOVIEW;

        /// <summary>The runtime's licence view.</summary>
        public const string LicenseView = "LicenseView";

        /// <summary>The runtime's empty view that clears its menu region.</summary>
        public const string EmptyView = "EmptyView";

        /// <summary>The SCADA module's screen view, registered under its full type name.</summary>
        public const string SmartView = "DraraLix.Scada.Views.Screens.Screen";
    }
}
