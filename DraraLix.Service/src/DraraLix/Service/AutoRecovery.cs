/*
 * Replays device history into the RecordedValues table for the queued recovery windows held in the
 * static Recoveries list. StartRecoverSamples starts a BackgroundWorker only when the license
 * reports a feature present. The worker runs RecoverSamples, which finds each recovery's channel
 * by index and dispatches on source type to RecoverSmartcontrolChannel or
 * RecoverSmartLoggerChannel. Both methods take the newest stored value before the window as a
 * baseline, fetch device data in time slices, and insert each sample that lies inside the window
 * and is spaced far enough from the previous one. Recoveries that return true are marked
 * recovered; on completion IsRecovering is cleared and Recoveries is set to null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using KENWOINTERFACELib;
using LogicNP.CryptoLicensing;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.DataLayer.Helpers;
using DraraLix.Licensing;
using DraraLix.Service.Helpers;
using DraraLix.Service.Properties;
using DraraLix.Service.Proxies;

namespace DraraLix.Service
{
    /// <summary>
    /// Static-only coordinator; all state lives in static fields shared by the worker thread and
    /// whoever assigns License and Recoveries.
    /// </summary>
    internal sealed class AutoRecovery
    {
        #region Fields

        /// <summary>
        /// Lazy cache filled by whichever recovery method runs first while it is null; it is kept
        /// for the process lifetime and never refreshed here.
        /// </summary>
        private static List<Unit> _units;
        /// <summary>
        /// Started and stopped only when tracing is on, to time each Smartcontrol GetDataSet call
        /// for the trace log.
        /// </summary>
        private static readonly HiPerfTimer timer;
        /// <summary>
        /// True only when the machine-level variable exists and its trimmed value is exactly "1";
        /// any other value, including " 1 " variants with other text, leaves tracing off.
        /// </summary>
        private static readonly bool traceEnabled;

        /// <summary>
        /// Cleared by bw_RunWorkerCompleted; nothing in this class sets it to true.
        /// </summary>
        private static bool _isRecovering;
        /// <summary>
        /// Must be assigned before StartRecoverSamples is called, because that method dereferences
        /// it without a null check.
        /// </summary>
        private static ProductLicense _license;

        /// <summary>
        /// Separator pair passed to ServiceManager.ReplaceDecimalSeparatorWithTargetSeparator;
        /// fixed once in the static constructor from the culture current at that moment.
        /// </summary>
        private static readonly string convSep1;
        private static readonly string convSep2;

        #endregion

        #region Properties

        public static bool IsRecovering
        {
            get { return _isRecovering; }
            set { _isRecovering = value; }
        }

        public static ProductLicense License
        {
            get { return _license; }
            set { _license = value; }
        }

        /// <summary>
        /// Work list for one recovery run; RecoverSamples clears and nulls it, and completion nulls
        /// it again, so it must be reassigned before every StartRecoverSamples.
        /// </summary>
        private static List<Recovery> _recoveries;

        public static List<Recovery> Recoveries
        {
            get { return _recoveries; }
            set { _recoveries = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Runs once before the first use of the class, so the trace flag and separators reflect
        /// the environment and culture at that point; later changes have no effect.
        /// </summary>
        static AutoRecovery()
        {
            // Reads the machine-wide variable rather than the process environment, so the service
            // sees a value set system-wide.
            var autoRecoveryTraceEnabled = Environment.GetEnvironmentVariable("DraraLixAutoRecoveryTraceEnabled",
                EnvironmentVariableTarget.Machine);
            if (autoRecoveryTraceEnabled != null)
            {
                if (String.Equals(autoRecoveryTraceEnabled.Trim(), "1"))
                {
                    traceEnabled = true;
                }
            }
            timer = new HiPerfTimer();
            // Example: a culture with decimal separator "," yields convSep1 "." and convSep2 ",";
            // "." or any other separator yields convSep1 "," and convSep2 ".".
            var decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (String.Equals(decimalSeparator, ","))
            {
                convSep1 = ".";
                convSep2 = ",";
            }
            else
            {
                convSep1 = ",";
                convSep2 = ".";
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Recovers one Smartcontrol channel between startDate and endDate. Returns true after
        /// walking the whole window, and also when the channel's working table entry cannot be
        /// found. Returns false when the client or working table set is unavailable, when a slice
        /// yields a null data set, or when an exception escapes.
        /// </summary>
        private static Boolean RecoverSmartcontrolChannel(Channel channel, DateTime startDate, DateTime endDate)
        {
            #region RecoverSmartcontrolChannel

            RecordedValue lRecording = null;
            data record = null;
            RecordedValue fRecording = null;
            string unitText;
            DraraLixDbContext ctx = null;
            Unit unit = null;
            DateTime stime = startDate;
            int firstParam = 0;
            DataSet dataSet;

            try
            {
                if (traceEnabled)
                {
                    DraraLixLogger.Log("MT-" + channel.Source.Name + " "
                        + "Channel: " + channel.Description + " "
                        + "RecordInDateTime: " + startDate.ToShortDateString() + "->" + startDate.ToLongTimeString() + " "
                        + "RecordOutDateTime: " + endDate.ToShortDateString() + "->" + endDate.ToLongTimeString());
                }
                ctx = ServiceManager.GetDbContext();
                try
                {
                    // Baseline is the newest stored value at or before startDate; its timestamp
                    // drives the spacing check and its value is passed on as the previous value
                    // for the first insert.
                    fRecording = ctx.RecordedValues.Where(
                        rv =>
                            rv.Timestamp <= startDate
                            && rv.SourceId == channel.SourceId
                            && rv.ChannelId == channel.Id).OrderByDescending(rv => rv.Timestamp).FirstOrDefault();
                    if (_units == null)
                    {
                        _units = ServiceManager.LoadUnits();
                    }
                    // A missing unit gives unit text "-", which is stored with every recovered
                    // value.
                    unit = ctx.Units.FirstOrDefault(u => u.Id == channel.UnitId);
                    unitText = (unit == null) ? "-" : unit.Name;
                }
                finally
                {
                    // The context is disposed before any device I/O, so no database connection
                    // stays open during slow fetches.
                    if (ctx != null)
                    {
                        ctx.Dispose();
                    }
                }
                // stime is the reference point for spacing: a record is inserted only when its gap
                // from stime reaches SampleRate.
                stime = (fRecording != null) ? fRecording.Timestamp : startDate;
                firstParam = 0;
                // int.TryParse leaves firstParam at 0 when the port text is not a number, and that
                // 0 is then passed to ClientsOpened.
                int.TryParse(channel.Source.Port.ToString(), out firstParam);
                Boolean clientsOpened = ServiceManager.ClientsOpened(channel.Source.Address,
                    firstParam, channel.Source.NetworkConnectionProtocol);
                if (clientsOpened == false)
                {
                    return false;
                }
                WorkingTableSet pszWorkingTableSet;
                Boolean workingTableSetIsOpened = ServiceManager.GetWorkingTableSet(channel.Source.Address,
                    out pszWorkingTableSet);
                if (workingTableSetIsOpened == false)
                {
                    return false;
                }
                // The first slice starts one sample period before startDate and ends five minutes
                // after startDate. Example: SampleRate 60000 ms and startDate 10:00:00 give sDate
                // 09:59:00 and eDate 10:05:00.
                DateTime sDate = startDate.AddMilliseconds(channel.SampleRate * -1);
                DateTime eDate = startDate.AddMinutes(5);
                DateTime latestKTimestamp = startDate;
                // Each pass fetches one slice; the loop ends once the next slice start reaches
                // endDate or a return leaves the method.
                while (sDate < endDate)
                {
                    // Clamps the last slice so no data past endDate is requested.
                    if (eDate > endDate)
                    {
                        eDate = endDate;
                    }
                    if (traceEnabled)
                    {
                        string infoMsg1 = "MT-" + channel.Source.Name + " "
                            + "Channel: " + channel.Description + " "
                            + "RecordInDateTime: " + sDate.ToShortDateString() + "->" + sDate.ToLongTimeString() + " "
                            + "RecordOutDateTime: " + eDate.ToShortDateString() + "->" + eDate.ToLongTimeString();
                        DraraLixLogger.Log(infoMsg1);
                    }
                    if (traceEnabled)
                    {
                        timer.Start();
                    }
                    // The boolean result is not checked; only a null dataSet stops the recovery.
                    Boolean kiSleGetAsDataSet = ServiceManager.GetDataSet(channel.Source.Address, sDate, eDate, out dataSet);
                    if (traceEnabled)
                    {
                        timer.Stop();
                    }
                    var elapsedTime = 0;
                    if (traceEnabled)
                    {
                        // Scaled by 1000 and truncated to an int for the trace line; it stays 0
                        // when tracing is off.
                        elapsedTime = (int)(timer.Duration * 1000);
                    }
                    if (traceEnabled)
                    {
                        DraraLixLogger.Log("MT-" + channel.Source.Name + " "
                            + "Channel: " + channel.Description + " "
                            + "RecordInDateTime: " + sDate.ToShortDateString() + "->" + sDate.ToLongTimeString() + " "
                            + "RecordOutDateTime: " + eDate.ToShortDateString() + "->" + eDate.ToLongTimeString() + " "
                            + "RecordCount: " + elapsedTime);
                    }
                    // When the data set is null, recovery of this channel stops and returns false.
                    if (dataSet != null)
                    {
                        // latestKTimestamp decides where the next slice starts: the timestamp of
                        // the last record here, or eDate when the slice is empty, so the loop
                        // advances even without data.
                        if ((int)dataSet.GetRecordCount() > 0)
                        {
                            // The last record is read by position, then MoveFirst resets the
                            // cursor before iteration.
                            data lastRec = dataSet.GetValue((int)dataSet.GetRecordCount() - 1);
                            dataSet.MoveFirst();
                            latestKTimestamp = (DateTime)lastRec.GetCurrentRecordDateTime();
                        }
                        else
                        {
                            latestKTimestamp = eDate;
                        }
                        dataSet.GetAt(0);
                        WorkingTableEntry rVal = null;
                        try
                        {
                            // Any exception from FindEntry is swallowed, so a failing lookup is
                            // handled the same way as a missing entry below.
                            rVal = pszWorkingTableSet.FindEntry(channel.Index);
                        }
                        // ReSharper disable once EmptyGeneralCatchClause
                        catch
                        {
                        }
                        if (rVal == null)
                        {
                            DraraLixLogger.Log(
                                channel.Source.Name + " " + channel.Source.Id +
                                " of working set could not be found. Please check your driver!", LogLevel.Warning,
                                LogCategory.Communication, "RecoverSmartcontrolChannels",
                                String.Format(Properties.Resources.WorkingTableEntryNotFound, channel.Index, channel.Source.Id));
                            // Returning true here makes RecoverSamples mark the recovery as
                            // recovered even though nothing was inserted.
                            return true;
                        }
                        if (traceEnabled)
                        {
                            DraraLixLogger.Log("iterating...");
                        }
                        var insertCount = 0;
                        Int32 recCount = 0;
                        Boolean isRecord;
                        // The loop ends only when GetAt returns null or a record lies after
                        // endDate; each step yields with Sleep(0).
                        do
                        {
                            record = null;
                            record = dataSet.GetAt(rVal.Id);
                            isRecord = record != null;
                            var utcOffset = new TimeSpan(0, 0, 0, 0, channel.SampleRate * 2);
                            if (isRecord)
                            {
                                // A record past endDate ends this slice. It is logged as a fatal
                                // error only when no in-window record was seen yet in this slice.
                                if (((DateTime)record.GetCurrentRecordDateTime()) > endDate)
                                {
                                    if (insertCount != 0)
                                    {
                                        break;
                                    }
                                    DraraLixLogger.Log("AutoRecovery", LogLevel.FatalError, LogCategory.System,
                                        "RecoverSmartcontrolChannels",
                                        ServiceManager.GetFlattenedExceptionPrefixedDetails(
                                            Properties.Resources.RecoveryPrefix, channel.Source.Id,
                                            channel.Id, Properties.Resources.RecordsBeyondRecoveryWindow));
                                    break;
                                }
                                // insertCount counts records seen before endDate, not successful
                                // inserts; it only decides whether a past-window record is logged.
                                insertCount++;
                                var timestamp = (DateTime)record.GetCurrentRecordDateTime();
                                // Gap between this record and the last accepted timestamp; the
                                // preset value above is overwritten for every record.
                                utcOffset = timestamp - stime;
                            }
                            if (isRecord)
                            {
                                // The gap is truncated to whole seconds before comparing with
                                // SampleRate in milliseconds. Example with SampleRate 60000: a
                                // 59.9 s gap becomes 59000 and is skipped, and a 60.4 s gap
                                // becomes 60000 and is accepted.
                                if (Math.Truncate(utcOffset.TotalMilliseconds / 1000d) * 1000d >= channel.SampleRate)
                                {
                                    // Records exactly at startDate are excluded.
                                    if (((DateTime)record.GetCurrentRecordDateTime()) > startDate)
                                    {
                                        // The upper bound is endDate with its milliseconds
                                        // removed, and is exclusive. Example: endDate 10:30:00.750
                                        // accepts records only before 10:30:00.000.
                                        if (((DateTime)record.GetCurrentRecordDateTime()) < (endDate.AddMilliseconds(endDate.Millisecond * -1)))
                                        {
                                            string fValue;
                                            // Typed collections are reduced to one string by the
                                            // ProcessSmartcontrolData overloads; any other type
                                            // uses the record's Value directly.
                                            switch (record.GetRecordClassType())
                                            {
                                                case WorkingTableType.KIT_READMODBUS:
                                                    var modbusData = (ModBusDataCollection)record;
                                                    fValue = ProcessSmartcontrolData(modbusData);
                                                    break;
                                                case WorkingTableType.KIT_READMBUS:
                                                    var mBusData = (MBusDataCollection)record;
                                                    fValue = ProcessSmartcontrolData(mBusData);
                                                    break;
                                                case WorkingTableType.KIT_READFIELD:
                                                    var fieldData = (FieldDataCollection)record;
                                                    fValue = ProcessSmartcontrolData(fieldData);
                                                    break;
                                                case WorkingTableType.KIT_LON:
                                                    var lonData = (LONDataCollection)record;
                                                    fValue = ProcessSmartcontrolData(lonData);
                                                    break;
                                                default:
                                                    fValue = record.Value.ToString();
                                                    break;
                                            }
                                            // Previous value text, or "0" when there is no
                                            // baseline or it is blank. It goes in as input, and
                                            // the same variable receives the raw value produced by
                                            // the conversion.
                                            var fr = fRecording != null && !String.IsNullOrWhiteSpace(fRecording.Value)
                                                ? Convert.ToString(fRecording.Value) : "0";
                                            fValue = ServiceManager.ReplaceDecimalSeparatorWithTargetSeparator(fValue, channel, convSep1, convSep2, fr,
                                                out fr);
                                            // The new value becomes the baseline for the next
                                            // record's previous value, whether or not the insert
                                            // below succeeds.
                                            fRecording = new RecordedValue();
                                            fRecording.Timestamp = (DateTime)record.GetCurrentRecordDateTime();
                                            fRecording.SourceId = channel.Source.Id;
                                            fRecording.ChannelIndex = channel.Index;
                                            fRecording.ChannelId = channel.Id;
                                            fRecording.UnitName = unitText;
                                            fRecording.Value = fValue;
                                            fRecording.RawValue = fr;
                                            lRecording = fRecording;
                                            // Each insert uses its own short-lived context, so a
                                            // failed insert does not leave pending entities that
                                            // would break later saves.
                                            var ctx1 = ServiceManager.GetDbContext();
                                            try
                                            {
                                                ctx1.RecordedValues.Add(fRecording);
                                                ctx1.SaveChanges();
                                                recCount++;
                                            }
                                            catch (Exception ex)
                                            {
                                                // Walks to the innermost exception, because the
                                                // database message is usually wrapped by the
                                                // data-access layer.
                                                var cex = ex;
                                                while (cex.InnerException != null)
                                                {
                                                    Exception innerException = cex.InnerException;
                                                    cex = innerException;
                                                }
                                                // Failures whose message names PK_RECORDEDVALUE are
                                                // logged at Debug and others at FatalError; neither
                                                // stops the loop, and recCount only counts
                                                // successful saves.
                                                if (cex.Message.Contains(("PK_RECORDEDVALUE")))
                                                {
                                                    DraraLixLogger.Log("AutoRecovery", LogLevel.Debug, LogCategory.System,
                                                        "RecoverSmartcontrolChannels",
                                                        cex.Message);
                                                }
                                                else
                                                {
                                                    DraraLixLogger.Log("AutoRecovery", LogLevel.FatalError, LogCategory.System,
                                                        "RecoverSmartcontrolChannels",
                                                        cex.Message);
                                                }
                                            }
                                            finally
                                            {
                                                if (ctx1 != null)
                                                {
                                                    ctx1.Dispose();
                                                }
                                            }
                                            // stime advances from its own previous value, not from
                                            // the record time. Example: stime 10:00:00 and
                                            // SampleRate 60000 give 10:01:00 when aligned
                                            // timestamps are off.
                                            stime = ServiceManager.UseAlignedTimestamps()
                                                ? ServiceManager.GetNextAlignedTimestamp(channel, stime)
                                                : stime.AddMilliseconds(channel.SampleRate);
                                        }
                                    }
                                }
                            }
                            // Yields the time slice so the worker does not monopolise a core
                            // during long iterations.
                            Thread.Sleep(0);
                        } while (isRecord);
                        // Releases the COM data set after each slice so device-side resources are
                        // freed before the next fetch.
                        Marshal.ReleaseComObject(dataSet);
                        dataSet = null;
                    }
                    else
                    {
                        return false;
                    }
                    // The next slice starts one second after the last record seen, which skips
                    // records within that second; the slice is five minutes long.
                    sDate = latestKTimestamp.AddSeconds(1);
                    eDate = sDate.AddMinutes(5);
                    Thread.Sleep(0);
                }
                // lRecording is the last value built in the window, even if its insert failed; it
                // is published as the channel's last recorded value.
                if (lRecording != null)
                {
                    ServiceManager.SetLastRecordedValue(channel, lRecording);
                }
                if (traceEnabled)
                {
                    var sBackMsg = "MT-" + channel.Source.Name + " "
                        + "Channel: " + channel.Description + " "
                        + "backMsg: " + "Leaving RecoverSmartcontrolChannel...";
                    DraraLixLogger.Log(sBackMsg);
                }
                return true;
            }
            catch (Exception ex)
            {
                DraraLixLogger.Log("AutoRecovery", LogLevel.FatalError, LogCategory.System,
                    "RecoverSmartcontrolChannels",
                    ServiceManager.GetFlattenedExceptionPrefixedDetails(
                        Properties.Resources.RecoveryPrefix, channel.Source.Id, channel.Id, ex.Message));
            }
            return false;

            #endregion
        }


        /// <summary>
        /// Looks up the first stored value for the channel after lRecording's timestamp and
        /// rebuilds only its RawValue. It parses that value, divides it by the unit conversion
        /// factor when the factor differs from 1, subtracts the channel offset, and converts the
        /// result with lRecording's value as the previous value. Any failure is logged as a warning
        /// and the method returns. Example: Value "12.5", factor 1000 and offset 2 give 0.0125 - 2
        /// = -1.9875.
        /// </summary>
        private static void CorrectDeltaValueOfFirstNormalReading(Channel channel, RecordedValue lRecording)
        {
            DraraLixDbContext ctx = null;
            RecordedValue nnRecording = null;
            string nnValue;
            double nnDelta = 0;
            string nnn;

            try
            {
                ctx = ServiceManager.GetDbContext();
                try
                {
                    // The earliest stored value strictly after lRecording is taken as the first
                    // reading after the recovered range.
                    nnRecording = ctx.RecordedValues.Where(
                               rv =>
                                   rv.SourceId == channel.SourceId
                                   && rv.ChannelId == channel.Id
                                   && rv.Timestamp > lRecording.Timestamp)
                               .OrderBy(rv => rv.Timestamp).FirstOrDefault();
                    if (nnRecording != null)
                    {
                        nnValue = nnRecording.Value;
                        // Parsing uses the current culture; when it fails nnDelta is 0, the
                        // division is skipped, and only the offset is applied.
                        Boolean parseBase = double.TryParse(nnValue, out nnDelta);
                        // Values within 1e-6 of zero, and factors within 1e-6 of 1, are treated as
                        // exact so that the division is skipped.
                        if (Math.Abs(nnDelta) > 0.000001)
                        {
                            if (Math.Abs(ServiceManager.GetUnitConversionFactorForChannel(channel) - 1d) > 0.000001)
                            {
                                nnDelta /= ServiceManager.GetUnitConversionFactorForChannel(channel);
                            }
                        }
                        if (channel.Offset.HasValue && channel.Offset != 0)
                        {
                            nnDelta -= (double)channel.Offset.Value;
                        }
                        // Previous value for the conversion is lRecording's value, or "0" when it
                        // is blank.
                        nnn = (lRecording == null || String.IsNullOrWhiteSpace(lRecording.Value))
                            ? "0"
                            : Convert.ToString(lRecording.Value);
                        nnValue = ServiceManager.ReplaceDecimalSeparatorWithTargetSeparator(nnDelta.ToString(), channel, convSep1, convSep2, nnn,
                            out nnn);
                        // Only RawValue is written back; the stored Value of the later reading is
                        // left as it was.
                        nnRecording.RawValue = nnn;
                        ctx.SaveChanges();
                    }
                }
                finally
                {
                    if (ctx != null)
                    {
                        ctx.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                DraraLixLogger.Log("AutoRecovery", LogLevel.Warning,
                    LogCategory.Database, "RecoverSmartcontrolChannels",
                    ServiceManager.GetFlattenedExceptionPrefixedDetails("RECOVER", channel.Source.Id, channel.Id,
                        ex.Message));
            }
        }


        /// <summary>
        /// Each overload loops over the whole collection but overwrites sMsg every time, so the
        /// result is the last element formatted with English culture. An empty collection gives an
        /// empty string, and a conversion error returns the exception message as the value text.
        /// </summary>
        private static string ProcessSmartcontrolData(IMBusDataCollection data)
        {
            var sMsg = "";
            try
            {
                sMsg = "";
                for (var i = 0; i < (int)data.Size(); i++)
                {
                    object pRaw;
                    string pPara, pType;
                    data.GetAt(i, out pRaw, out pPara, out pType);
                    // ReSharper disable once SpecifyACultureInStringConversionExplicitly
                    var pValue = Convert.ToDouble(pRaw);
                    sMsg = pValue.ToString(ServiceManager.GetEnglishCultureInfo());
                }
                return sMsg;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Same last-element rule as the MBus overload; field elements carry only a raw value.
        /// </summary>
        private static string ProcessSmartcontrolData(IFieldDataCollection data)
        {
            var sMsg = "";
            try
            {
                sMsg = "";
                for (var i = 0; i < (int)data.Size(); i++)
                {
                    object pRaw;
                    data.GetAt(i, out pRaw);
                    // ReSharper disable once SpecifyACultureInStringConversionExplicitly
                    var pValue = Convert.ToDouble(pRaw);
                    sMsg = pValue.ToString(ServiceManager.GetEnglishCultureInfo());
                }
                return sMsg;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Same last-element rule; Modbus elements carry only a raw value.
        /// </summary>
        private static string ProcessSmartcontrolData(IModBusDataCollection data)
        {
            var sMsg = "";
            try
            {
                sMsg = "";
                for (var i = 0; i < (int)data.Size(); i++)
                {
                    object pRaw;
                    data.GetAt(i, out pRaw);
                    // ReSharper disable once SpecifyACultureInStringConversionExplicitly
                    var pValue = Convert.ToDouble(pRaw);
                    sMsg = pValue.ToString(ServiceManager.GetEnglishCultureInfo());
                }
                return sMsg;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Same last-element rule; the network-variable output of each element is ignored.
        /// </summary>
        private static string ProcessSmartcontrolData(ILONDataCollection data)
        {
            var sMsg = "";
            try
            {
                sMsg = "";
                for (var i = 0; i < (int)data.Size(); i++)
                {
                    object pRaw, pNetVar;
                    data.GetAt(i, out pRaw, out pNetVar);
                    // ReSharper disable once SpecifyACultureInStringConversionExplicitly
                    var pValue = Convert.ToDouble(pRaw);
                    sMsg = pValue.ToString(ServiceManager.GetEnglishCultureInfo());
                }
                return sMsg;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }


        /// <summary>
        /// Recovers one SmartLogger channel from device data files in 60-minute slices between
        /// startDate and endDate. Returns true after all slices; returns false when the data path
        /// or a slice's data is unavailable, when the channel index cannot be resolved, or on any
        /// exception, including a row time that does not match the expected format.
        /// </summary>
        private static Boolean RecoverSmartLoggerChannel(Channel channel, DateTime startDate, DateTime endDate)
        {
            #region RecoverSmartLoggerChannel

            RecordedValue COLLECT_OUTPUT = null;
            // Row times must match this exact format, with a comma before four fractional digits;
            // ParseExact throws otherwise, and the outer catch turns that into false.
            string Ext_Timestamp_Expression = "yyyy-MM-dd HH:mm:ss,ffff";
            SmartLoggerDeviceData data = null;
            RecordedValue fRecording = null;
            string unitText;
            DraraLixDbContext ctx = null;
            string dataFilePath;
            int rCount;
            Unit unit = null;
            int pChannel;
            try{
                if (traceEnabled)
                {
                    string infoMsg1 = "MT-" + channel.Source.Name + " "
                        + "Channel: " + channel.Description + " "
                        + "RecordInDateTime: " + startDate.ToShortDateString() + "->" + startDate.ToLongTimeString() + " "
                        + "RecordOutDateTime: " + endDate.ToShortDateString() + "->" + endDate.ToLongTimeString();
                    DraraLixLogger.Log(infoMsg1);
                }
                ctx = ServiceManager.GetDbContext();
                try
                {
                    // Unlike the Smartcontrol path, the baseline must be strictly before
                    // startDate.
                    fRecording =
                        ctx.RecordedValues.Where(
                            rv =>
                                rv.Timestamp < startDate
                                && rv.SourceId == channel.SourceId
                                && rv.ChannelId == channel.Id).OrderByDescending(rv => rv.Timestamp).FirstOrDefault();
                    if (_units == null)
                    {
                        _units = ServiceManager.LoadUnits();
                    }
                    unit = ctx.Units.FirstOrDefault(u => u.Id == channel.UnitId);
                    unitText = (unit != null) ? unit.Name : "-";
                }
                finally
                {
                    if (ctx != null)
                    {
                        ctx.Dispose();
                    }
                }
                if (!ServiceManager.GetSmartLoggerDeviceDataPath(channel.Source.Address, channel.Source.DeviceName, channel.Source.Port.ToString(), out dataFilePath))
                {
                    // The exception is caught by the outer handler, logged, and turned into a
                    // false result.
                    throw new Exception(String.Format("GetSmartLoggerDeviceDataPath", channel.Source.Address, channel.Source.DeviceName));
                }
                // Slices start exactly at startDate and are contiguous; each next slice starts at
                // the previous eDate.
                DateTime sDate = startDate;
                DateTime eDate = startDate.AddMinutes(60);
                rCount = 0;
                while (sDate < endDate)
                {
                    if (eDate > endDate)
                    {
                        eDate = endDate;
                    }
                    if (traceEnabled)
                    {
                        string infoMsg1 = "MT-" + channel.Source.Name + " "
                            + "Channel: " + channel.Description + " "
                            + "RecordInDateTime: " + sDate.ToShortDateString() + "->" + sDate.ToLongTimeString() + " "
                            + "RecordOutDateTime: " + eDate.ToShortDateString() + "->" + eDate.ToLongTimeString();
                        DraraLixLogger.Log(infoMsg1);
                    }
                    // The data path is resolved once and reused for every slice.
                    Boolean devDataEnumerated = ServiceManager.GetSmartLoggerDeviceData(dataFilePath, channel.Source.Address,
                        channel.Source.Port.ToString(), sDate, eDate, out data);
                    if (devDataEnumerated == false)
                    {
                        DraraLixLogger.Log(channel.Source.Name, LogLevel.Warning, LogCategory.Communication, "RecoverSmartLoggerChannel",
                            String.Format(Properties.Resources.SmartLoggerDataNotAvailable, "Please check EE service and file system"));
                        return false;
                    }
                    if (traceEnabled)
                    {
                        DraraLixLogger.Log("iterating...");
                    }
                    // The helper's result is treated as 1-based, so the 0-based column is one
                    // less; any result below 1 aborts the recovery.
                    pChannel = ServiceManager.SmartLoggerDeviceChannelIndex(data.addresses, channel.Index) - 1;
                    if (pChannel < 0)
                    {
                        DraraLixLogger.Log("AutoRecovery", LogLevel.FatalError,
                            LogCategory.System, "RecoverSmartLoggerChannels",
                            ServiceManager.GetFlattenedExceptionPrefixedDetails(Properties.Resources.RecoveryPrefix,
                                channel.Source.Id, channel.Id,
                                "Error while calculating data values array index"));
                        return false;
                    }
                    foreach (SmartLoggerDeviceDataValue dataRow in data.values)
                    {
                        DateTime valTimestamp = DateTime.ParseExact(dataRow.time,
                            Ext_Timestamp_Expression, ServiceManager.GetEnglishCultureInfo());
                        // Without a baseline the delta is a fixed one day, so the first row passes
                        // the spacing check unless SampleRate exceeds 86,400,000 ms.
                        var deltaTimestamp = (fRecording != null)
                            ? valTimestamp - fRecording.Timestamp
                            : valTimestamp - valTimestamp.AddDays(-1);
                        // Compares the full gap in milliseconds, without the whole-second
                        // truncation used for Smartcontrol.
                        if (deltaTimestamp.TotalMilliseconds >= channel.SampleRate)
                        {
                            // Both window bounds are exclusive, so rows exactly at startDate or
                            // endDate are skipped.
                            if ((valTimestamp > startDate && valTimestamp < endDate) == true)
                            {
                                var value = dataRow.value[pChannel];
                                // Two-decimal formatting in the current culture, so 3.14159
                                // becomes "3.14" before separator conversion.
                                var fValue = value.ToString("F2");
                                var fr = fRecording != null && !String.IsNullOrWhiteSpace(fRecording.Value)
                                    ? Convert.ToString(fRecording.Value) : "0";
                                fValue = ServiceManager.ReplaceDecimalSeparatorWithTargetSeparator(fValue, channel, convSep1, convSep2, fr,
                                    out fr);
                                COLLECT_OUTPUT = new RecordedValue();
                                COLLECT_OUTPUT.Timestamp = valTimestamp;
                                COLLECT_OUTPUT.SourceId = channel.Source.Id;
                                COLLECT_OUTPUT.ChannelIndex = channel.Index;
                                COLLECT_OUTPUT.ChannelId = channel.Id;
                                COLLECT_OUTPUT.UnitName = unitText;
                                COLLECT_OUTPUT.Value = fValue;
                                COLLECT_OUTPUT.RawValue = fr;
                                // The baseline moves to this row before the insert, so later rows
                                // are spaced from it even if the save fails.
                                fRecording = COLLECT_OUTPUT;
                                var ctx1 = ServiceManager.GetDbContext();
                                try
                                {
                                    ctx1.RecordedValues.Add(COLLECT_OUTPUT);
                                    int saveDbChanges = ctx1.SaveChanges();
                                    rCount++;
                                }
                                catch (Exception ex)
                                {
                                    var cex = ex;
                                    while (cex.InnerException != null)
                                    {
                                        Exception innerException = cex.InnerException;
                                        cex = innerException;
                                    }
                                    // Failures naming PK_RECORDEDVALUE are logged at Debug, others
                                    // at FatalError; the row loop continues either way.
                                    if (cex.Message.Contains(("PK_RECORDEDVALUE")))
                                    {
                                        DraraLixLogger.Log("AutoRecovery", LogLevel.Debug, LogCategory.System,
                                            "RecoverSmartLoggerChannels",
                                            cex.Message);
                                    }
                                    else
                                    {
                                        DraraLixLogger.Log("AutoRecovery", LogLevel.FatalError, LogCategory.System,
                                            "RecoverSmartLoggerChannels",
                                            cex.Message);
                                    }
                                }
                                finally
                                {
                                    if (ctx1 != null)
                                    {
                                        ctx1.Dispose();
                                    }
                                }
                            }
                        }
                    }
                    sDate = eDate;
                    eDate = eDate.AddMinutes(60);
                    Thread.Sleep(0);
                }
                // The last row built, even if its insert failed, is published as the channel's
                // last recorded value.
                if (COLLECT_OUTPUT != null)
                {
                    ServiceManager.SetLastRecordedValue(channel, COLLECT_OUTPUT);
                }
                if (traceEnabled)
                {
                    var sBackMsg = "MT-" + channel.Source.Name + " "
                        + "Channel: " + channel.Description + " "
                        + "backMsg: " + "Leaving RecoverSmartLoggerChannel...";
                    DraraLixLogger.Log(sBackMsg);
                }
                return true;
            }
            catch (Exception ex)
            {
                DraraLixLogger.Log("AutoRecovery", LogLevel.FatalError,
                    LogCategory.System, "RecoverSmartLoggerChannels",
                    ServiceManager.GetFlattenedExceptionPrefixedDetails(Properties.Resources.RecoveryPrefix,
                        channel.Source.Id, channel.Id, ex.Message));
            }
            return false;

            #endregion
        }


        /// <summary>
        /// Starts recovery on a BackgroundWorker without waiting for it, only when the license
        /// reports the feature present. The return value is true in every case, including when no
        /// worker is started.
        /// </summary>
        public static bool StartRecoverSamples(Dictionary<int, WriterProxy> pWriters)
        {
            BackgroundWorker worker = null;
            if (_license.CryptoLicense.IsFeaturePresentEx(20))
            {
                worker = new BackgroundWorker();
                worker.WorkerReportsProgress = false;
                worker.WorkerSupportsCancellation = false;

                // The completion handler is attached before RunWorkerAsync so the reset of
                // IsRecovering and Recoveries cannot be missed.
                worker.RunWorkerCompleted += bw_RunWorkerCompleted;
                worker.DoWork += RecoverSamples;
                worker.RunWorkerAsync();
            }
            return true;
        }


        /// <summary>
        /// Raised after RecoverSamples returns or throws; resets the shared state so a new run can
        /// be set up.
        /// </summary>
        private static void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            IsRecovering = false;
            Recoveries = null;
        }


        /// <summary>
        /// Processes every queued recovery in order on the worker thread, pausing 10 ms between
        /// them. A recovery whose channel index matches no channel, or whose source type is neither
        /// Smartcontrol nor SmartLogger, stays unrecovered. Only recoveries that returned true are
        /// passed to ServiceManager.SetRecoveryToRecovered.
        /// </summary>
        private static void RecoverSamples(object sender, DoWorkEventArgs e)
        {
            Channel channel = null;
            bool recovered = false;
            // An empty or missing list ends the work at once; the completion handler still runs.
            if (Recoveries == null || Recoveries.Count == 0)
            {
                return;
            }
            foreach (var lRecovery in Recoveries)
            {
                Thread.Sleep(10);
                // The channel is matched by Index within the recovery's own source, not by
                // database id.
                channel = lRecovery.Source.Channels.FirstOrDefault(c => c.Index == lRecovery.ChannelIndex);
                recovered = false;
                if (channel != null)
                {
                    if (lRecovery.Source.SourceType == SourceType.Smartcontrol)
                    {
                        recovered = RecoverSmartcontrolChannel(channel, lRecovery.RecoverStartDatetime, lRecovery.RecoverEndDatetime);
                    }
                    else if (lRecovery.Source.SourceType == SourceType.SmartLogger)
                    {
                        recovered = RecoverSmartLoggerChannel(channel, lRecovery.RecoverStartDatetime, lRecovery.RecoverEndDatetime);
                    }
                }
                if (recovered)
                {
                    ServiceManager.SetRecoveryToRecovered(lRecovery);
                }
            }
            // The list is cleared and dropped so the same recoveries are not replayed by a later
            // run.
            Recoveries.Clear();
            Recoveries = null;
        }

        #endregion
    }
}
