/*
 * Lists the names of all stored screens for a property grid drop-down, reading them through a new
 * database context that is disposed once the query ends. Names that are null, empty or whitespace
 * are left out.
 */
using Xceed.Wpf.Toolkit.PropertyGrid.Attributes;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.DataClasses;
using System.Linq;

namespace DraraLix.Scada.Classes
{
    public class ScreenItemsSource : IItemsSource
    {
        public ItemCollection GetValues()
        {
            var items = new ItemCollection();

            using (var dbContext = new DraraLixDbContext())
            {
                var screens = dbContext.Screens.ToList();
                if (screens.Count > 0)
                    foreach (var screen in screens.Where(screen => !string.IsNullOrWhiteSpace(screen.ScreenName)))
                        items.Add(screen.ScreenName);
            }

            return items;
        }
    }
}
