/*
 * Declares the contract of a history view model for one channel of a source over a date range. It
 * shows recorded values either as a list or as an Infragistics XamDataChart with a selectable
 * graph style. It also covers automatic refresh settings, screenshot save and print, and the
 * toolbar commands it shares with the sources screen.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Infragistics.Controls.Charts;
using Microsoft.Practices.Prism.Commands;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Sources.ViewModels;

namespace DraraLix.Sources.Interfaces
{
	public interface IHistoryDataViewModel
	{
		/// <summary>
		/// Source has a getter only, while Channel, StartDate and EndDate can be set by callers.
		/// </summary>
		Source Source { get; }
		Channel Channel { get; set; }
		DateTime StartDate { get; set; }
		DateTime EndDate { get; set; }
		List<Source> Sources { get; }
		List<Channel> Channels { get; }
		bool ShowList { get; set; }
		bool ShowGraph { get; }
		List<RecordedValue> HistoryList { get; set; }
		IEnumerable<RefreshListItem> RefreshListItems { get; }
		/// <summary>
		/// The timer flag and the selected refresh item are both settable, so they can be changed
		/// independently.
		/// </summary>
		bool AutomaticRefreshTimerEnabled { get; set; }
		RefreshListItem SelectedRefreshListItem { get; set; }
		UIElement View { get; set; }
		FrameworkElement Legenda { get; set; }
		XamDataChart Graph { get; set; }
		DelegateCommand LoadHistoryCommand { get; }
		DelegateCommand OkCommand { get; }
		/// <summary>
		/// There are five read-only graph style flags, and each one pairs with the command of the
		/// same name declared below.
		/// </summary>
		bool ShowColumnGraph { get; }
		bool ShowLineGraph { get; }
		bool ShowScatterGraph { get; }
		bool ShowSplineGraph { get; }
		bool ShowStepLineGraph { get; }
		DelegateCommand ShowColumnGraphCommand { get; }
		DelegateCommand ShowLineGraphCommand { get; }
		DelegateCommand ShowScatterGraphCommand { get; }
		DelegateCommand ShowSplineGraphCommand { get; }
		DelegateCommand ShowStepLineGraphCommand { get; }
		DelegateCommand SaveScreenshotCommand { get; }
		DelegateCommand PrintScreenshotCommand { get; }
		// The commands of the sources toolbar (SourcesViewModel).
		DelegateCommand ShowGraphCommand { get; }
		DelegateCommand ShowGraphPropertiesCommand { get; }
		DelegateCommand PrepareExportCommand { get; }
		DelegateCommand ExportSymbolMapCommand { get; }
		DelegateCommand ShowMapCommand { get; }
		DelegateCommand ShowPqInterrupCommand { get; }
		DelegateCommand ShowPqSwellCommand { get; }
	}
}
