/*
 * Reads values from an OPC DA server, which it reaches at an opcda URL built from the source's
 * host and ProgID, and passes each converted value to DraraLixSource as a RecordedValue. The
 * constructor and CheckConnection both ping the host with a ten-second timeout before they create
 * a Factory and Server and connect with an empty NetworkCredential. Receive calls CheckConnection
 * on every cycle, so a server that is null or disconnected is rebuilt there. Receive builds one
 * Item per channel, reads them all in one call and pairs each result with its channel by position.
 * Stop disconnects and disposes the server and clears the field, and the next Receive then
 * reconnects.
 */
using System;
using Opc;
using Opc.Da;
using OpcCom;
using Server = Opc.Da.Server;
using Factory = OpcCom.Factory;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using DraraLix.DataLayer.DataClasses;

namespace DraraLix.Service.Mediators
{
    /// <summary>
    /// This mediator collects data from a specified Opc (DA) collector
    /// Opc collectors usually uses OPCEnum to expose its collector
    /// </summary>
    internal sealed class OpcDaMediator : Mediator
    {
        /// <summary>
        /// Set once in the constructor; CheckConnection reuses its HostName for the ping and the
        /// whole URL to reconnect.
        /// </summary>
        private readonly URL _opcUrl;
        private Factory? _factory;
        /// <summary>
        /// Null when the constructor's ping did not succeed, or after Stop; CheckConnection treats
        /// null the same as a lost connection and creates a new instance.
        /// </summary>
        private Server? _opcServer;
        /// <summary>
        /// Rebuilt on every read from that call's channel list, so item i always belongs to
        /// channelsToCollect[i].
        /// </summary>
        private Item[]? _opcItems;

        /// <summary>
        /// Set only in the constructor, and every LogTrace call in this class checks it.
        /// </summary>
        private readonly bool _traceEnabled;

        /// <summary>
        /// Constructor
        /// </summary>
        public OpcDaMediator(Source source)
            : base(source)
        {
            try
            {
                // Tracing is enabled only when the machine-level variable DraraLixTrace equals
                // "YES" in any letter case.
                var getEnvironmentVariable = Environment.GetEnvironmentVariable(@"DraraLixTrace", EnvironmentVariableTarget.Machine);
                if (getEnvironmentVariable != null)
                    if (getEnvironmentVariable.ToUpper().Equals(@"YES"))
                        _traceEnabled = true;

                if (_traceEnabled)
                    Logger.LogTrace(@"OpcDaMediator.OpcDaMediator() " + SharedMediatorVariables.SourceText(_source));

                // connects to the Opc Server
                _opcUrl = new URL(string.Format(@"opcda://{0}/{1}", _source.Host, _source.Progid));

                // ping connection
                var ping = new Ping();

                // A ping that answers without Success is logged below, not thrown, so the object
                // is still created with _opcServer null and Receive retries through
                // CheckConnection.
                var result = ping.Send(_opcUrl.HostName, 10000);
                if (result != null)
                    if (result.Status == IPStatus.Success)
                    {
                        _factory = new Factory();
                        _opcServer = new Server(_factory, null);

                        _opcServer.Connect(_opcUrl, new ConnectData(new System.Net.NetworkCredential()));
                        // Returning here skips the failure logging below.
                        return;
                    }

                if (result != null)
                {
                    if (_traceEnabled)
                        Logger.LogTrace(@"OpcDaMediator.OpcDaMediator() failed " + SharedMediatorVariables.SourceText(_source));

                    Logger.Log(SharedMediatorVariables.SourceText(_source), LogLevel.FatalError, LogCategory.Communication, @"OpcDa-Mediator.Ping()",
                        string.Format(SharedMediatorVariables.CannotContactStationText, result.Status));
                }
            }
            catch (Exception ex)
            {
                if (_traceEnabled)
                    Logger.LogTrace(@"OpcDaMediator.OpcDaMediator() failed " + SharedMediatorVariables.SourceText(_source) + @": " + Oi.ExceptionText(ex));

                // After tracing, the exception is rethrown, so a failure in Ping.Send, URL parsing
                // or Connect stops construction.
                throw;
            }
        }

