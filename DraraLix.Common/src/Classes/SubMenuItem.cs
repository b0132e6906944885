using System.Collections.ObjectModel;

namespace DraraLix.Common.Classes
{
    /// <summary>
    /// Recursive menu node. Each item can hold its own SubMenuItems, so the nesting depth is
    /// unbounded.
    /// </summary>
    public class SubMenuItem
    {
        /// <summary>
        /// Typed as object so that either text or an image can be placed here.
        /// </summary>
        private object _content;                                    //item content (string or image)
        private ObservableCollection<SubMenuItem> _subMenuItems;    //sub-menu contained in menu item

        #region CONSTRUCTORS

        public SubMenuItem()
        {
            // Every node starts with an empty child list, so a leaf is an item whose SubMenuItems
            // has Count 0, not null.
            SubMenuItems = new ObservableCollection<SubMenuItem>();
        }

        #endregion



        #region PUBLIC PROPERTIES

        //item content (string or image)
        public object Content
        {
            get { return _content; }
            set { _content = value; }
        }

        //sub-menu contained in menu item
        public ObservableCollection<SubMenuItem> SubMenuItems
        {
            get { return _subMenuItems; }
            set { _subMenuItems = value; }
        }

        #endregion
    }
}
