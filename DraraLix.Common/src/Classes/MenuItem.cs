using System.Collections.ObjectModel;

namespace DraraLix.Common.Classes
{
    /// <summary>
    /// Top-level menu header. The constructor gives it an empty submenu list so that items can be
    /// added right away.
    /// </summary>
    public class MenuItem
    {
        private string _text;                               //header menu item text
        private string _imageSource;                        //header menu item image
        private ObservableCollection<SubMenuItem> _subMenuItems;     //header menu item submenu items

        #region CONSTRUCTORS

        public MenuItem()
        {
            // Without this, binding or adding to SubMenuItems would see null. The setter can still
            // replace it with null or with another collection.
            SubMenuItems = new ObservableCollection<SubMenuItem>();
        }

        #endregion


        #region PUBLIC PROPERTIES

        //header menu item text
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        //header menu item image
        public string ImageSource
        {
            get { return _imageSource; }
            set { _imageSource = value; }
        }

        //header menu item submenu items
        public ObservableCollection<SubMenuItem> SubMenuItems
        {
            get { return _subMenuItems; }
            set { _subMenuItems = value; }
        }

        #endregion
    }
}
