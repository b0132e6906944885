/*
 * Supplies every installed system font family to a property grid drop-down, ordered by each
 * family's string form so the list reads alphabetically.
 */
using System.Windows.Media;
using System.Linq;
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;

namespace DraraLix.Scada.Classes
{
    public class SortedFontNamesSource : IItemsSource
    {
        #region IItemsSource Members

        public ItemCollection GetValues()
        {
            var items = new ItemCollection();
            
            var fonts = Fonts.SystemFontFamilies;
            foreach (var font in fonts.OrderBy(x => x.ToString()))
            {
                items.Add(font);
            }
            return items;
        }

        #endregion IItemsSource Members
    }
}
