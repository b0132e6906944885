// Names the sources module's views are registered under (SourcesModuleInitializer) and navigated to.
using DraraLix.Common.BaseClasses;

namespace DraraLix.Sources
{
    public static class ViewNames
    {
        public const string SourcesViewName = StringConst.SOURCESOVERVIEW;
        public const string GroupDetailsViewName = StringConst.SOURCESGROUPVIEW;
        public const string SourceDetailsViewName = StringConst.SOURCESSOURCEVIEW;
        /// <summary>The shell's start view.</summary>
        public const string InitialsViewName = StringConst.SHELLHOMEVIEW;
    }
}
