using Microsoft.Practices.Prism.Commands;
using DraraLix.Common.BaseClasses;
using DraraLix.Common.PublicClasses;

namespace DraraLix.Sources.ViewModels
{
	/// <summary>
	/// The history view model's texts, its recorded-values query and the commands of the sources toolbar.
	/// </summary>
	public partial class HistoryDataViewModel
	{
		/// <summary>Recorded values of one channel of one source in a time range (parameters: source, channel, start, end).</summary>
		private const string QUERY_RECORDEDVALUES_GET =
			"SELECT datetime2 AS Timestamp, Source_Id AS SourceId, sourcetag AS SourceTag, Channel_Id AS ChannelId, channeltag AS ChannelTag, " +
			"unit AS Unit, value AS Value, deltavalue AS DeltaValue FROM RecordedValue " +
			"WHERE Source_Id = @p0 AND Channel_Id = @p1 AND datetime2 >= @p2 AND datetime2 <= @p3 ORDER BY datetime2";

		private const string ERROR_NO_DATA_AVAILABLE = "No recorded values in the database.";
		private const string ERROR_LOADHISTORY = "The history could not be loaded.";
		private const string ERROR_DATASAVE = "The history could not be saved.";
		private const string ERROR_GRAPH_NOTFOUND = "There is no graph to print.";
		private const string ERROR_ACTION_UNKNOWN = "Unknown report action {0}.";
		private const string ERROR_WHITE_TO_BLACK = "Only a chart can switch white and black.";
		private const string STRING_CH_SRCH = "Source {0} or channel {1} is not chosen.";
		private const string STRING_RECORDSCNT = "{0} recorded values read.";
		private const string REFRESH_LABEL_1_SECOND = "1 second";
		private const string REFRESH_LABEL_5_SECONDS = "5 seconds";
		private const string REFRESH_LABEL_10_SECONDS = "10 seconds";
		private const string REFRESH_LABEL_30_SECONDS = "30 seconds";
		private const string REFRESH_LABEL_1_MINUTE = "1 minute";
		private const string REFRESH_LABEL_5_MINUTES = "5 minutes";
		private const string REFRESH_LABEL_10_MINUTES = "10 minutes";
		/// <summary>The report template (Reports table) of a source's history graph and its parameters.</summary>
		private const string REPORT_SOURCE_GRAPH = "SourceGraph";
		private const string REPORT_FILE_NAME = "GraphPrintData";
		private const string REPORT_PARAM_INI = "pStart";
		private const string REPORT_PARAM_END = "pEnd";
		/// <summary>The shell's start view, shown after OK.</summary>
		private const string VIEW_MAIN = StringConst.SHELLHOMEVIEW;

		private DelegateCommand _prepareExportCommand;
		private DelegateCommand _unavailableCommand;

		/// <summary>"Line or bar" on the sources toolbar: the line graph.</summary>
		public DelegateCommand ShowGraphCommand { get { return ShowLineGraphCommand; } }

		/// <summary>"Export" on the sources toolbar: the graph report's export branch.</summary>
		public DelegateCommand PrepareExportCommand
		{
			get { return _prepareExportCommand ?? (_prepareExportCommand = new DelegateCommand(() => HandleGraphReport(Constants.REPORT_ACTION_EXPORT), GraphHasSeries)); }
		}

		/// <summary>
		/// Graph properties, symbol map, map, interruption and swell on the sources toolbar: nothing in the
		/// client does these, so their menu items stay disabled.
		/// </summary>
		public DelegateCommand ShowGraphPropertiesCommand { get { return Unavailable; } }
		public DelegateCommand ExportSymbolMapCommand { get { return Unavailable; } }
		public DelegateCommand ShowMapCommand { get { return Unavailable; } }
		public DelegateCommand ShowPqInterrupCommand { get { return Unavailable; } }
		public DelegateCommand ShowPqSwellCommand { get { return Unavailable; } }

		private DelegateCommand Unavailable
		{
			get { return _unavailableCommand ?? (_unavailableCommand = new DelegateCommand(() => { }, () => false)); }
		}
	}
}
