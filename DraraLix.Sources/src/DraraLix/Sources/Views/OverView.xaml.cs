/*
 * Shows a data tree bound to the sources view model and answers channel-detail requests from the
 * event aggregator by placing a modal dialog in the root grid. ShowChannelDetails keeps the
 * request message and the dialog in fields, and btnOk_Click and OnNavigatedFrom read those fields
 * to close the dialog and hand a result to the message callback. Each handler adds context to an
 * exception and rethrows it.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using DraraLix.Common.Controls;
using DraraLix.Common.Events;
using DraraLix.Common.Messages;
using DraraLix.Resources.Classes;
using DraraLix.Sources.Interfaces;
using Unme.Common;

namespace DraraLix.Sources.Views
{
	/// <summary>
	/// Interaction logic for OverView.xaml
	/// </summary>
	public partial class OverView : UserControl, INavigationAware
	{
		private readonly ISourcesViewModel _vm;
		private readonly IRegionManager _rg;
		private readonly IEventAggregator _ag;

		private ShowChannelDetailsMessage _channelDetailMessage;
		private DraraLixDialogWindow _channelDetails;

		public OverView(IRegionManager rg, IEventAggregator ag, ISourcesViewModel vm, IHistoryDataViewModel histVm)
		{
			_ag = ag;
			_rg = rg;
			_vm = vm;

			DataContext = vm;
			// Set before InitializeComponent so that bindings in the view format values with the
			// current culture and not the WPF default language.
			Language = XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag);
			InitializeComponent();
			ag.GetEvent<ShowChannelDetailsEvent>().Subscribe(ShowChannelDetails);
			// Must follow InitializeComponent, because the xamDataTree field is assigned there and
			// is null before it.
			vm.Initialize(xamDataTree);
			histVm.View = this;
		}

		private void ShowChannelDetails(ShowChannelDetailsMessage message)
		{
			ChannelDetails channelDetails = null;
			DraraLixDialogWindow channelDetailsWindow = null;

			try
			{
                // A new request overwrites the pending message and dialog; an earlier unanswered
                // callback is not called here.
                _channelDetailMessage = message;
				_channelDetails = channelDetailsWindow = new DraraLixDialogWindow
				{
					WindowBorderVisibility = Visibility.Hidden,
					TitleBarVisibility = Visibility.Hidden,
					StartupPosition = Infragistics.Controls.Interactions.StartupPosition.Manual,
					Modal = true
				};

				_channelDetails.SetResourceReference(StyleProperty, "EditDialogWindowStyle");

				channelDetails = new ChannelDetails(_ag, _vm);
				channelDetails.btnOk.Click += btnOk_Click;
				// Cancel shares the OK handler, which tells the two buttons apart by the sender's
				// Name.
				channelDetails.btnCancel.Click +=  btnOk_Click;
				
				_channelDetails.Content = channelDetails;
				// Opens as soon as it becomes part of the visual tree.
				_channelDetails.IsOpen = true;

				// add channelDetails
                grdOverviewRoot.Children.Add(_channelDetails);
			}
			catch (System.Exception e)
			{
				e.AddContextInfo(this, message, channelDetails, channelDetailsWindow);
				throw;
			}
		}

		#region Implementation of INavigationAware

		public void OnNavigatedTo(NavigationContext navigationContext)
		{
			try
			{
				// do nothing
			}
			catch (System.Exception e)
			{
				e.AddContextInfo(this, navigationContext);
				throw;
			}
		}

		public bool IsNavigationTarget(NavigationContext navigationContext)
		{
			try
			{
				return true;
			}
			catch (System.Exception e)
			{
				e.AddContextInfo(this, navigationContext);
				throw;
			}
		}

		public void OnNavigatedFrom(NavigationContext navigationContext)
		{
			try
			{
				// Clears the details outlet region of the overview before the pending dialog is
				// closed.
				_rg.RemoveOutletRegionValue(VendorConstants.SC_SC_VIEW_NAME_NAVS_OVERVIEW, DraraLixRegionConstants.SC_RT_DETAILS_VIEW_KEY);

				if (_channelDetails != null)
				{
					// Leaving the view hides the dialog rather than taking it out of the grid, and
					// the requester is then told true.
					_channelDetails.WindowState = Infragistics.Controls.Interactions.WindowState.Hidden;
					_channelDetails = null;
					if (_channelDetailMessage != null)
					{
						if (_channelDetailMessage.Callback != null)
						{
							_channelDetailMessage.Callback(true);
							_channelDetailMessage = null;
						}
					}
				}
                
                // clear configuration
				xamDataTree.DataSource = null;
			}
			catch (System.Exception e)
			{
				e.AddContextInfo(this, navigationContext);
				throw;
			}
		}

        #endregion

		private void xamDataTree_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				// Runs once the tree is loaded, so every node starts expanded.
				xamDataTree.ExpandAll();
			}
			catch (System.Exception ex)
			{
				ex.AddContextInfo(this, sender, e);
				throw;
			}
		}

		private void btnOk_Click(object sender, RoutedEventArgs e)
		{
			Button btnOk = null;
			bool dialogResult = false;
			try
			{
				btnOk = sender as Button;
				// A Button named "btnOk" gives true, "btnCancel" gives false, and a sender that is
				// not a Button gives false.
				dialogResult = btnOk != null && btnOk.Name.Contains("Ok");

				// Taking the dialog out of the grid closes it, since it was opened by being added
				// there.
				grdOverviewRoot.Children.Remove(_channelDetails);
				_channelDetails = null;
				if (_channelDetailMessage != null)
				{
					if (_channelDetailMessage.Callback != null)
					{
						// The result reaches the requester only through the callback; with a null
						// callback the message stays held and nothing is reported.
						_channelDetailMessage.Callback(dialogResult);
						_channelDetailMessage = null;
					}
				}
			}
			catch (System.Exception ex)
			{
				ex.AddContextInfo(this, sender, e, btnOk, dialogResult);
				throw;
			}
		}
	}
}
