/*
 * Runs one background collection thread per data source. The constructor picks a mediator for the
 * source type, or for PQDIF retrieval. AddChannels installs the channel list and the per-channel
 * warning latches, and CreateThread starts Collect on a thread named after the source. In channel
 * mode Collect polls every 100 ms and reads only channels whose LastReading time has passed, then
 * feeds each value to DbProxy, the alarm and warning checks and AlertSender; in PQDIF mode it
 * sleeps a minute between passes and retrieves once per configured interval. Owners steer the
 * thread through End, State and NumberOfRestarts, and KillThread gives the thread several seconds
 * to notice End before interrupting it.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using DraraLix.Licensing;
using DraraLix.Service.Alert;
using DraraLix.Service.Mediators;

namespace DraraLix.Service.Proxies
{
    /// <summary>
    /// Its state is touched both by the collector thread started in CreateThread and by callers
    /// using the public properties, and the class holds no locks, so these are plain field reads
    /// and writes.
    /// </summary>
    internal sealed class WriterProxy
    {
        /// <summary>
        /// Static, so every WriterProxy shares one license: each constructor call overwrites it,
        /// and InitializeMediator on any instance checks whichever license was set last.
        /// </summary>
        private static ProductLicense _license;
        private readonly Source _source;
        /// <summary>
        /// Set once in the constructor from the OPC_TRACE machine environment variable; when true,
        /// the methods below write progress lines to the console.
        /// </summary>
        private readonly bool _traceEnabled;
        private Mediator _mediator;
        private Thread _thread;
        private List<Channel> _channels = new List<Channel>();
        /// <summary>
        /// Tells the LastRecordingTime getter whether _lastRecordingTime holds a real value; only
        /// the property setter turns it on, so writing the field directly does not.
        /// </summary>
        private bool _lastRecordingTimeSet;
        private DateTime _lastRecordingTime;
        private DateTime _deactivateTime;
        /// <summary>
        /// Per-channel latches keyed by channel Id and rebuilt by AddChannels; true means the
        /// below-lower-limit warning was already logged for the current excursion, and
        /// _upperLimitWarningSend plays the same role for the upper limit.
        /// </summary>
        private Dictionary<int, bool> _lowerLimitWarningSend;
        private Dictionary<int, bool> _upperLimitWarningSend;
        /// <summary>
        /// Zeroed after every successful channel read; otherwise changed only through the
        /// NumberOfRestarts property.
        /// </summary>
        private int _numberOfRestarts;
        private bool _end;
        private bool _activated = true;
        private int smallestInterval;
        private WriterState state;
        /// <summary>
        /// Fixed for the proxy's lifetime: true switches both InitializeMediator and Collect from
        /// channel polling to periodic PQDIF retrieval.
        /// </summary>
        private bool pqdifRetrieval;
        /// <summary>
        /// Starts at DateTime's default value (year 1), so the first CollectPqdif pass always
        /// retrieves.
        /// </summary>
        private DateTime _lastRetrieval = new DateTime();

        /// <summary>
        /// Builds the mediator at once, so an unsupported source type throws ApplicationException
        /// out of the constructor and no proxy is created.
        /// </summary>
        public WriterProxy(Source source, ProductLicense license, bool pqdifRetrieval = false)
        {
            var environmentVariable = Environment.GetEnvironmentVariable("OPC_TRACE", EnvironmentVariableTarget.Machine);

            if (environmentVariable != null &&
                environmentVariable.Equals("TRUE", StringComparison.OrdinalIgnoreCase))
            {
                Console.WriteLine("OPC TRACE SWITCHED ON");
                _traceEnabled = true;
            }

            // Overwrites the shared static license for all instances before InitializeMediator
            // reads it.
            _license = license;

            _source = source;

            this.pqdifRetrieval = pqdifRetrieval;

            InitializeMediator();
        }

        public int SourceId
        {
            get
            {
                return _source.Id;
            }
        }

        public string Description
        {
            get
            {
                return _source.Description;
            }
        }

        public string Tag
        {
            get
            {
                return _source.Tag;
            }
        }

        public SourceType Type
        {
            get
            {
                return _source.SourceType;
            }
        }

        /// <summary>
        /// Until the setter has been called once, each read returns the current clock (UtcDateTime
        /// under ManualTiming, else Service.Now) instead of a stored time.
        /// </summary>
        public DateTime LastRecordingTime
        {
            get
            {
                if (_lastRecordingTimeSet)
                {
                    return _lastRecordingTime;
                }
                return Service.ManualTiming ? Service.UtcDateTime() : Service.Now();
            }
            set
            {
                if (!_lastRecordingTimeSet)
                {
                    _lastRecordingTimeSet = true;
                }
                _lastRecordingTime = value;
            }
        }

        public int SmallestInterval
        {
            get
            {
                return smallestInterval;
            }
            set
            {
                smallestInterval = value;
            }
        }

        public DateTime DeactivateTime
        {
            get
            {
                return _deactivateTime;
            }
            set
            {
                _deactivateTime = value;
            }
        }

        public int NumberOfRestarts
        {
            get
            {
                return _numberOfRestarts;
            }
            set
            {
                _numberOfRestarts = value;
            }
        }

        public bool Activated
        {
            get
            {
                return _activated;
            }
            set
            {
                _activated = value;
            }
        }

        /// <summary>
        /// Setting true makes Collect leave its loop after the current pass and its sleep;
        /// CreateThread sets it back to false before each start.
        /// </summary>
        public bool End
        {
            get
            {
                return _end;
            }
            set
            {
                _end = value;
                // Keeps the mediator's End in step with the proxy's; _mediator can still be null
                // when InitializeMediator's license checks skipped its creation.
                if (_mediator != null)
                {
                    _mediator.End = _end;
                }
            }
        }

        /// <summary>
        /// Set to Starting by CreateThread, to Running after a successful pass, and to Fault after
        /// a failed start, a failed read or an exception that escapes the collector loop.
        /// </summary>
        public WriterState State
        {
            get
            {
                return state;
            }
            set
            {
                state = value;
            }
        }

        /// <summary>
        /// False before CreateThread has run and after Collect returns, including after an
        /// exception ended the loop.
        /// </summary>
        public bool IsAlive
        {
            get
            {
                if (_thread != null)
                {
                    return _thread.IsAlive;
                }
                return false;
            }
        }

        /// <summary>
        /// Replaces the channel list wholesale and resets every warning latch to false. The list
        /// must not be null and channel Ids must be unique, since the loop dereferences it and
        /// Dictionary.Add throws on a repeated key; LimitTask receives the list only when it holds
        /// at least one channel.
        /// </summary>
        public void AddChannels(List<Channel> channels)
        {
            _channels = channels;
            _lowerLimitWarningSend = new Dictionary<int, bool>();
            _upperLimitWarningSend = new Dictionary<int, bool>();

            foreach (var c in channels)
            {
                _lowerLimitWarningSend.Add(c.Id, false);
                _upperLimitWarningSend.Add(c.Id, false);
            }

            if (_channels != null && _channels.Count > 0)
            {
                LimitTask.AddLimitTask(this, _channels);
            }
        }

        /// <summary>
        /// Starts or restarts the collector thread. A restart builds a fresh mediator; a first
        /// start instead stamps the recording time and loads last stored values. Failures are
        /// logged, at Warning level on restart and FatalError on first start, and set State to
        /// Fault.
        /// </summary>
        public void CreateThread(bool restart)
        {
            ThreadStart proxyThreadStart = null;
            Thread proxyThread = null;
            Exception ex = null;
            LogLevel logLevel;

            try
            {
                // Cleared first so the new thread's while (!End) loop runs; going through the
                // property also resets the mediator's End.
                End = false;
                State = WriterState.Starting;

                if (restart)
                {
                    // Only on restart is the mediator replaced; a first start keeps the one built
                    // in the constructor.
                    InitializeMediator();
                }
                else
                {
                    // Writes the field, not the property, so _lastRecordingTimeSet stays false and
                    // LastRecordingTime keeps returning the live clock.
                    _lastRecordingTime = Service.ManualTiming ? Service.UtcDateTime() : Service.Now();
                    Data.Data.Log(_source.Description, LogLevel.Debug, LogCategory.System,
                        "CreateThread", 
                        "Write Key={0}".FormatString(Tag));
                    // The first start picks up each channel's last stored value, the reference for
                    // deltas and gap checks.
                    GetLastStoredRecordedValue(_channels);
                }

                proxyThreadStart = Collect;

                WriterProxy proxy = this;
                proxyThread = new Thread(proxyThreadStart);

                proxyThread.Name = _source.Description;

                proxy._thread = proxyThread;

                // Re-registers the default time zone when its Id cannot be converted back, before
                // the collector thread starts working with times.
                if (!DateTimeInfo.TryConvertIdBackFrom(DateTimeInfo.DefaultTimeZoneInfo.Id))
                {
                    DateTimeInfo.SetDefaultTimeZoneInfo(DateTimeInfo.DefaultTimeZoneInfo.Id);
                }

                if (_traceEnabled)
                {
                    Console.WriteLine("CreateThread _thread.Start: {0}, Name:{1}", _thread.ManagedThreadId, _thread.Name);
                }

                // With strict polling, each channel's next reading time is recomputed by
                // Channel.GetInitialPollingLastReadingTime before the thread starts, replacing any
                // earlier schedule.
                if (Service.PollingRateStrictness && _channels != null)
                {
                    if (_channels.Count > 0)
                    {
                        foreach (var channel in _channels)
                        {
                            channel.LastReading = Channel.GetInitialPollingLastReadingTime(channel);
                        }
                    }
                }

                // Start comes last so the thread sees the mediator, channels and reading times
                // prepared above.
                _thread.Start();

                if (_traceEnabled)
                {
                    Console.WriteLine("CreateThread AFTER _thread.Start: Name:{0}", _thread.Name);
                }
            }
            catch (Exception ex2)
            {
                ex = ex2;
                logLevel = restart ? LogLevel.Warning : LogLevel.FatalError;
                Data.Data.Log(_source.Description, logLevel, LogCategory.System, "CreateThread",
                    "Message :{0},{1}".FormatString(Tag, ex.Message));
                State = WriterState.Fault;
            }
        }

        /// <summary>
        /// Does not set End itself; it gives the collector up to five waits of Constants.ONE_SECOND
        /// to leave its loop, then interrupts it. Interrupt wakes the thread from Thread.Sleep with
        /// ThreadInterruptedException, which Collect swallows without logging when End is true.
        /// Before CreateThread, _thread is null; the resulting exception is caught and logged as
        /// FatalError.
        /// </summary>
        public void KillThread()
        {
            Exception ex = null;
            try
            {
                if (_traceEnabled)
                {
                    Console.WriteLine("KillThread: _thread.IsAlive: Name:{0}", _thread.Name);
                }
                if (_thread.IsAlive)
                {
                    Thread.Sleep(Constants.ONE_SECOND);
                }
                if (_thread.IsAlive)
                {
                    Thread.Sleep(Constants.ONE_SECOND);
                }
                if (_thread.IsAlive)
                {
                    Thread.Sleep(Constants.ONE_SECOND);
                }
                if (_thread.IsAlive)
                {
                    Thread.Sleep(Constants.ONE_SECOND);
                }
                if (_thread.IsAlive)
                {
                    Thread.Sleep(Constants.ONE_SECOND);
                }
                if (_thread.IsAlive)
                {
                    if (_traceEnabled)
                    {
                        Console.WriteLine("KillThread before Interrupt: _thread.IsAlive: {0}", "Name:{0}".FormatString(_thread.Name));
                    }
                    _thread.Interrupt();
                }
            }
            catch (Exception ex2)
            {
                ex = ex2;
                Data.Data.Log(_source.Description, LogLevel.FatalError, LogCategory.System, "KillThread Exception", 
                    "Message :{0}".FormatString(ex.Message));
            }
        }

        /// <summary>
        /// Chooses the mediator according to pqdifRetrieval. In channel mode each supported
        /// SourceType maps to one mediator and any other type throws. In PQDIF mode the mediator
        /// comes from the source's PqdifRetrieval setting instead of its type.
        /// </summary>
        private void InitializeMediator()
        {
            if (!pqdifRetrieval)
            {
                // One mediator per source type (DataLayer's SourceType).
                switch (_source.SourceType)
                {
                    case SourceType.Http:
                        _mediator = new HttpMediator(_source);
                        break;
                    case SourceType.ModbusTcp:
                        _mediator = new ModbusTcpMediator(_source);
                        break;
                    case SourceType.Opc:
                        _mediator = new OpcDaMediator(_source);
                        break;
                    case SourceType.Smartcontrol:
                        _mediator = new SmartcontrolMediator(_source);
                        break;
                    case SourceType.ModbusRtu:
                        _mediator = new ModbusRtuMediator(_source);
                        break;
                    case SourceType.Ecl:
                        _mediator = new EclMediator(_source);
                        break;
                    case SourceType.SmartLogger:
                        _mediator = new SmartLoggerMediator(_source);
                        break;
                    case SourceType.PqdifFtp:
                        // Without license feature 22 nothing is assigned, so _mediator stays null
                        // on the first call or keeps the previous mediator on restart.
                        if (_license.Allows(22))
                        {
                            _mediator = new PqdifFtpMediator(_source);
                        }
                        break;
                    case SourceType.PqdifHttp:
                        _mediator = new PqdifHttpMediator(_source);
                        break;
                    default:
                        // From the constructor this exception reaches the caller; during
                        // CreateThread(true) it is caught there and the proxy goes to Fault.
                        throw new ApplicationException("Mediator not Implemented for {0}"
                            .FormatString(_source.Description));
                }
            }
            else
            {
                // Without license feature 11 no mediator is built; a PqdifRetrieval value other
                // than Http or Ftp also builds none, leaving _mediator as it was.
                if (!_license.Allows(11))
                {
                    return;
                }
                switch (_source.PqdifRetrieval)
                {
                    case PqdifRetrieval.Http:
                        _mediator = new PqdifHttpMediator(_source);
                        break;
                    case PqdifRetrieval.Ftp:
                        _mediator = new PqdifFtpMediator(_source);
                        break;
                }
            }
        }

        /// <summary>
        /// Thread body. Each channel pass is followed by a 100 ms sleep and each PQDIF pass by a
        /// 60000 ms sleep, so PQDIF intervals are checked only about once a minute. The loop exits
        /// only when End becomes true, and only a normal exit disconnects the mediator.
        /// </summary>
        private void Collect()
        {
            Exception ex = null;
            if (_traceEnabled)
            {
                Console.WriteLine("CollectSource START: _thread.IsAlive: Name:{0}", _thread.Name);
            }
            try
            {
                while (!End)
                {
                    if (!pqdifRetrieval)
                    {
                        CollectChannels();
                        Thread.Sleep(100);
                    }
                    else
                    {
                        CollectPqdif();
                        Thread.Sleep(60000);
                    }
                }
                if (_traceEnabled)
                {
                    Console.WriteLine("CollectSource STOP: _thread.IsAlive: Name:{0}", _thread.Name);
                }
                // The success flag is not checked; a thread ended by an exception never reaches
                // this call.
                var success = _mediator.Disconnect();
            }
            catch (Exception ex2)
            {
                ex = ex2;
                // During shutdown an exception such as the ThreadInterruptedException from
                // KillThread is expected, so it is neither logged nor turned into a fault;
                // otherwise the thread still ends here, with State at Fault.
                if (!End)
                {
                    // Unwraps to the innermost exception so the log shows the root message.
                    while (ex.InnerException != null)
                    {
                        ex = ex.InnerException;
                    }
                    Data.Data.Log(_source.Description, LogLevel.Warning, LogCategory.System, "CollectChannels",
                        "Message :{0}".FormatString(ex.Message));
                    State = WriterState.Fault;
                }
            }
        }

        /// <summary>
        /// One polling pass: picks the due channels, schedules each one's next reading before
        /// reading, reads them in one mediator call, then records, checks and alerts each value.
        /// Exceptions are caught and logged here, so the Collect loop keeps running after them.
        /// </summary>
        private void CollectChannels()
        {
            List<Channel> channels = null;
            double value = 0.0;
            double num2 = 0.0;
            Exception ex = null;
            
            try
            {
                var date = Service.ManualTiming ? Service.UtcDateTime() : Service.Now();

                // A channel is due once its scheduled LastReading is strictly before now; the
                // others wait for a later pass.
                channels = _channels.Where(c => c.LastReading < date).ToList();
                
                if (channels.Any())
                {
                    Data.Data.Log(_source.Description, LogLevel.Debug, LogCategory.System, "CollectChannels",           
                        "localDateTime = {0}".FormatString(LastRecordingTime));
                    if (_traceEnabled)
                    {
                        Console.WriteLine("{0} - TryReadChannels BEFORE", _source.Tag);
                    }
                    // Advances the schedule before reading, so a failed read is not retried until
                    // the next slot; LastReadingDeviation is the step in seconds. A slot no more
                    // than two steps behind moves on by one step and keeps its phase: step 10 s,
                    // now 12:00:00, slot 11:59:55 is after 11:59:40, so the next is 12:00:05. An
                    // older slot is reset to now plus one step (12:00:10) without strict polling,
                    // or to Channel.GetInitialPollingLastReadingTime with it.
                    foreach (var channel3 in channels)
                    {
                        if (channel3.LastReading >= date.AddSeconds(channel3.LastReadingDeviation*-2))
                        {
                            channel3.LastReading = channel3.LastReading.AddSeconds(channel3.LastReadingDeviation);
                        }
                        else if (!Service.PollingRateStrictness)
                        {
                            channel3.LastReading = date.AddSeconds(channel3.LastReadingDeviation);
                        }
                        else
                        {
                            channel3.LastReading = Channel.GetInitialPollingLastReadingTime(channel3);
                        }
                    }
                    if (_traceEnabled)
                    {
                        Console.WriteLine("{0} - TryReadChannels INSIDE", _thread.Name);
                    }
                    // All due channels go to the mediator in one call and each channel's
                    // CurrentValue is read afterwards; a false result marks the whole pass as a
                    // fault.
                    if (_mediator.TryReadChannels(channels))
                    {
                        if (_traceEnabled)
                        {
                            Console.WriteLine("{0} - TryReadChannels SUCCESSFUL", _source.Tag);
                        }
                        foreach (var channel5 in channels)
                        {
                            // Stops mid-list when shutdown is requested; the remaining channels
                            // get no recording, checks or alert, yet State is still set to Running
                            // below.
                            if (End)
                            {
                                break;
                            }
                            // Channels without a CurrentValue are skipped entirely, including the
                            // alert.
                            if (channel5.CurrentValue != null)
                            {
                                // The value read goes to the database buffer (flushed by DbProxy).
                                DbProxy.AddRecording(this, channel5);
                                // Alarm and warning checks run only when Value1 parses as a
                                // number; the alert below is sent for every channel that has a
                                // value.
                                if (double.TryParse(channel5.CurrentValue.Value1, out value))
                                {
                                    if (double.TryParse(channel5.CurrentValue.Value1, out num2) &&
                                        (((int)channel5.Type >= 121) && ((int)channel5.Type <= 324) &&
                                         ((Math.Abs(value) < 0.00001) && (Math.Abs(num2) > 0.00001))))
                                    {
                                        continue;
                                    }

                                    if (_traceEnabled)
                                    {
                                        Console.WriteLine("{0} - ProcessAlarms", _source.Tag);
                                    }

                                    ProcessAlarms(channel5);

                                    if (_traceEnabled)
                                    {
                                        Console.WriteLine("{0} - ProcessWarnings", _source.Tag);
                                    }
                                    ProcessWarnings(channel5);
                                }

                                AlertSender.SendAlert(this, channel5);
                            }
                        }
                        // Any successful read resets the restart counter, even when End cut the
                        // loop short.
                        _numberOfRestarts = 0;
                        State = WriterState.Running;
                    }
                    else
                    {
                        if (_traceEnabled)
                        {
                            Console.WriteLine("{0} - TryReadChannels NOT SUCCESSFUL", _source.Tag);
                        }
                        Data.Data.Log(_source.Description, LogLevel.Debug, LogCategory.System, "CollectChannels",
                            "Unsuccessful");
                        // A failed read only sets State; the thread keeps looping and tries each
                        // channel again at its next scheduled time.
                        State = WriterState.Fault;
                    }
                }
            }
            catch (Exception ex6)
            {
                ex = ex6;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                if (_traceEnabled)
                {
                    Console.WriteLine("{0} - TryReadChannels EXCEPTION {1}", _source.Tag, ex.Message);
                }

                // Logged as FatalError, yet the Collect loop goes on with the next pass after its
                // 100 ms sleep.
                Data.Data.Log(_source.Description, LogLevel.FatalError, LogCategory.System, "CollectSource Exception",
                    "Message :{0},{1}".FormatString(_source.Tag, ex.Message));
            }
        }

        /// <summary>
        /// Compares the channel's numeric value with each active alarm and adds an Alarm command
        /// row when an alarm newly fires. The value is TotalValue for totalizer channels and Value1
        /// otherwise; a non-numeric value does nothing. A new database context is opened for each
        /// call.
        /// </summary>
        private void ProcessAlarms(Channel channel)
        {
            double value = 0.0;
            DraraLixDbContext context = null;
            var flag = false;
            Exception ex = null;
            try
            {
                var totalizerActualValue = channel.TotalizerActualValue  
                                           ?  channel.CurrentValue.TotalValue  
                                           :  channel.CurrentValue.Value1;
                if (double.TryParse(totalizerActualValue, out value))
                {
                    using (context = DefaultConnection.CreateContext())
                    {
                        foreach (Alarm alarm2 in channel.Alarms.Where(a => a.Active))
                        {
                            flag = false;
                            
                            // Condition codes as the code evaluates them: LU is value < Limit, LE
                            // is <=, EQ is >=, UE is >; an unknown code never fires and clears
                            // Triggered.
                            switch (alarm2.Condition)
                            {
                                case "LU":
                                    if (value < alarm2.Limit)
                                    {
                                        flag = true;
                                    }
                                    break;
                                
                                case "LE":
                                    if (value <= alarm2.Limit)
                                    {
                                        flag = true;
                                    }
                                    break;
                                
                                case "EQ":
                                    if (value >= alarm2.Limit)
                                    {
                                        flag = true;
                                    }
                                    break;
                                
                                case "UE":
                                    if (value > alarm2.Limit)
                                    {
                                        flag = true;
                                    }
                                    break;
                            }

                            // Edge-triggered: a command is added only on the change from not
                            // triggered to triggered, and Triggered resets once the condition
                            // stops holding. With UE and Limit 50, values 49, 51, 55, 48, 52 give
                            // commands at 51 and 52 only.
                            if (flag)
                            {
                                if (!alarm2.Triggered)
                                {
                                    // Parameter2 holds the value formatted with the invariant
                                    // culture, so its decimal separator is a dot whatever the
                                    // service's culture.
                                    context.Commands.Add(new Command
                                    {
                                        Parameter5 = Service.ManualTiming ? Service.UtcDateTime() : Service.Now(),
                                        Name = "Alarm",
                                        Parameter3 = alarm2.Name,
                                        ChannelId = channel.ChannelId,
                                        Parameter2 = value.ToString(System.Globalization.CultureInfo.InvariantCulture)
                                    });
                                    alarm2.Triggered = true;
                                    continue;
                                }
                            }
                            if (!flag && alarm2.Triggered)
                            {
                                alarm2.Triggered = false;
                            }
                        }
                        // All commands added in the loop are written by this one call.
                        context.SaveChanges();
                    }
                }
            }
            catch (Exception ex3)
            {
                ex = ex3;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                Console.WriteLine("{0} - ProcessAlarms {1}", _source.Tag, ex.Message);
                Data.Data.Log(_source.Description, LogLevel.FatalError, LogCategory.System, "CollectSource Exception",
                    "Message :{0}".FormatString(ex.Message));
            }
        }

        /// <summary>
        /// Logs a warning once per excursion outside the LowerLimit/UpperLimit band, using the two
        /// latch dictionaries. With limits 10 and 90: 5 logs below, 4 logs nothing, 95 logs above
        /// and re-arms below, 50 re-arms both. A channel Id that was not passed to AddChannels
        /// throws KeyNotFoundException, which is caught and logged.
        /// </summary>
        private void ProcessWarnings(Channel channel)
        {
            var limitSpan = Math.Abs(channel.LowerLimit - channel.UpperLimit);

            // Limits less than 0.001 apart mean there is no band, so nothing is checked.
            if (limitSpan < 0.001)
            {
                return;
            }

            double result;
            Exception ex = null;
            try
            {
                if (double.TryParse((channel.TotalizerActualValue ? channel.CurrentValue.TotalValue : channel.CurrentValue.Value1),
                    out result))
                {
                    if (result < channel.LowerLimit)
                    {
                        if (!_lowerLimitWarningSend[channel.Id])
                        {
                            Data.Data.Log(_source.Description, LogLevel.Warning, LogCategory.System, "CollectChannels",
                                "{0} is below the lower limit. ({1}) {2}".FormatString(result,
                                    channel.Name, channel.LowerLimit));
                            _lowerLimitWarningSend[channel.Id] = true;
                            // Clearing the opposite latch lets a later jump straight to the other
                            // side be logged.
                            _upperLimitWarningSend[channel.Id] = false;
                        }
                    }

                    else if (result > channel.UpperLimit)
                    {
                        if (!_upperLimitWarningSend[channel.Id])
                        {
                            Data.Data.Log(_source.Description, LogLevel.Warning, LogCategory.System, "CollectChannels",
                                "{0} is above the upper limit. ({1}) {2}".FormatString(result,
                                    channel.Name, channel.UpperLimit));
                            _upperLimitWarningSend[channel.Id] = true;
                            _lowerLimitWarningSend[channel.Id] = false;
                        }
                    }
                    else
                    {
                        _lowerLimitWarningSend[channel.Id] = false;
                        _upperLimitWarningSend[channel.Id] = false;
                    }
                }
            }
            catch (Exception ex4)
            {
                ex = ex4;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                Data.Data.Log(_source.Description, LogLevel.FatalError, LogCategory.System, "CollectSource Exception",
                    "Message :{0}".FormatString(ex.Message));
            }
        }

        /// <summary>
        /// Retrieves once more than PqdifRetrieveInterval minutes have passed since the last
        /// retrieval. _lastRetrieval is updated before the call and the result is ignored, so a
        /// retrieval that returns false still waits a full interval and State still becomes
        /// Running. With a 15-minute interval and a retrieval at 10:00, the next happens on the
        /// first pass after 10:15.
        /// </summary>
        private void CollectPqdif()
        {
            var date = Service.ManualTiming ? Service.UtcDateTime() : Service.Now();

            if (_lastRetrieval.AddMinutes(_source.PqdifRetrieveInterval) < date)
            {
                _lastRetrieval = date;

                _mediator.TryReadChannels(null);

                State = WriterState.Running;
            }
        }

        /// <summary>
        /// Loads each channel's most recent stored RecordedValue on first start: one query lists
        /// the channel Ids with any stored value for this source, then one query per listed channel
        /// fetches its newest row by Timestamp. Channels without stored values keep their current
        /// RecordedValue. An error is logged as FatalError and stops the loading, leaving later
        /// channels unchanged.
        /// </summary>
        private void GetLastStoredRecordedValue(IEnumerable<Channel> channels)
        {
            DraraLixDbContext context = null;
            List<int> lastRecordedValued = null;
            Exception ex = null;
            try
            {
                if (_traceEnabled)
                {
                    Console.WriteLine("{0} - TryReadChannels START", _source.Tag);
                }
                context = DefaultConnection.CreateContext();
                lastRecordedValued = context.RecordedValues
                    .Where(rv => rv.SourceId == SourceId)
                    .Select(rv => rv.ChannelId)
                    .Distinct().ToList();

                foreach (var channel2 in channels)
                {
                    var ch = channel2;

                    // Checking against the prefetched Id list avoids a per-channel query for
                    // channels that have never been recorded.
                    if (lastRecordedValued.Contains(ch.Id))
                    {
                        // Matches on the channel's own SourceId, whereas the Id query above used
                        // the proxy's SourceId.
                        ch.RecordedValue = context.RecordedValues
                            .OrderByDescending(rv => rv.Timestamp)
                            .FirstOrDefault(rv => rv.SourceId == ch.SourceId && rv.ChannelId == ch.Id);
                    }
                }
                context.Dispose();
            }
            catch (Exception ex3)
            {
                ex = ex3;
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                Data.Data.Log(_source.Description, LogLevel.FatalError, LogCategory.System, "GetLastStoredRecordedValue Exception",
                    "Message :{0},{1}".FormatString(_source.Tag, ex.Message));
            }
        }
    }
}
