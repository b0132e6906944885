/*
 * Maps a master-list item to a target-list item and back, both typed only as object.
 */
using System;
using System.Collections.Concurrent;

namespace DraraLix.Common.Helpers
{
    public interface IListItemConverter
    {
        object Convert(object masterListItem);
        object ConvertBack(object targetListItem);
    }
}