        /// <summary>
        /// receives data and serializes to DB
        /// </summary>
        /// <returns>returns true if successful, else false</returns>
        public override bool Receive(List<Channel> channelsToCollect)
        {
            // Fallback timestamp for results that carry no timestamp of their own; it is local
            // time unless UseUtcTime is set.
            DateTime sampleTime = !SharedMediatorVariables.UseUtcTime ? DateTime.Now : DateTime.Now.ToUniversalTime();

            ItemValueResult[]? result = null;

            int channel;

            string fragment2;

            Item? opcItem;

            RecordedValue? recordedValue = null;

            Exception? ex = null;

            object? x = null;

            try
            {
                if (_traceEnabled)
                    Logger.LogTrace(@"OpcDaMediator.Receive() " + SharedMediatorVariables.SourceText(_source));

                if (CheckConnection())
                {
                    if (_traceEnabled)
                        Logger.LogTrace(@"OpcDaMediator.Receive() (In service) " + SharedMediatorVariables.SourceText(_source));

                    // Builds items in channel order, so the result loop below can index results
                    // and channels with the same counter.
                    _opcItems = new Item[channelsToCollect.Count];
                    for (int i = 0; i < channelsToCollect.Count; i++)
                    {
                        opcItem = new Item();
                        opcItem.ItemName = channelsToCollect[i].Physical;

                        _opcItems[i] = opcItem;
                    }

                    // One read fetches all items; if it throws, the catch below ends the whole
                    // cycle with false.
                    result = _opcServer.Read(_opcItems);
                }
                else
                {
                    Logger.Log(SharedMediatorVariables.SourceText(_source), LogLevel.Warning, LogCategory.Communication, @"OpcDa-Mediator.Receive()",
                        string.Format(SharedMediatorVariables.CannotContactStationText, @"station"));
                    return false;
                }
            }
            catch (Exception ex2)
            {
                // The disconnect that follows makes IsConnected false, so the next CheckConnection
                // builds a new server.
                ex = ex2;

                // disconnect server
                _opcServer.Disconnect();

                Logger.Log(SharedMediatorVariables.SourceText(_source), LogLevel.FatalError, LogCategory.Communication, @"OpcDa-Mediator.Receive()",
                    string.Format(SharedMediatorVariables.ErrorWhileRunningMediatorText, Oi.ExceptionText(ex)));

                return false;
            }

            if (_traceEnabled)
                Logger.LogTrace(@"OpcDaMediator.Receive() (Out service) " + SharedMediatorVariables.SourceText(_source));

            // proceed with handling result
            for (channel = 0; channel < channelsToCollect.Count; channel++)
            {
                try
                {
                    // Checked once per channel; a break leaves the remaining channels unrecorded,
                    // yet Receive still returns true.
                    if (CancellationPending())
                        break;

                    // The conversion fragment is the channel's unit text, or "" when it is blank.
                    fragment2 = string.IsNullOrWhiteSpace(channelsToCollect[channel].UnitStr) ? "" : channelsToCollect[channel].UnitStr.Trim();

                    // The raw text is kept for Raw before Convert replaces the OPC value.
                    var rawText = ToVariant(result![channel].Value);
                    // Overwrites the result's Value in place; when Convert yields null, no record
                    // is written for this channel.
                    result[channel].Value = Convert(rawText, channelsToCollect[channel], _convSep1, _convSep2, fragment2, out string convertedValue);

                    if (result[channel].Value != null)
                    {
                        recordedValue = new RecordedValue();

                        // The server's timestamp wins, and sampleTime is used only when
                        // TimestampSpecified is false.
                        recordedValue.SampleTime = result[channel].TimestampSpecified ? result[channel].Timestamp : sampleTime;
                        recordedValue.SourceName = channelsToCollect[channel].Source.Name;
                        recordedValue.ChannelId = channelsToCollect[channel].Id;
                        recordedValue.SourceId = channelsToCollect[channel].SourceId;
                        // For example, with _convSep1 ',' and _convSep2 '.', the raw text "12,5"
                        // is stored as Raw "12.5".
                        recordedValue.Raw = rawText.Replace(_convSep1, _convSep2);
                        recordedValue.Value = convertedValue;

                        DraraLixSource.AddToRecordedValues(channelsToCollect[channel], recordedValue);
                    }
                }
                catch (Exception ex2)
                {
                    ex = ex2;

                    // A channel index past the end of the result array (fewer results than
                    // channels) logs only the exception.
                    if (channel >= result!.GetLength(0))
                        Logger.Log(SharedMediatorVariables.SourceText(_source), LogLevel.Warning, LogCategory.Communication, @"OpcDa-Mediator.Receive()",
                            Oi.ExceptionText(ex));
                    else
                    {
                        // If Convert threw, this is still the raw OPC value; if a later step
                        // threw, it is the converted value. A null value is not logged at all.
                        x = result[channel].Value;

                        if (x != null)
                            Logger.Log(SharedMediatorVariables.SourceText(_source), LogLevel.Warning, LogCategory.Communication, @"OpcDa-Mediator.Receive()",
                                string.Format(SharedMediatorVariables.ErrorInStreamOpcDaText, x, channelsToCollect[channel].Id, Oi.ExceptionText(ex)));
                    }
                    continue;
                }
            }

            if (_traceEnabled)
                Logger.LogTrace(@"OpcDaMediator.Receive() (Done) " + SharedMediatorVariables.SourceText(_source));

            // Failed channels and cancellation still give true; only a failed connection check or
            // a failed read gives false.
            return true;
        }

