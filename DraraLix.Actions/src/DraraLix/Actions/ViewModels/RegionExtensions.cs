using System.Linq;
using Microsoft.Practices.Prism.Regions;

namespace DraraLix.Common.Extensions
{
    /// <summary>
    /// Closes a screen by removing its views of the given type from the region.
    /// </summary>
    internal static class RegionExtensions
    {
        internal static void RemoveView<T>(this IRegion region)
        {
            foreach (var view in region.Views.OfType<T>().ToList())
                region.Remove(view);
        }
    }
}
