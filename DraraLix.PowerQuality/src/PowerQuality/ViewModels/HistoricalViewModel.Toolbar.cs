/*
 * Builds the historical power-quality view's toolbar menus and per-source device tree, loads the
 * list of sources, responds to source-change messages and drives graph generation. LoadData
 * replaces the shared _dbContext and fills Sources, and BuildOverviewDeviceTreeItems queries
 * channels through that same context. CurrentSourceChanged resets graph state when the source
 * changes, loads the new source with a short-lived context, rebuilds the tree and leaves only the
 * matching top-level item checkable. GenerateGraph toggles IsBusy around BuildUpGraph and
 * refreshes series and command states on success. Each method logs exceptions through
 * Logger.ExceptionTrap instead of rethrowing them.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Infragistics.Controls.Menus;
using Microsoft.Practices.Prism.Regions;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.Classes;
using DraraLix.Common.Messages;
using DraraLix.DataLayer;
using DraraLix.DataLayer.Interfaces;
using DraraLix.PowerQuality.Interfaces;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.Common.Helpers;
using DraraLix.Resources;

namespace DraraLix.PowerQuality.ViewModels
{
	public partial class HistoricalViewModel : ValidatingViewModel, IHistoricalViewModel, INavigationAware
	{
		private void BuildOverviewDeviceTreeItems(TreeItem sourceItem, BitmapImage groupImage, int sourceId)
		{
			var sourceIdLocal = sourceId;
			try
			{
				// Runs one query for the source's distinct channel group names, then one more
				// query per group below. For example, channels grouped Voltage, Voltage and
				// Current give two branch nodes.
				var channelGroups = _dbContext.Channels.Where(c => c.SourceId == sourceIdLocal).Select(c => c.Group).Distinct().ToList();
				foreach (var group in channelGroups)
				{
					var groupLocal = group;
					// Group nodes are branches that cannot be checked; only their channel leaves
					// carry measurement data.
					var item = new TreeItem
					{
						Image = groupImage,
						Text = groupLocal,
						IsCheckable = false,
						IsChecked = false,
						IsLeaf = false
					};
					var channels = _dbContext.Channels.Where(c => c.SourceId == sourceIdLocal && c.Group == groupLocal).ToList();
					foreach (var channel in channels)
					{
						// Each leaf stores the source and channel ids in MeasurementInfo, which
						// ties a tree selection to the channel it came from.
						var channelItem = new TreeItem {Text = channel.ChannelName, IsCheckable = false, IsChecked = false, IsLeaf = true, Parent = item, MeasurementInfo = new MeasurementInfo { SourceId = sourceIdLocal, ChannelId = channel.Id } };
						item.Children.Add(channelItem);
					}

					sourceItem.Children.Add(item);
				}
			}
			catch (Exception ex)
			{
				// Errors are logged and swallowed, so the groups already added to sourceItem stay
				// in place.
				Logger.ExceptionTrap(_ag, Localization.ErrorBuildingDeviceTree, ex);
			}
		}

		private void BuildToolbar()
		{
			// Returns early once the collection has items, so repeated calls do not add duplicate
			// buttons.
			if (this._toolbarItems != null && this._toolbarItems.Count > 0)
				return;

			// Toolbar order is graph type, limits, previous page, next page, and then the
			// previous-graph and next-graph buttons appended below.
			this._toolbarItems = new ObservableCollection<XamMenuItem>
			{
				BuildGraphTypeItem(),
				BuildLimitsItem(),
				new XamMenuItem { Icon = new Image { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.PowerQuality;component/Images/PrevGraph.png", UriKind.Absolute)) }, Header = Localization.PreviousPage, Command = PreviousPageCommand, CommandParameter = 0, InputGestureText = Localization.GraphType1 },
				new XamMenuItem { Icon = new Image { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.PowerQuality;component/Images/NextGraph.png", UriKind.Absolute)) }, Header = Localization.NextPage, Command = NextPageCommand, InputGestureText = Localization.GraphType1 }
			};
			// A binding with ElementName and no Path yields the element named DataChart itself.
			// The two graph buttons therefore receive the chart as their command parameter,
			// provided it can be resolved from the menu item's name scope.
			var graphTypeParameterBinding = new Binding();
			graphTypeParameterBinding.ElementName = "DataChart";

			var prevGraphToolbarButton = new XamMenuItem { Icon = new Image { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.PowerQuality;component/Images/PrevGraph.png", UriKind.Absolute)) }, Header = Localization.PreviousGraph, Command = PreviousGraphCommand, InputGestureText = Localization.GraphType1 };
			BindingOperations.SetBinding(prevGraphToolbarButton, XamMenuItem.CommandParameterProperty, graphTypeParameterBinding);
			this._toolbarItems.Add(prevGraphToolbarButton);

			var nextGraphToolbarButton = new XamMenuItem { Icon = new Image { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.PowerQuality;component/Images/NextGraph.png", UriKind.Absolute)) }, Header = Localization.NextGraph, Command = NextGraphCommand, InputGestureText = Localization.GraphType1 };
			BindingOperations.SetBinding(nextGraphToolbarButton, XamMenuItem.CommandParameterProperty, graphTypeParameterBinding);
			this._toolbarItems.Add(nextGraphToolbarButton);
		}

		private XamMenuItem BuildLimitsItem()
		{
			var limitsAndFilters = new XamMenuItem { Icon = new Image { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.PowerQuality;component/Images/Configure.png", UriKind.Absolute)) }, Header = Localization.Limits, SubmenuPreferredLocation = MenuItemPosition.Bottom, InputGestureText = Localization.GraphType1 };
			// Both entries share SetLimitCommand and differ only in the integer parameter: 1 for
			// Major and 2 for Minor.
			limitsAndFilters.Items.Add(new XamMenuItem { DataContext = this, Icon = new Image { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.PowerQuality;component/Images/Configure.png", UriKind.Absolute)) }, Header = Localization.Major, Command = SetLimitCommand, CommandParameter = 1 });
			limitsAndFilters.Items.Add(new XamMenuItem { DataContext = this, Icon = new Image { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.PowerQuality;component/Images/Configure.png", UriKind.Absolute)) }, Header = Localization.Minor, Command = SetLimitCommand, CommandParameter = 2 });
			return limitsAndFilters;
		}

		private XamMenuItem BuildGraphTypeItem()
		{
			var graphTypes = new XamMenuItem { DataContext = this, Icon = new Image { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.PowerQuality;component/Images/graph.png", UriKind.Absolute)) }, Header = Localization.GraphType, SubmenuPreferredLocation = MenuItemPosition.Bottom, InputGestureText = Localization.GraphType1 };

			// Each chart-style entry has its own command and no parameter. GenerateGraph
			// re-queries their CanExecute after data loads.
			graphTypes.Items.Add(new XamMenuItem { DataContext = this, Icon = new Image { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.PowerQuality;component/Images/GraphLine.png", UriKind.Absolute)) }, Header = Localization.Line, Command = ShowLineGraphCommand });

			graphTypes.Items.Add(new XamMenuItem { DataContext = this, Icon = new Image { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.PowerQuality;component/Images/step2.png", UriKind.Absolute)) }, Header = Localization.Step, Command = ShowStepLineGraphCommand });
			graphTypes.Items.Add(new XamMenuItem { DataContext = this, Icon = new Image { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.PowerQuality;component/Images/column.png", UriKind.Absolute)) }, Header = Localization.Column, Command = ShowColumnGraphCommand });
			graphTypes.Items.Add(new XamMenuItem { DataContext = this, Icon = new Image { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.PowerQuality;component/Images/GraphLine.png", UriKind.Absolute)) }, Header = Localization.Scatter, Command = ShowScatterGraphCommand });
			graphTypes.Items.Add(new XamMenuItem { DataContext = this, Icon = new Image { Source = new BitmapImage(new Uri("pack://application:,,,/DraraLix.PowerQuality;component/Images/column.png", UriKind.Absolute)) }, Header = Localization.Spline, Command = ShowSplineGraphCommand });

			return graphTypes;
		}

		private void LoadData()
		{
			try
			{
				_dbContext = null;
				// Every call creates a new context, so the channel queries that follow read from
				// this instance.
				_dbContext = new DraraLixDbContext();

				Sources = null;
				// The filter already requires PowerQualityDevice to be true, so the descending
				// sort on it has no effect and the list ends up ordered by Tag.
				Sources = new ObservableCollection<Source>(_dbContext.Sources
					.Where(s => s.PowerQualityDevice && s.ShowInPowerQuality)
					.OrderByDescending(s => s.PowerQualityDevice)
					.ThenBy(s => s.Tag));

				ActivateSourceTree = false;
			}
			catch (Exception ex)
			{
				Logger.ExceptionTrap(_ag, Localization.ErrorConnectingToDatabase, ex);
			}
		}

		private void CurrentSourceChanged(CurrentSourceChangedMessage mesg)
		{
			try
			{
				// Ignores negative ids and reselection of the current source. With Source1.Id of
				// 5, a message for 5 does nothing and a message for 7 switches sources.
				if (mesg.SourceId >= 0 && (Source1 == null || mesg.SourceId != Source1.Id))
				{
					// The reset runs only when a source was already shown, so the first selection
					// skips clearing the graphs.
					if (Source1 != null)
					{
						ClearGraphs();

						_dateSelectionDirty = false;
						LeftAxisMax = null;
						LeftAxisMin = null;
						SelectedGraphStartDate = null;
						SelectedGraphEndDate = null;
						PowerTableControl = null;
						PowerTableData = null;
					}

					// The source is read in its own disposed context rather than _dbContext. If
					// the id is not found, Source1 becomes null and the tree is still rebuilt.
					using (var dbContext = new DraraLixDbContext())
						Source1 = dbContext.Sources.FirstOrDefault(s => s.Id == mesg.SourceId);

					MeasurementTreeControl = null;
					TreeItems = null;
					BuildTree();

					if (Source1 != null && TreeItems != null && TreeItems.Count > 0)
					{
						foreach (var treeItem in TreeItems)
							treeItem.IsCheckable = treeItem.Text == Source1.Tag;
					}
				}
			}
			catch (Exception ex)
			{
				Logger.ExceptionTrap(_ag, Localization.ErrorChangingSource, ex);
			}
		}

		private void Ok()
		{
			// Only sends an invalid-date-range error message to the user.
			MessageSender.SendErrorMessage(_ag, Localization.InvalidData, Localization.PleaseSelectAValidDateRange);
		}

		private void GenerateGraph(bool? refreshData = true)
		{
			try
			{
				// Raising CanExecuteChanged right after setting IsBusy lets the generate button
				// update while the build runs.
				IsBusy = true;
				GenerateGraphCommand.RaiseCanExecuteChanged();
				// The maximum collection size is reset to 10 before every build.
				DataCollectionMaxSize = 10;

				// A null refreshData is treated as true, so data is reloaded unless false is
				// passed explicitly.
				var dataLoaded = BuildUpGraph(refreshData ?? true);
				if (dataLoaded)
				{
					// These notifications fire only when BuildUpGraph reports loaded data. On
					// failure the chart-type, limit, paging and graph commands keep their previous
					// enabled state.
					OnPropertyChanged(() => SeriesData);

					ShowLineGraphCommand.RaiseCanExecuteChanged();
					ShowStepLineGraphCommand.RaiseCanExecuteChanged();
					ShowColumnGraphCommand.RaiseCanExecuteChanged();
					ShowScatterGraphCommand.RaiseCanExecuteChanged();
					ShowSplineGraphCommand.RaiseCanExecuteChanged();
					ViewPowerTableCommand.RaiseCanExecuteChanged();
					SetLimitCommand.RaiseCanExecuteChanged();
					PreviousPageCommand.RaiseCanExecuteChanged();
					NextPageCommand.RaiseCanExecuteChanged();
					PreviousGraphCommand.RaiseCanExecuteChanged();
					NextGraphCommand.RaiseCanExecuteChanged();
				}
			}
			catch (Exception ex)
			{
				Logger.ExceptionTrap(_ag, Localization.ErrorGeneratingGraph, ex);
			}
			finally
			{
				// Runs even after an exception, so the view never stays busy and the generate
				// command is re-evaluated.
				IsBusy = false;
				GenerateGraphCommand.RaiseCanExecuteChanged();
			}
		}
	}
}
