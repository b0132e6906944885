using System.Linq;
using DraraLix.Common.Controls;
using DraraLix.DataLayer.DataClasses;

namespace DraraLix.Sources.ViewModels
{
	/// <summary>
	/// The overview tree handed to its control, hidden groups removed when saving, and the channels of
	/// sources that belong to selection groups added to those groups once they have their ids.
	/// </summary>
	public partial class SourcesViewModel
	{
		private bool _canInitializeDatabase;

		public bool CanInitializeDatabase
		{
			get { return _canInitializeDatabase; }
			set { SetProperty(ref _canInitializeDatabase, value); }
		}

		/// <summary>The overview's tree control shows this view model's tree.</summary>
		public void Initialize(XamDataTreeExtended tree)
		{
			Tree = tree;
			UpdateTreeItems();
		}

		/// <summary>Builds the tree and the overview menu anew from the groups and sources.</summary>
		private void UpdateTree()
		{
			BuildTree();
			BuildMenu();
		}

		/// <summary>Hands the tree items to the tree control.</summary>
		private void UpdateTreeItems()
		{
			if (Tree != null)
				Tree.DataSource = TreeItems;
		}

		/// <summary>
		/// A group the user hid (and confirmed) is deleted with the next save, as long as it holds no
		/// sub-groups and no sources, the rule that also applies to deleting a group.
		/// </summary>
		private void RemoveUnVisibleGroups()
		{
			foreach (var group in Groups.Where(g => !g.Visible && g.Groups.Count == 0 && g.Sources.Count == 0).ToList())
			{
				_dbContext.Groups.Remove(group);
				Groups.Remove(group);
				_treeViewIsDirty = true;
			}
		}

		/// <summary>
		/// A source that belongs to a selection group brings its channels into that group: channels
		/// saved since (now that they have ids) are added to it.
		/// </summary>
		private void AddToSelectionGroups()
		{
			var added = false;
			foreach (var member in _dbContext.SelectionGroupSources.ToList())
			{
				var source = _dbContext.Sources.Local.FirstOrDefault(s => s.Id == member.SourceId);
				if (source == null)
					continue;
				foreach (var channel in source.Channels.Where(c => c.Id > 0))
				{
					if (_dbContext.SelectionGroupChannels.Any(c => c.SelectionGroupId == member.SelectionGroupId && c.SourceId == source.Id && c.ChannelId == channel.Id))
						continue;
					_dbContext.SelectionGroupChannels.Add(new SelectionGroupChannel
					{
						SelectionGroupId = member.SelectionGroupId,
						SourceId = source.Id,
						ChannelId = channel.Id
					});
					added = true;
				}
			}
			if (added)
				_dbContext.SaveChanges();
		}
	}
}
