/*
 * Defines plain message types that carry values and callbacks between parts of the program, with
 * no logic beyond storing and returning them. Request types whose constructor takes a callback
 * keep it behind a private setter, so it can be set only when the message is built. Their other
 * properties are public and can be filled in after construction. The report message has three
 * constructors for a data set source, an object-list source, or both, plus read-only aliases that
 * return the stored properties under other names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Principal;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;

using FastReport;
using Infragistics.Controls.Charts;
using Quartz;
using DraraLix.DataLayer.DataClasses;

namespace DraraLix.Common.Messages
{
    /// <summary>
    /// Each constructor leaves the properties of the source it does not take at null, and no
    /// constructor sets Report.
    /// </summary>
    public class ShowReportDesignMessage
    {
        public ShowReportDesignMessage(string reportName, string reportVersion, DataSet reportData, string reportDataSetName, Dictionary<string, object> parameters = null)
        {
            ReportName        = reportName;
            ReportVersion     = reportVersion;
            ReportData        = reportData;
            ReportDataSetName = reportDataSetName;
            // Parameters defaults to null when omitted, so readers must allow for a null
            // dictionary.
            Parameters        = parameters;
        }

        /// <summary>
        /// Object-list form: ReportData and ReportDataSetName stay null.
        /// </summary>
        public ShowReportDesignMessage(string reportName, string reportVersion, List<object> reportObject, string reportObjectName, Dictionary<string, object> parameters = null)
        {
            ReportName       = reportName;
            ReportVersion    = reportVersion;
            ReportObject     = reportObject;
            ReportObjectName = reportObjectName;
            Parameters       = parameters;
        }

        /// <summary>
        /// Combined form: sets both the object list and the data set.
        /// </summary>
        public ShowReportDesignMessage(string reportName, string reportVersion, List<object> reportObject, string reportObjectName, DataSet reportData, string reportDataSetName, Dictionary<string, object> parameters = null)
        {
            ReportName        = reportName;
            ReportVersion     = reportVersion;
            ReportObject      = reportObject;
            ReportObjectName  = reportObjectName;
            ReportData        = reportData;
            ReportDataSetName = reportDataSetName;
            Parameters        = parameters;
        }

        /// <summary>
        /// Report is set only through this setter, so it is null until assigned.
        /// </summary>
        public FastReport.Report Report { get; set; }
        public string ReportName { get; set; }
        public string ReportVersion { get; set; }
        public DataSet ReportData { get; set; }
        public string ReportDataSetName { get; set; }
        public List<object> ReportObject { get; set; }
        public string ReportObjectName { get; set; }
        public Dictionary<string, object> Parameters { get; set; }

        // The names the report designer (DraraLix.Reports) reads: the version is the date-from and date-to value.
        public string ReportFile { get { return ReportName; } }
        public string ReportDateFrom { get { return ReportVersion; } }
        public string ReportDateTo { get { return ReportVersion; } }
        /// <summary>
        /// Returns Report, so it is null unless Report was assigned after construction.
        /// </summary>
        public FastReport.Report NewReport { get { return Report; } }
        public DataSet ReportDataRealModel { get { return ReportData; } }
        public string ReportTableName { get { return ReportDataSetName; } }
        /// <summary>
        /// Returns the object list from ReportObject, not the Parameters dictionary, despite the
        /// similar name.
        /// </summary>
        public List<object> ReportParameters { get { return ReportObject; } }
        public string ReportParametersName { get { return ReportObjectName; } }
    }
    public class ShowGroupDetailsMessage
    {
        public ShowGroupDetailsMessage(Action<bool> callback)
        {
            Callback = callback;
        }

        /// <summary>
        /// Because the setter is private, the callback given at construction cannot be replaced.
        /// </summary>
        public Action<bool> Callback { get; private set; }
    }
    public class ShowActionLineDetailsMessage
    {
        public ShowActionLineDetailsMessage(Action<bool> callback)
        {
            Callback = callback;
        }

        /// <summary>
        /// No constructor sets ActionType, so it holds the enum's default value until it is
        /// assigned.
        /// </summary>
        public ActionTypes ActionType { get; set; }

        public Action<bool> Callback { get; private set; }

        /// <summary>
        /// The line the dialog edits; told whether its changes were kept when the dialog closes.
        /// </summary>
        public DataLayer.DataClasses.ActionLine ActionLine { get; set; }
    }
    public class CurrentScreenChangedMessage
    {
        public CurrentScreenChangedMessage(int screenId)
        {
            ScreenId = screenId;
        }

        /// <summary>
        /// Unlike the callback properties, ScreenId has a public setter and can be changed after
        /// construction.
        /// </summary>
        public int ScreenId { get; set; }
    }
    public class ShowScreenDetailsMessage
    {
        public ShowScreenDetailsMessage(Action<bool> callback)
        {
            Callback = callback;
        }

        public Action<bool> Callback { get; private set; }
    }
    public class ShowPopupGraphMessage
    {
        public ShowPopupGraphMessage()
        {
        }

        /// <summary>
        /// Both Source and Channel are null after the parameterless constructor until they are
        /// assigned.
        /// </summary>
        public Source Source { get; set; }
        public Channel Channel { get; set; }
    }
    /// <summary>
    /// These three message structs are value types, so each assignment copies them. A default
    /// instance has a null Title and Message.
    /// </summary>
    public struct ErrorMessage
    {
        public string Title { get; set; }
        public string Message { get; set; }
    }
    public struct SuccessMessage
    {
        public string Title { get; set; }
        public string Message { get; set; }
    }
    public struct NotifyMessage
    {
        public string Title { get; set; }
        public string Message { get; set; }
    }
    public class ConfirmationMessage
    {
        public ConfirmationMessage(Action<DialogResult> callback)
        {
            Callback = callback;
        }

        public string Title { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// No constructor sets IsCancelled, so it starts false, and it is kept separately from the
        /// DialogResult passed to Callback.
        /// </summary>
        public bool IsCancelled { get; set; }
        public Action<DialogResult> Callback { get; private set; }
    }
    public class SaveFileMessage
    {
        public SaveFileMessage(Action<string> callback)
        {
            Callback = callback;
        }

        public string Title { get; set; }
        public string Filter { get; set; }
        public string DefaultExtension { get; set; }

        public Action<string> Callback { get; private set; }
        /// <summary>
        /// The file name the dialog proposes.
        /// </summary>
        public string FileName { get; set; }
    }
    public class ShowInputBoxMessage
    {
        public ShowInputBoxMessage(Action<string> callback)
        {
            Callback = callback;
        }

        public string Title { get; set; }
        public string Message { get; set; }
        public string DefaultText { get; set; }
        public Action<string> Callback { get; private set; }
    }
    public class ScheduleJobMessage
    {
        public ScheduleJobMessage(IJobDetail jobDetail)
        {
            JobDetail = jobDetail;
        }

        /// <summary>
        /// The constructor stores the given job detail as it is, and the public setter lets it be
        /// replaced later.
        /// </summary>
        public IJobDetail JobDetail { get; set; }
    }
    public class CurrentObservationChangedMessage
    {
        public CurrentObservationChangedMessage(Observation observation)
        {
            Observation = observation;
        }

        public Observation Observation { get; set; }
    }
    public class ShowSetLimitMessage
    {
        /// <summary>
        /// The constructor copies each argument into its property; Id is not among them, so it
        /// stays 0 until it is set.
        /// </summary>
        public ShowSetLimitMessage(string title, IEnumerable<Axis> yAxes, NumericYAxis selectedAxis, Color color, double value, int index, Action<ShowSetLimitMessage> callback)
        {
            Title = title;
            YAxes = yAxes;
            SelectedYAxis = selectedAxis;
            Color = color;
            LimitValue = value;
            SerieIndex = index;
            Callback = callback;
        }

        public string Title { get; set; }
        public IEnumerable<Axis> YAxes { get; set; }
        public NumericYAxis SelectedYAxis { get; set; }
        public Color Color { get; set; }
        public double LimitValue { get; set; }
        public int SerieIndex { get; set; }
        /// <summary>
        /// The callback receives the message itself, so a handler can read back whatever values
        /// were written into its public properties, such as LimitValue, SelectedYAxis and Color.
        /// </summary>
        public Action<ShowSetLimitMessage> Callback { get; private set; }

        /// <summary>The limit line the message is about (1 or 2), kept as the line's tag.</summary>
        public int Id { get; set; }
    }
}
