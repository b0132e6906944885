using DraraLix.Common.BaseClasses;

namespace DraraLix.Common.Constants
{
    /// <summary>
    /// Names of the shell's views, as <see cref="StringConst"/> gives them; the start view is the home view.
    /// </summary>
    public static class ViewNames
    {
        public const string StartView = StringConst.SHELLHOMEVIEW;
    }
}
