/*
 * Collects channel values from a SmartControl source through SCProxy, and only when the inherited
 * NewDay check allows a refresh. The constructor validates the address using a parsed local id and
 * the protocol. Receive may re-check the connection through CheckConnection once 4.5 hours have
 * passed, then fetches two tables and fills each channel from the first table that holds its
 * Index. All values collected in one call share a single collect time taken at the start of
 * Receive. Receive failures and Stop close the SCProxy connection registered for the DataSource
 * when one exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraraLix.DataLayer.DataClasses;
using KENWOINTERFACELib;
using DraraLix.Service.Mediators;
using System.Net.Sockets;
using DraraLix.DataLayer.Helpers;
using DraraLix.Service.Proxies;

namespace DraraLix.Service.Mediators
{
    sealed class SmartcontrolMediator : Mediator
    {
        readonly bool _traceEnabled = false;

        /// <summary>
        /// Time of the last refresh. It is set in the constructor and reset only when NewDay allows
        /// a fetch, and Receive measures the 4.5-hour connection check against it.
        /// </summary>
        DateTime _lastCollectTime;

        public SmartcontrolMediator(Source source)
            : base(source)
        {
            try
            {
                // Check machine environment variable for trace settings.
                string traceSetting = Environment.GetEnvironmentVariable("TraceEnabled", EnvironmentVariableTarget.Machine);
                if (traceSetting != null)
                {
                    if (String.Equals(traceSetting.Trim(), "True"))
                        _traceEnabled = true;
                }
                if (_traceEnabled) LogBase.Trace("SmartcontrolMediator - Enter: " + _source.Id);

                _lastCollectTime = NODA.LocalTime();

                int val = 0;
                // A local id that doesn't parse as an integer leaves val at 0, which is passed to
                // ValidateAddress unchanged.
                int.TryParse(_source.NetworkConnectionLocalid.ToString(), out val);
                if (!SCProxy.ValidateAddress(_source.DataSource, val, _source.NetworkConnectionProtocol))
                {
                    if (_traceEnabled) LogBase.Trace("SmartcontrolMediator - Address Validation failed: " + _source.Id);

                    // The catch below only traces and rethrows, so a failed validation stops the
                    // mediator from being constructed.
                    throw new System.ApplicationException(String.Format("Invalid DataSource connection {0}:{1}", _source.DataSource, _source.NetworkConnectionLocalid));
                }
            }
            catch (Exception ex)
            {
                if (_traceEnabled) LogBase.Trace("SmartcontrolMediator - Address Validation failed: " + _source.Id + ", Error: " + ex.ToString());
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
            WorkingTableSet dataWorkingTable = null;
            Dictionary<int, string> smartReceiverWorkingTable = null;
            DateTime collectTime;
            TimeSpan ts;
            Exception exception;
            Channel channel;
            string data;
            bool isFound;
            WorkingTableEntry workingTableEntry;
            string unit;
            string ftype;

            // collectTime is fixed before fetching, so all channels in this call get the same
            // timestamp however long the loop runs.
            if (!NODA.InService)
                collectTime = NODA.LocalTime();
            else
            {
                DateTime now = NODA.LocalTime();
                collectTime = now.ToLocalTime();
            }

            try
            {
                if (_traceEnabled) LogBase.Trace("SmartcontrolMediator - Receive, Entry: " + _source.Id);

                // Example: with the last refresh at 08:00 and now 13:00, ts is 5 hours, so
                // CheckConnection runs. Its result is ignored and Receive goes on either way.
                ts = NODA.LocalTime() - _lastCollectTime;
                if (ts.TotalHours >= 4.5)
                    CheckConnection();

                // When NewDay is false, Receive returns false without reading anything.
                // _lastCollectTime is updated before the fetch, so a failing fetch still counts as
                // the refresh time.
                if (NewDay())
                {
                    if (_traceEnabled) LogBase.Trace("SmartcontrolMediator - Receive, Refreshing SmartControl data tables: " + _source.Id);
                    _lastCollectTime = NODA.LocalTime();

                    SCProxy.GetLocalSmartControlData(_source.DataSource, out dataWorkingTable, out smartReceiverWorkingTable);
                    // Only the data table is required. smartReceiverWorkingTable may stay null and
                    // is checked for each channel.
                    if (dataWorkingTable == null)
                        throw new ApplicationException("Failed to get the SmartControl workingTable");
                }
                else return false;
            }
            catch(Exception ex)
            {
                exception = ex;
                // Any failure in the block above closes the registered connection before logging,
                // and the call returns false without touching channels.
                if(SCProxy.SmartControlKeyExist(_source.DataSource))
                    SCProxy.CloseSmartControlConnection(_source.DataSource);
                LogBase.Log(_source.Id, LogLevel.FatalError, LogCategory.Communication, "SmartData", String.Format(MediatorResources.Receiver005, exception.ToString()));
                return false;
            }

            if (_traceEnabled) LogBase.Trace("SmartcontrolMediator - Receive, smart data acquired: " + _source.Id);

            foreach (Channel sel in channelsToCollect)
            {
                if (CancelRequestPending) break;

                data = "";
                isFound = false;
                // The receiver table takes precedence: a channel is looked up there by Index
                // first. It falls back to the data table column only when the receiver table is
                // null or lacks that Index.
                if (smartReceiverWorkingTable != null && SCProxy.ValueExist(smartReceiverWorkingTable, sel.Index))
                {
                    isFound = true;
                    data = SCProxy.GetValue(smartReceiverWorkingTable, sel.Index);
                }
                else
                {
                    workingTableEntry = SCProxy.GetAtCol(dataWorkingTable, sel.Index);
                    if (workingTableEntry != null)
                    {
                        isFound = true;
                        data = workingTableEntry.value.ToString();
                    }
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
                    
                    // A null result skips the channel without logging. ftype is stored as
                    // DeltaValue.
                    data = ConvertData(data, sel, _convSep1, _convSep2, unit, out ftype);

                    if (data != null)
                    {
                        try
                        {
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
                    // Logs the Index and source name of a channel found in neither table; the
                    // remaining channels are still processed.
                    LogBase.Log(_source.Id + " (" + _source.Name + ")",
                        LogLevel.FatalError, LogCategory.Communication, "SmartData", String.Format("Failed to get value for ch in. Row: {0} , col: {1}", sel.Index, _source.Name));
                }
            }
            // True reports that the tables were fetched, not that every channel got a value.
            return true;
        }

        /// <summary>
        /// This stops the mediator from collecting data.
        /// </summary>
        /// <returns></returns>
        public override bool Stop()
        {
            // Closes only when SCProxy has a connection registered for this DataSource; otherwise
            // Stop does nothing and still returns true.
            if (SCProxy.SmartControlKeyExist(_source.DataSource))
                SCProxy.CloseSmartControlConnection(_source.DataSource);

            return true;
        }

        /// <summary>
        /// Check the communication to destination.
        /// </summary>
        /// <returns></returns>
        bool CheckConnection()
        {
            int val;
            SocketException socketException;
            Exception exception;

            // A registered connection is taken as healthy without any network check. Only when
            // none exists is the address validated again, with the same local-id parsing as the
            // constructor.
            if (SCProxy.SmartControlKeyExist(_source.DataSource))
            {
                return true;
            }
            else
            {
                try
                {
                    if (_traceEnabled) LogBase.Trace("SmartcontrolMediator - " + _source.Id + ", CheckConnection, Entry.");

                    val = 0;
                    int.TryParse(_source.NetworkConnectionLocalid.ToString(), out val);
                    if (!SCProxy.ValidateAddress(_source.DataSource, val, _source.NetworkConnectionProtocol))
                    {
                        if (_traceEnabled) LogBase.Trace("SmartcontrolMediator - Address Validation failed: " + _source.Id);

                        // This throw is caught by the handlers below, so a failed validation is
                        // logged and reported as false instead of propagating.
                        throw new SmartControlAccessException(String.Format("Invalid DataSource connection {0}:{1}", _source.DataSource, _source.NetworkConnectionLocalid));
                    }
                }
                catch (SocketException soex)
                {
                    socketException = soex;
                    // Socket errors and other failures are logged under different resource
                    // messages, both as fatal errors, and both make the method return false.
                    LogBase.Log(_source.Id, LogLevel.FatalError, LogCategory.Communication, MediatorResources.Receiver006, 
                        socketException.ToString());
                    return false;
                }
                catch (Exception ex)
                {
                    exception = ex;
                    LogBase.Log(_source.Id, LogLevel.FatalError, LogCategory.Communication, MediatorResources.Receiver007, 
                        exception.ToString());
                    return false;
                }
                return true;
            }
        }
    }
}
