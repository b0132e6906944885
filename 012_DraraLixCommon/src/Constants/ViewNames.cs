namespace DraraLix.Common.Constants
{
    /// <summary>
    /// Names under which the shell registers its own views for navigation: the start (home) view and the
    /// information (about and licence) view.
    /// </summary>
    public static class ViewNames
    {
        public const string StartView = BaseClasses.StringConst.SHELLHOMEVIEW;
        public const string InfoView = BaseClasses.StringConst.SHELLINFOVIEW;
    }
}