        /// <summary>
        /// stops the mediator
        /// </summary>
        /// <returns>returns true if successful, else false</returns>
        public override bool Stop()
        {
            // Once the field is null, later calls do nothing and return true.
            if (_opcServer != null)
            {
                if (_opcServer.IsConnected)
                    _opcServer.Disconnect();

                _opcServer.Dispose();

                _opcServer = null;
            }

            return true;
        }

        /// <summary>
        /// Returns true at once for a connected server. Otherwise it pings and, on Success, creates
        /// a new Factory and Server and connects; a failed ping or any exception is logged and
        /// gives false.
        /// </summary>
        private bool CheckConnection()
        {
            try
            {
                // checks whether server is connected
                if (_opcServer == null || !_opcServer.IsConnected)
                {
                    // ping connection
                    var ping = new Ping();

                    var result = ping.Send(_opcUrl.HostName, 10000);
                    if (result != null)
                        if (result.Status == IPStatus.Success)
                        {
                            _factory = new Factory();

                            _opcServer = new Server(_factory, null);
                            _opcServer.Connect(_opcUrl, new ConnectData(new System.Net.NetworkCredential()));

                            return true;
                        }

                    // The reply is non-null but not Success here, e.g. TimedOut, and that status
                    // goes into the log text.
                    if (result != null)
                    {
                        Logger.Log(SharedMediatorVariables.SourceText(_source), LogLevel.FatalError, LogCategory.Communication, @"OpcDa-Mediator.Ping()",
                            string.Format(SharedMediatorVariables.CannotContactStationText, result.Status));
                        return false;
                    }
                }
                else
                    return true;
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                Logger.Log(SharedMediatorVariables.SourceText(_source), LogLevel.FatalError, LogCategory.Communication, @"OpcDa-Mediator.CheckConnection()", Oi.ExceptionText(ex));
                return false;
            }
            catch (Exception ex)
            {
                Logger.Log(SharedMediatorVariables.SourceText(_source), LogLevel.FatalError, LogCategory.Communication, @"OpcDa-Mediator.CheckConnection()", Oi.ExceptionText(ex));
                return false;
            }

            return true;
        }
    }
}
