/*
 * Polls a device through SLProxy and turns one row of readings into recorded values on the
 * requested channels. The constructor validates the source address and gets a device id, which
 * Receive passes back to SLProxy to fetch a table whose header maps channel names to columns. Each
 * found value is formatted, passed through the inherited ConvertData with a resolved unit, stamped
 * with the row's parsed time and added to its channel. Tracing to LogBase happens only when the
 * machine-level TraceEnabled variable is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.Helpers;
using System.Data.Entity;
using DraraLix.Service.Proxies;

namespace DraraLix.Service.Mediators
{
    sealed class SmartLoggerMediator : Mediator
    {
        /// <summary>
        /// Same object as the constructor's source. It is set only when address validation
        /// succeeds; otherwise construction throws, so Receive can rely on it.
        /// </summary>
        readonly Source _smartlogger;
        readonly bool _traceEnabled = false;
        /// <summary>
        /// Filled by SLProxy.ValidateAddress as an out value and used as the device key for every
        /// data request.
        /// </summary>
        readonly string _deviceId;

        public SmartLoggerMediator(Source source)
            : base(source)
        {
            try
            {
                // Check machine environment variable for trace settings.
                string traceSetting = Environment.GetEnvironmentVariable("TraceEnabled", EnvironmentVariableTarget.Machine);
                if (traceSetting != null)
                {
                    // String.Equals here is ordinal and case-sensitive, so only "True" after
                    // trimming turns tracing on; "true" or "1" leave it off.
                    if (String.Equals(traceSetting.Trim(), "True"))
                        _traceEnabled = true;
                }
                if (_traceEnabled) LogBase.Trace("SmartLoggerMediator - Enter: " + _source.Id);

                // The local id is passed in its string form. A false result aborts construction
                // through the throw below, which the catch traces and rethrows.
                if (SLProxy.ValidateAddress(source.Tag, source.NetworkConnection, source.NetworkConnectionLocalid.ToString(), out _deviceId))
                {
                    _smartlogger = source;
                }
                else
                {
                    throw new ArgumentNullException(String.Format("Invalid DataSource connection {0}:{1}", source.Tag, source.NetworkConnection));
                }
            }
            catch (Exception ex)
            {
                if (_traceEnabled) LogBase.Trace("SmartLoggerMediator - " + _source.Id + ", Error: " + ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// This method is called always in the mediator correct time when it should be request the data for all
        /// channels.
        /// </summary>
        /// <returns></returns>
        public override bool Receive(List<Channel> channelsToCollect)
        {
            SmartLoggerDeviceData workingTable = null;
            Exception exception;
            Channel channel;
            string data;
            bool isFound;
            int colindex;
            string unit;
            string ftype;
            DateTime collectTime;

            try
            {
                if (_traceEnabled) LogBase.Trace("SmartLoggerMediator - Receive, Entry: " + _source.Id);

                // A false return or any exception logs and ends the call with false before any
                // channel is touched.
                if (!SLProxy.GetSmartLoggerData(_deviceId, _smartlogger.NetworkConnection, _smartlogger.NetworkConnectionLocalid.ToString(), out workingTable))
                {
                    LogBase.Log(_source.Id, LogLevel.FatalError, LogCategory.Communication, "SmartData", String.Format(MediatorResources.Receiver005, "returned nothing"));
                    return false;
                }
            }
            catch (Exception ex)
            {
                exception = ex;
                LogBase.Log(_source.Id, LogLevel.FatalError, LogCategory.Communication, "SmartData", String.Format(MediatorResources.Receiver005, exception.ToString()));
                return false;
            }

            if (_traceEnabled) LogBase.Trace("SmartLoggerMediator - Receive, data acquired: " + _source.Id);

            foreach (Channel sel in channelsToCollect)
            {
                // Cancellation stops the loop but still returns true, so channels already
                // processed keep their values.
                if (CancelRequestPending) break;
                
                data = "";
                isFound = false;
                // Subtracting one turns the lookup result into a zero-based index into the value
                // array: a returned 3 reads value[2], while 0 or less leaves the channel not
                // found.
                colindex = SLProxy.ConvertChNameToColIndex(workingTable.header, sel.ChannelName) - 1;
                if (colindex > -1)
                {
                    isFound = true;
                    // Only the first row of values is read, so every channel takes its reading
                    // from that same row.
                    double reading = workingTable.values[0].value[colindex];
                    data = reading.ToString("G");
                }
                if (isFound)
                {
                    // The unit is the trimmed UnitStr if set, otherwise the trimmed Unit
                    // abbreviation, and "°" when both are missing or blank.
                    if (sel.UnitStr == null || String.IsNullOrEmpty(sel.UnitStr.Trim()))
                    {
                        if ((sel.Unit == null) || (String.IsNullOrEmpty(sel.Unit.Abbreviation))) 
                            unit = "°";
                        else
                            unit = (sel.Unit.Abbreviation.Trim());
                    }
                    else
                    {
                        unit = System.Convert.ToString(sel.UnitStr.Trim());
                    }

                    // A null result skips the channel without logging here. ftype comes back
                    // alongside the value and is stored as DeltaValue.
                    data = ConvertData(data, sel,  _convSep1, _convSep2, unit, out ftype);
                    if (data != null)
                    {
                        try
                        {
                            DateTime time;
                            // ParseExact gives a time of unspecified kind, so in service mode
                            // ToLocalTime treats it as UTC and shifts it to local time; otherwise
                            // the device time is kept as read. A string that doesn't match the
                            // pattern throws, and the catch below logs it for this channel only.
                            if (!NODA.InService)
                                time = DateTime.ParseExact(workingTable.values[0].time, "yyyy-MM-dd HH:mm:ss", SLProxy.CampbellCultureInfo());
                            else
                            {
                                DateTime t = DateTime.ParseExact(workingTable.values[0].time, "yyyy-MM-dd HH:mm:ss", SLProxy.CampbellCultureInfo());
                                time = t.ToLocalTime();
                            }

                            collectTime = time;

                            channel = sel;
                            RecordedValue value = new RecordedValue();
                            value.CollectedTime = collectTime;
                            value.SourceId = sel.SourceId;
                            value.ChannelId = sel.Id;
                            value.ChannelName = sel.Name;
                            value.RawValue = data;
                            value.DeltaValue = ftype;
                            channel.AddRecordedValue(value);
                        }
                        catch (Exception ex)
                        {
                            exception = ex;
                            LogBase.Log(_source.Id + " (" + _source.Name + ")",
                                LogLevel.FatalError, LogCategory.Communication, "SmartData", String.Format(MediatorResources.SmartDataErrorMessages019, data, sel.Id, exception.ToString()));
                        }
                    }
                }
                else
                {
                    // Reached when the header has no column for the channel name; the loop goes on
                    // with the next channel.
                    LogBase.Log(_source.Id + " (" + _source.Name + ")",
                        LogLevel.FatalError, LogCategory.Communication, "SmartData", String.Format(SLProxy.SmartLoggerErrorMessages004, sel.ChannelName, _source.Name));
                }
            }
            // True means the fetch succeeded, even if some channels were missing or failed
            // conversion.
            return true;
        }

        /// <summary>
        /// This stops the mediator from collecting data.
        /// </summary>
        /// <returns></returns>
        public override bool Stop()
        {
            // This mediator holds nothing open, so stopping only reports success.
            return true;
        }
    }
}
