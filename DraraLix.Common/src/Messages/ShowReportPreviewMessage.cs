/*
 * Carries what a report preview needs: a report name, an optional DataSet with the name its data
 * goes under, an optional object list with its own name, and optional parameters. Each constructor
 * fills one combination of sources and leaves the others null, while Report and ReportVersion are
 * set only through their setters. Every wrapped accessor stores or returns its field unchanged; if
 * an access fails, it adds the instance (and the value, for setters) to Exception.Data and
 * rethrows. The trailing read-only properties are aliases over the same fields.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DraraLix.Common.Messages
{
  public class ShowReportPreviewMessage
  {
    /// <summary>
    /// None of the constructors assign this, so Report stays null until a caller sets it.
    /// </summary>
    private FastReport.Report _report;
    private string _reportName;
    private DataSet _reportData;
    private string _reportDataSetName;
    private List<object> _reportObject;
    private string _reportObjectName;
    private Dictionary<string, object> _parameters;

    /// <summary>
    /// DataSet form: ReportObject and ReportObjectName stay null. parameters defaults to null
    /// rather than an empty dictionary, so readers of Parameters must handle null.
    /// </summary>
    public ShowReportPreviewMessage(string reportName, DataSet reportData, string reportDataSetName, Dictionary<string, object> parameters = null)
    {
      this.ReportName = reportName;
      this.ReportData = reportData;
      this.ReportDataSetName = reportDataSetName;
      this.Parameters = parameters;
    }

    /// <summary>
    /// Object-list form: ReportData and ReportDataSetName stay null.
    /// </summary>
    public ShowReportPreviewMessage(string reportName, List<object> reportObject, string reportObjectName, Dictionary<string, object> parameters = null)
    {
      this.ReportName = reportName;
      this.ReportObject = reportObject;
      this.ReportObjectName = reportObjectName;
      this.Parameters = parameters;
    }

    /// <summary>
    /// Combined form, filling both the object list and the DataSet with their names.
    /// </summary>
    public ShowReportPreviewMessage(string reportName, List<object> reportObject, string reportObjectName, DataSet reportData,
      string reportDataSetName, Dictionary<string, object> parameters = null)
    {
      this.ReportName = reportName;
      this.ReportObject = reportObject;
      this.ReportObjectName = reportObjectName;
      this.ReportData = reportData;
      this.ReportDataSetName = reportDataSetName;
      this.Parameters = parameters;
    }

    public FastReport.Report Report
    {
      get
      {
        try
        {
          return _report;
        }
        catch (Exception ex)
        {
          ex.Data["this"] = this;
          throw;
        }
      }
      set
      {
        try
        {
          _report = value;
        }
        catch (Exception ex)
        {
          ex.Data["this"] = this;
          ex.Data["value"] = value;
          throw;
        }
      }
    }

    public string ReportName
    {
      get
      {
        try
        {
          return _reportName;
        }
        catch (Exception ex)
        {
          ex.Data["this"] = this;
          throw;
        }
      }
      set
      {
        try
        {
          _reportName = value;
        }
        catch (Exception ex)
        {
          ex.Data["this"] = this;
          ex.Data["value"] = value;
          throw;
        }
      }
    }

    public DataSet ReportData
    {
      get
      {
        try
        {
          return _reportData;
        }
        catch (Exception ex)
        {
          ex.Data["this"] = this;
          throw;
        }
      }
      set
      {
        try
        {
          _reportData = value;
        }
        catch (Exception ex)
        {
          ex.Data["this"] = this;
          ex.Data["value"] = value;
          throw;
        }
      }
    }

    public string ReportDataSetName
    {
      get
      {
        try
        {
          return _reportDataSetName;
        }
        catch (Exception ex)
        {
          ex.Data["this"] = this;
          throw;
        }
      }
      set
      {
        try
        {
          _reportDataSetName = value;
        }
        catch (Exception ex)
        {
          ex.Data["this"] = this;
          ex.Data["value"] = value;
          throw;
        }
      }
    }

    public List<object> ReportObject
    {
      get
      {
        try
        {
          return _reportObject;
        }
        catch (Exception ex)
        {
          ex.Data["this"] = this;
          throw;
        }
      }
      set
      {
        try
        {
          _reportObject = value;
        }
        catch (Exception ex)
        {
          ex.Data["this"] = this;
          ex.Data["value"] = value;
          throw;
        }
      }
    }

    public string ReportObjectName
    {
      get
      {
        try
        {
          return _reportObjectName;
        }
        catch (Exception ex)
        {
          ex.Data["this"] = this;
          throw;
        }
      }
      set
      {
        try
        {
          _reportObjectName = value;
        }
        catch (Exception ex)
        {
          ex.Data["this"] = this;
          ex.Data["value"] = value;
          throw;
        }
      }
    }

    public Dictionary<string, object> Parameters
    {
      get
      {
        try
        {
          return _parameters;
        }
        catch (Exception ex)
        {
          ex.Data["this"] = this;
          throw;
        }
      }
      set
      {
        try
        {
          _parameters = value;
        }
        catch (Exception ex)
        {
          ex.Data["this"] = this;
          ex.Data["value"] = value;
          throw;
        }
      }
    }

    // The names the report preview (DraraLix.Reports) reads.
    public string ReportFile { get { return ReportName; } }

    /// <summary>
    /// The stored template's version; null previews the newest version.
    /// </summary>
    public string ReportVersion { get; set; }

    /// <summary>
    /// Each alias reads its backing property at every access, so assigning ReportData later also
    /// changes what ReportDataRealModel returns; the aliases have no setters.
    /// </summary>
    public DataSet ReportDataRealModel { get { return ReportData; } }

    public string ReportTableName { get { return ReportDataSetName; } }

    /// <summary>
    /// ReportParameters returns the object list from ReportObject, not the Parameters dictionary,
    /// and ReportParametersName returns ReportObjectName.
    /// </summary>
    public List<object> ReportParameters { get { return ReportObject; } }

    public string ReportParametersName { get { return ReportObjectName; } }
  }
}
