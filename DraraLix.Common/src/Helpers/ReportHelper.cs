/*
 * Stores FastReport templates as byte blobs in the Reports table and loads them back, keyed by
 * title and version. OpenReport is the single read path. LoadReport uses it to build a ready
 * FastReport.Report with rewritten connection strings and filled parameters, while
 * LoadDesignReport returns the raw stream for editing. SaveReport inserts or updates a row, and
 * ImportReport reads a report file and passes its bytes through SaveReport. Most failures in the
 * public methods are reported through MessageSender, or written to the trace in LoadReport. Those
 * methods then return null or simply return, instead of throwing.
 */
using App.Markers;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.VisualBasic;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace DraraLix.Common.Helpers
{
    public static class ReportHelper
    {
        /// <summary>
        /// Filled from a new DraraLixDbContext on the first LoadReport call that finds it empty,
        /// then reused for every later report until the process ends.
        /// </summary>
        static string _connectionString = string.Empty;

        static readonly bool _traceEnabled = false;

        /// <summary>
        /// Tracing is read once from the machine-level variable draralix_verbose_configure.
        /// Only the value "on", in any letter case, turns it on, and changing it needs a restart.
        /// </summary>
        static ReportHelper()
        {
            string sVerbose = Environment.GetEnvironmentVariable("draralix_verbose_configure", EnvironmentVariableTarget.Machine);
            if (sVerbose != null)
            {
                if (Strings.LCase(sVerbose).Equals("on"))
                {
                    _traceEnabled = true;
                }
            }
        }

        /// <summary>
        /// Загружает отчет по заданному имени и параметрам
        /// </summary>
        /// <param name="reportName"></param>
        /// <param name="reportVersion"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>

        public static FastReport.Report LoadReport(string reportName, string reportVersion, Dictionary<string, object> parameters = null)
        {
            // State lives outside both try blocks so the outer catch can log it. The inner catch
            // swallows load failures, so the outer catch only sees errors raised while handling
            // them, such as while building the trace text.
            FastReport.Report rep = default(FastReport.Report);
            int i = 0;
            KeyValuePair<string, object> param = default(KeyValuePair<string, object>);
            FastReport.Data.Parameter parameter = default(FastReport.Data.Parameter);
            Exception ex = default(Exception);
            try
            {
                try {
                    if (_traceEnabled)
                    {
                        Trace.WriteLine("Trying to loads the report " + reportName);
                    }
                    rep = new FastReport.Report();
                    // OpenReport returns null when no row matches, and that null goes straight
                    // into Load. Anything thrown here lands in the inner catch, which returns
                    // null.
                    rep.Load(OpenReport(reportName, reportVersion));

                    if (string.IsNullOrEmpty(_connectionString))
                        _connectionString = new DraraLixDbContext().Database.Connection.ConnectionString;

                    // Every connection stored in the template is pointed at the application's
                    // database, with the User ID value replaced. For example, "Host=h;User
                    // ID=app;Database=d" becomes "Host=h;User ID=postgresservice;Database=d". The
                    // pattern needs a following semicolon and is case sensitive, so a User ID at
                    // the very end, or written in other letter case, is left unchanged.
                    for (i = 0; i <= rep.Dictionary.Connections.Count - 1; i++)
                        rep.Dictionary.Connections[i].ConnectionString = System.Text.RegularExpressions.Regex.Replace(_connectionString, "(?<=User ID=)[^;]+(?=;)", "postgresservice");

                    if ((parameters != null))
                    {
                        Dictionary<string, object>.Enumerator loopVar_parameters = parameters.GetEnumerator();
                        try
                        {
                            while (loopVar_parameters.MoveNext())
                            {
                                param = loopVar_parameters.Current;
                                // Dictionary keys that do not name an existing report parameter
                                // are ignored; no new parameters are created.
                                parameter = rep.Parameters.FindByName(param.Key);
                                if (parameter != null)
                                {
                                    parameter.Value = param.Value;
                                }
                            }
                        }
                        finally
                        {
                            loopVar_parameters.Dispose();
                        }
                    }
                    if (_traceEnabled)
                    {
                        Trace.WriteLine("Report loaded: " + reportName);
                    }
                    return rep;
                }
                catch (Exception e) {
                    ex = e;
                    if (_traceEnabled)
                    {
                        Trace.WriteLine("Ошибка при загрузке отчета: " + Helper.ExceptionMessages(ex));
                    }
                    return null;
                }
            }
            catch (Exception ex2)
            {
                ExceptionLogger.Log(ex2, reportName, reportVersion, parameters, rep, i, param, parameter, ex);
                throw;
            }
        }

        /// <summary>
        /// Loads the design report.
        /// </summary>
        /// <param name="ag"></param>
        /// <param name="reportName"></param>
        /// <param name="version"></param>
        /// <remarks></remarks>
        /// <returns></returns>
        public static MemoryStream LoadDesignReport(IEventAggregator ag, string reportName, string version)
        {
            Exception ex = default(Exception);
            try
            {
                try
                {
                    // Errors, including database errors, go to the user through
                    // MessageSender.SendException, and the method returns null. A report that is
                    // not found also returns null, but without any message.
                    return OpenReport(reportName, version);
                }
                catch (Exception ex2)
                {
                    ex = ex2;
                    MessageSender.SendException(ag, "Ошибка", ex);
                }
                return null;
            }
            catch (Exception ex3)
            {
                ExceptionLogger.Log(ex3, ag, reportName, version, ex);
                throw;
            }
        }

        /// <summary>
        /// Saves the report.
        /// </summary>
        /// <param name="ag"></param>
        /// <param name="reportTitle">The report title.</param>
        /// <param name="reportVersion">The report version.</param>
        /// <param name="reportStream">The report stream.</param>
        /// <param name="reportDescription">The report description.</param>
        /// <remarks></remarks>
        public static void SaveReport(IEventAggregator ag, string reportTitle, string reportVersion, MemoryStream reportStream, string reportDescription = "")
        {
            DraraLixDbContext context = default(DraraLixDbContext);
            byte[] reportBlob = null;
            var reportKey = new
            {
                reportTitle = reportTitle,
                reportVersion = reportVersion
            };
            Report report = default(Report);
            Report reportToInsert = default(Report);
            Exception ex = default(Exception);
            try
            {
                try
                {
                    context = new DraraLixDbContext();
                    try
                    {
                        // ToArray copies the whole stream content regardless of its current
                        // position, so the caller may dispose the stream once this method returns.
                        reportBlob = reportStream.ToArray();
                        // Upserts by the pair of title and version. An existing row keeps its Id
                        // and gets the new description and file; otherwise a row with a fresh Guid
                        // is added. On update, Version is written back with the value it was
                        // matched on.
                        report = context.Reports.FirstOrDefault(r => r.Title == reportKey.reportTitle & r.Version == reportKey.reportVersion);
                        if ((report != null))
                        {
                            report.Description = reportDescription;
                            report.Version = reportKey.reportVersion;
                            report.File = reportBlob;
                        }
                        else
                        {
                            reportToInsert = new Report();
                            reportToInsert.Id = Guid.NewGuid();
                            reportToInsert.Title = reportKey.reportTitle;
                            reportToInsert.Description = reportDescription;
                            reportToInsert.Version = reportKey.reportVersion;
                            reportToInsert.File = reportBlob;
                            report = reportToInsert;
                            context.Reports.Add(reportToInsert);
                        }
                        context.SaveChanges();
                    }
                    finally
                    {
                        // The context is disposed even if SaveChanges fails. The exception still
                        // reaches the catch below, where it is shown to the user and not rethrown.
                        context.Dispose();
                    }
                }
                catch (Exception ex2)
                {
                    ex = ex2;
                    MessageSender.SendException(ag, "Ошибка при сохранении", ex);
                }
            }
            catch (Exception ex3)
            {
                ExceptionLogger.Log(ex3, ag, reportTitle, reportVersion, reportStream, reportDescription, context, reportBlob, report, reportToInsert, ex);
                throw;
            }
        }

        /// <summary>
        /// Импортирует отчет из файла
        /// </summary>
        /// <param name="ag"></param>
        /// <param name="reportTitle">Отображаемое имя отчета</param>
        /// <param name="reportFileName">Имя файла</param>
        /// <param name="reportVersion">номер версии</param>
        /// <param name="reportDescription">Описание отчета</param>
        /// <remarks></remarks>
        public static void ImportReport(IEventAggregator ag, string reportTitle, string reportFileName, ref string reportVersion, string reportDescription = "")
        {
            FastReport.Report rep = default(FastReport.Report);
            MemoryStream ms = default(MemoryStream);
            Exception ex = default(Exception);
            try
            {
                try
                {
                    rep = new FastReport.Report();
                    ms = new MemoryStream();
                    try
                    {
                        rep.Load(reportFileName);
                        // The template is written to the stream before Prepare runs, so the stored
                        // blob is the report as read from the file. SaveReport copies the bytes
                        // before the finally block disposes ms.
                        rep.Save(ms);
                        rep.Prepare();
                        SaveReport(ag, reportTitle, reportVersion, ms, reportDescription);
                    }
                    finally
                    {
                        ms.Dispose();
                    }
                }
                catch (Exception ex2)
                {
                    ex = ex2;
                    MessageSender.SendException(ag, "Ошибка при импортировании отчета", ex);
                }
            }
            catch (Exception ex3)
            {
                ExceptionLogger.Log(ex3, ag, reportTitle, reportFileName, reportVersion, reportDescription, rep, ms, ex);
                throw;
            }
        }

        /// <summary>
        /// Opens the report from database by name and version
        /// </summary>
        private static MemoryStream OpenReport(string reportTitle, string version = "")
        {
            MemoryStream stream = new MemoryStream();
            var reportKey = new
            {
                reportTitle = reportTitle,
                version = version
            };
            DraraLixDbContext context = new DraraLixDbContext();
            Report report = default(Report);
            try
            {
                try
                {
                    if (!string.IsNullOrEmpty(reportKey.version))
                    {
                        // With a version, the row must match both title and version exactly.
                        report = context.Reports.FirstOrDefault(r => r.Title == reportKey.reportTitle & r.Version == reportKey.version);
                    }
                    else
                    {
                        // Without a version, the first row for the title is taken after sorting
                        // Version in descending order by the database's ordering.
                        report = context.Reports.OrderByDescending(r => r.Version).FirstOrDefault(r => r.Title == reportKey.reportTitle);
                    }
                    if ((report != null))
                    {
                        // The stream is rewound after writing so that a reader starts at the first
                        // byte instead of at the end.
                        stream.Write(report.File, 0, report.File.Length);
                        stream.Seek(0L, System.IO.SeekOrigin.Begin);
                        return stream;
                    }
                    else
                    {
                        return null;
                    }
                }
                finally
                {
                    // The context is disposed before the stream is used. The MemoryStream holds
                    // its own copy of the bytes, so it stays readable afterwards.
                    context.Dispose();
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex, reportTitle, version, stream, context, report);
                throw;
            }
        }
    }
}
