/*
 * Imports a PQDIF file into relational tables over OLE DB. It reads the file with the GSF logical
 * parser and writes one row per container, data source, channel and series definition, monitor and
 * channel setting, observation, and channel and series instance. ImportPqdifIntoDatabase opens the
 * connection, inserts the file row and walks the observation records, calling Save methods that
 * build their parameterized commands once per connection. The offsets of the current container,
 * data source and monitor settings records serve as keys for the rows below them. Cached
 * definitions and instances feed the voltage and timestamp lookups, and nominals travel from
 * series definitions to monitor settings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using GSF;
using GSF.PQDIF.Logical;
// ReSharper disable UnusedMember.Local
// ReSharper disable UnusedMember.Global

namespace DraraLix.DataLayer.Helpers {
    // ReSharper disable once InconsistentNaming
    public class PqdifHandler {
        #region [ Members ]

        // Data access connection and commands.
        private string _connectionString;
        /// <summary>
        /// A new connection is created for each import from the prepared connection string, and it
        /// is set back to null when the import ends or fails. Every command below is bound to this
        /// connection object when it is first built. That is why ResetCommands runs before the new
        /// connection is opened, so no command keeps pointing at the connection of an earlier
        /// import.
        /// </summary>
        private OleDbConnection _connection;
        /// <summary>
        /// Each command field starts as null. Its Save or Update method builds it on first use with
        /// SQL text and positional parameters. Later calls only assign parameter values and execute
        /// it again, which avoids rebuilding the SQL for every row of a large file.
        /// </summary>
        private OleDbCommand _fileCommand;
        /// <summary>
        /// The file row needs a separate update command because it is written twice. It is inserted
        /// with placeholder times before parsing starts, then updated either with the observed time
        /// range or with the failure text from the catch block.
        /// </summary>
        private OleDbCommand _fileUpdateCommand;
        private OleDbCommand _containerCommand;
        private OleDbCommand _dataSourceCommand;
        /// <summary>
        /// This command is reused for every channel definition of every data source in the import.
        /// Only the values bound to its fifteen positional parameters change between rows.
        /// </summary>
        private OleDbCommand _channelDefinitioncommand;
        private OleDbCommand _seriesDefinitionCommand;
        private OleDbCommand _monitorSettingsCommand;
        /// <summary>
        /// This command rewrites the nominal voltage and current of MonitorSettings rows already
        /// stored. It matches them by file GUID and container offset only, so it can touch more
        /// than one row under a container.
        /// </summary>
        private OleDbCommand _monitorSettingsUpdateCommand;
        private OleDbCommand _channelSettingCommand;
        /// <summary>
        /// This command inserts the observation row with placeholder Duration and voltage columns.
        /// Once every sample of the observation has been read, _observationUpdateCommand completes
        /// the same row.
        /// </summary>
        private OleDbCommand _observationCommand;
        /// <summary>
        /// This command completes an observation row after its channel instances have been read. It
        /// finds the row by file, container, data source and observation index, the same four
        /// values the insert used.
        /// </summary>
        private OleDbCommand _observationUpdateCommand;
        private OleDbCommand _channelInstanceCommand;
        /// <summary>
        /// The series instance insert runs once per series of each channel instance. It is the
        /// innermost write of the import, below observations and channel instances.
        /// </summary>
        private OleDbCommand _seriesInstancecommand;

        // Cached Lists
        private List<DataClasses.ChannelDefinition> _channelDefinitions;
        /// <summary>
        /// Holds the series definitions of the current data source in file order, added by
        /// SaveSeriesDefinitions. Each entry's Id is its zero-based position within its channel, so
        /// the series instance at position n looks up the definition whose Id is n. This list and
        /// the channel definition list are null until the first data source with channel
        /// definitions is read.
        /// </summary>
        private List<DataClasses.SeriesDefinition> _seriesDefinitions;
        /// <summary>
        /// Holds the built series instances of the current observation together with their sample
        /// values. GetTimestampForSeriesValue reads a time series' values from here when later
        /// series of the same channel instance need timestamps, so the order in which instances are
        /// added matters.
        /// </summary>
        private List<DataClasses.SeriesInstance> _seriesInstances;

        // GUIDs
        private readonly GuidDataSourceType guidDataSourceType = new GuidDataSourceType();
        /// <summary>
        /// These converters map GUID-valued PQDIF fields onto enumeration values. Callers either
        /// cast the result to int for Integer parameters or keep the enum on the cached
        /// definitions, where the lookups compare it.
        /// </summary>
        private readonly GuidVendor guidVendor = new GuidVendor();
        private readonly GuidEquipmentType guidEquipmentType = new GuidEquipmentType();
        private readonly GuidQuantityType guidQuantityType = new GuidQuantityType();
        private readonly GuidSeriesValueType guidSeriesValueType = new GuidSeriesValueType();
        private readonly GuidQuantityCharacteristic guidQuantityCharacteristic = new GuidQuantityCharacteristic();
        private readonly GuidDisturbanceCategory guidDisturbanceCategory = new GuidDisturbanceCategory();

        // Variables.
        private double _holdNominalVoltage;
        /// <summary>
        /// The held nominal voltage and current are gathered from series definitions read since the
        /// last successful monitor settings write. SaveSeriesDefinitions sets them. A monitor
        /// settings insert or update clears both back to 0, but only when exactly one row was
        /// affected, so otherwise the values are carried on to the next monitor settings row.
        /// </summary>
        private double _holdNominalCurrent;
        /// <summary>
        /// The error builder is rebuilt at the start of each import. Save methods append one line
        /// for each row that failed to insert and for each caught exception. On success the import
        /// also appends a timing line and a record count line, and it returns the whole text
        /// through errorMsg.
        /// </summary>
        private StringBuilder _errorBuilder;
        /// <summary>
        /// Guards every Debug trace line in this class except the enabled and disabled messages,
        /// which are written whatever the setting is. It is only ever assigned true.
        /// </summary>
        private bool _traceEnabled;

        #endregion

        #region [ Constructors ]

        /// <summary>
        /// This reads the machine-level PQDIF_TRACE variable. Only "true", in any letter case,
        /// turns on the Debug trace output.
        /// </summary>
        public PqdifHandler() {
            // Reading the Machine target ignores process and user environment variables. Setting
            // PQDIF_TRACE only for the running process therefore has no effect here.
            string value = Environment.GetEnvironmentVariable("PQDIF_TRACE", EnvironmentVariableTarget.Machine);
            if (value != null) {
                // ToLower followed by Equals makes the test case-insensitive, so TRUE, True and
                // true all match. Values such as 1 or yes leave tracing off and only write the
                // disabled message.
                if (value.ToLower().Equals("true")) {
                    Debug.WriteLine("Tracing enabled.");
                    _traceEnabled = true;
                } else {
                    Debug.WriteLine("Tracing disabled.");
                }
            } else {
                Debug.WriteLine("Tracing disabled.");
            }

            // This initial value is always overwritten by the switch below, because its default
            // case also assigns a provider.
            string provider = "SQLOLEDB";
            // The OLE DB provider depends on the database type in use. MsSql and any unknown type use
            // the SQL Server provider.
            switch (DatabaseHelper.GetDatabaseType()) {
                // Each case sets only the Provider keyword. Every other keyword of the connection
                // string comes unchanged from the Entity Framework context, so server, database
                // and credentials must already be valid for the chosen OLE DB provider.
                case EfClasses.DatabaseType.MySql:
                    provider = "MySQLProv";
                    break;
                case EfClasses.DatabaseType.Oracle:
                    provider = "OraOLEDB.Oracle";
                    break;
                case EfClasses.DatabaseType.MsSql:
                    provider = "SQLOLEDB";
                    break;
                default:
                    provider = "SQLOLEDB";
                    break;
            }

            // The OLE DB connection string is derived from the Entity Framework context's
            // connection string, with the provider replaced.
            System.Data.OleDb.OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder(new EfClasses.DraraLixDbContext().Database.Connection.ConnectionString);
            // Assigning Provider replaces any Provider keyword the context string already had, or
            // adds one when it had none.
            builder.Provider = provider;
            // ReplaceString matches without regard to case. Any occurrence of mysql followed by a
            // comma and space, in any letter case, becomes MySql.Data.MySqlClient followed by a
            // comma and space, whatever the database type is. The result is kept for every later
            // import made with this handler.
            _connectionString = ReplaceString(builder.ConnectionString, "MySql, ", "MySql.Data.MySqlClient, ", StringComparison.CurrentCultureIgnoreCase);
            if (_traceEnabled) {
                Debug.WriteLine("PqdifHandler: Connection string prepared.");
            }
        }

        #endregion

        #region [ Methods ]

        // ImportPqdifIntoDatabase: Calling this method will import a PQDIF into the storage database.
        public bool ImportPqdifIntoDatabase(string filename, int sourceId, bool storePqdifFile, out Guid pqdifFileId, out string errorMsg) {
            // Tracing is checked again on each import, so it can be turned on without creating a
            // new handler. Nothing here turns it off once it is on.
            string value = Environment.GetEnvironmentVariable("PQDIF_TRACE", EnvironmentVariableTarget.Machine);

            if (value != null) {
                if (value.ToLower().Equals("true")) {
                    Debug.WriteLine("Tracing enabled.");
                    _traceEnabled = true;
                } else {
                    Debug.WriteLine("Tracing disabled.");
                }
            } else {
                Debug.WriteLine("Tracing disabled.");
            }

            if (_traceEnabled) {
                Debug.WriteLine("PqdifHandler.ImportPqdifIntoDatabase: Start time.");
            }

            // These three variables hold record offsets, not counts. Starting them at -1 makes the
            // first container, data source and monitor settings records count as new, because any
            // offset of 0 or more is greater. For example, a first container at offset 0 passes
            // the test 0 > -1 and is saved.
            int containerIndex = -1;
            int dataSourceIndex = -1;
            int observationIndex = -1;
            // pqdifFileId is assigned before the try block, so the out parameter has a value on
            // every return path. The catch block also uses it when the file row was never
            // inserted.
            pqdifFileId = Guid.Empty;
            // The status text is new for each import. Row-level failures are appended during the
            // import and returned in errorMsg.
            _errorBuilder = new StringBuilder();

            // Get the start time.
            DateTime startTime = DateTime.UtcNow;
            // The minimum start begins 100 years ahead and the maximum end 100 years back, so the
            // first observation with channels replaces both.
            DateTime minStartTime = DateTime.UtcNow.AddYears(100);
            DateTime maxEndTime = DateTime.UtcNow.AddYears(-100);

        #region [ Data Access ]
            // An exception from connecting, from parsing, or from a Save method that does not
            // catch its own errors ends the whole import. Control then passes to the catch block,
            // which returns false. The channel, series and settings savers catch their own
            // exceptions, so their failures only add lines to the message.
            try {
                // 1. Create database connection.
                _connection = new OleDbConnection(_connectionString);
                // ResetCommands must run before any Save call on this connection. Without it, a
                // command cached during an earlier import would still reference that import's
                // disposed connection.
                ResetCommands();
                _connection.Open();

                // When the state is neither Connecting nor Open, the whole body is skipped and the
                // method still returns true, with an empty errorMsg.
                if (_connection.State == ConnectionState.Connecting || _connection.State == ConnectionState.Open) {
                    if (_traceEnabled) {
                        Debug.WriteLine("PqdifHandler.ImportPqdifIntoDatabase: Connection opened: " + _connection.State);
                    }

                    // 2. Open parser on the given filename.
                    LogicalParser parser = new LogicalParser(filename);
                    parser.Open();

                    // 3. Save binary file.
                    if (storePqdifFile) {
                        // The whole PQDIF file is read into memory and stored in DataContent. Both
                        // times are set to the upload time as placeholders until UpdatePqdifFile
                        // writes the observed range at the end.
                        pqdifFileId = SavePqdifFile(Path.GetFileName(filename), sourceId, DateTime.UtcNow, DateTime.UtcNow, File.ReadAllBytes(filename));
                    } else {
                        // When the file is not stored, null bytes make SavePqdifFile bind DBNull
                        // to DataContent. The row then keeps only the name, source and times.
                        pqdifFileId = SavePqdifFile(Path.GetFileName(filename), sourceId, DateTime.UtcNow, DateTime.UtcNow, null);
                    }

                    // Guid.Empty means the file insert did not affect exactly one row. The import
                    // stops before any record is parsed into the database.
                    if (pqdifFileId == Guid.Empty) {
                        // The connection is closed and nulled here because this early return skips
                        // both the cleanup at the end of the loop and the catch block.
                        _connection.Close();
                        _connection.Dispose();
                        _connection = null;
                        _errorBuilder.Append("PQDIF File re-upload. File not saved.");
                        errorMsg = _errorBuilder.ToString();

                        return false;
                    }

                    // 4. Create a list of observations that have been returned from the file.
                    List<ObservationRecord> observations = new List<ObservationRecord>();

                    // 5. Read PQDIF records.
                    while (parser.HasNextObservationRecord()) {
                        // Save the container record when a new one is found.
                        if (parser.ContainerRecord.Offset > containerIndex) {
                            if (_traceEnabled) {
                                Debug.WriteLine("PqdifHandler.ImportPqdifIntoDatabase: Found new container record.");
                            }

                            // The result of SaveContainer is not checked. The container's offset
                            // becomes containerIndex, which every following data source,
                            // definition, setting, observation and instance row stores as its
                            // ContainerId.
                            SaveContainer(pqdifFileId, parser.ContainerRecord);
                            containerIndex = parser.ContainerRecord.Offset;
                        }

                        // Save the data source record when a new one is found.
                        if (parser.CurrentDataSourceRecord.Offset > dataSourceIndex) {
                            if (_traceEnabled) {
                                Debug.WriteLine("PqdifHandler.ImportPqdifIntoDatabase: Found new data source record.");
                            }

                            // The data source row takes containerIndex as its ContainerId. The
                            // data source's own offset then becomes dataSourceIndex, which is the
                            // DataSourceId of every lower row until the next data source record is
                            // reached.
                            bool r = SaveDataSource(pqdifFileId, containerIndex, parser.CurrentDataSourceRecord);
                            dataSourceIndex = parser.CurrentDataSourceRecord.Offset;

                            // When the new data source has no channel definitions, the caches are
                            // not rebuilt. They keep the definitions of the previous data source,
                            // and value lookups go on matching against those.
                            if (parser.CurrentDataSourceRecord.ChannelDefinitions != null) {
                                if (parser.CurrentDataSourceRecord.ChannelDefinitions.Count > 0) {
                                    // The definition caches are rebuilt for each data source.
                                    // Value lookups then match only definitions of the data source
                                    // currently being read.
                                    _channelDefinitions = new List<DataClasses.ChannelDefinition>();
                                    _seriesDefinitions = new List<DataClasses.SeriesDefinition>();
                                    // SaveChannelDefinitions fills both caches. For each channel
                                    // it inserts, it also saves that channel's series definitions,
                                    // and these may set the held nominal voltage and current.
                                    bool c = SaveChannelDefinitions(pqdifFileId, containerIndex, dataSourceIndex, parser.CurrentDataSourceRecord.ChannelDefinitions);
                                }
                            }
                        }

                        // Save the monitor settings record when a new one is found.
                        if (parser.CurrentMonitorSettingsRecord.Offset > observationIndex) {
                            // Nominals collected since the last monitor settings save belong to
                            // the container already stored. They are written to it before the new
                            // monitor settings row is inserted, because that insert stores and
                            // then clears the held values.
                            if (containerIndex > -1 && (_holdNominalVoltage > 0 || _holdNominalCurrent > 0)) {
                                if (_traceEnabled) {
                                    Debug.WriteLine("PqdifHandler.ImportPqdifIntoDatabase: Updating Monitor settings.");
                                }

                                // UpdateMonitorSettings changes every MonitorSettings row with
                                // this file and container. It clears the held nominals only when
                                // exactly one row changed. With zero matching rows or several, the
                                // values stay held and are also written into the new row below.
                                bool u = UpdateMonitorSettings(pqdifFileId, containerIndex, _holdNominalVoltage, _holdNominalCurrent);
                            }

                            if (_traceEnabled) {
                                Debug.WriteLine("PqdifHandler.ImportPqdifIntoDatabase: Found new monitor settings record.");
                            }

                            // SaveMonitorSettings writes the held nominals into the new row and
                            // clears them on success. Nominals from series definitions read after
                            // this point wait for the next update or insert. Its result is not
                            // checked.
                            SaveMonitorSettings(pqdifFileId, containerIndex, dataSourceIndex, parser.CurrentMonitorSettingsRecord);
                            // The monitor settings offset is kept as observationIndex and passed
                            // on as the monitor settings id of the following observations and
                            // channel settings.
                            observationIndex = parser.CurrentMonitorSettingsRecord.Offset;

                            // Save all of the channel settings for the current monitor setting.
                            if (parser.CurrentMonitorSettingsRecord.ChannelSettings != null) {
                                if (parser.CurrentMonitorSettingsRecord.ChannelSettings.Count > 0) {
                                    // Channel settings take observationIndex as their
                                    // MonitorSettingsId, which is the offset of the monitor
                                    // settings record just stored. They also take the container
                                    // and data source offsets.
                                    bool y = SaveChannelSettings(pqdifFileId, containerIndex, dataSourceIndex, observationIndex, parser.CurrentMonitorSettingsRecord.ChannelSettings);
                                }
                            }
                        }

                        // Read the next observation record.
                        ObservationRecord observationRecord = parser.NextObservationRecord();
                        // The end starts at MinValue and is raised to the start below, so an
                        // observation with no time samples ends where it starts.
                        DateTime observationStart = DateTime.MinValue, observationEnd = DateTime.MinValue;
                        // These are opposite extremes, so the first qualifying sample sets both
                        // minimum and maximum.
                        double voltageMin = double.MaxValue, voltageMax = double.MinValue;

                        if (_traceEnabled) {
                            Debug.WriteLine("PqdifHandler.ImportPqdifIntoDatabase: Found new observation record.");
                        }

                        // The observation index is the zero-based count of observations read so
                        // far. It includes records whose insert failed, so indexes stay aligned
                        // with the file order.
                        bool result = SaveObservation(pqdifFileId, containerIndex, dataSourceIndex, observationIndex, observations.Count, observationRecord, ref observationStart);

                        // SaveObservation returns true only when its insert affected one row, and
                        // only then does it set observationStart. When it fails, none of the
                        // record's channel instances, series values, time bounds or voltage
                        // extremes are processed.
                        if (result) {
                            // Save the channel instances for the current observation.
                            if (observationRecord.ChannelInstances != null) {
                                if (observationRecord.ChannelInstances.Count > 0) {
                                    // The file start is the earliest start among observations that
                                    // have channel instances. Observations without channels never
                                    // move it. For example, starts at 08:00 and 07:30 leave 07:30.
                                    if (minStartTime > observationStart) {
                                        minStartTime = observationStart;
                                    }

                                    // Raising the end to the start sets a floor. Time samples
                                    // found later can only push observationEnd past this point,
                                    // never before it.
                                    if (observationEnd < observationStart) {
                                        observationEnd = observationStart;
                                    }

                                    // This list is reset for each observation. The time lookups in
                                    // GetTimestampForSeriesValue search only within the current
                                    // observation.
                                    _seriesInstances = new List<DataClasses.SeriesInstance>();
                                    // SaveChannelInstances saves each channel instance and then
                                    // each series instance beneath it. While the series values are
                                    // built, observationEnd moves to the latest time sample, and
                                    // voltageMin and voltageMax widen with every qualifying RMS
                                    // voltage sample.
                                    SaveChannelInstances(pqdifFileId, containerIndex, dataSourceIndex, observations.Count, observationRecord.ChannelInstances, ref observationStart, ref observationEnd, ref voltageMin, ref voltageMax);

                                    // The file end is the latest observation end. Because of the
                                    // floor set above, each observation end is at least that
                                    // observation's start.
                                    if (maxEndTime < observationEnd) {
                                        maxEndTime = observationEnd;
                                    }

                                    // If no qualifying RMS voltage sample was found, the sentinel
                                    // is still in place. It is stored as 0 rather than as the
                                    // double range limit.
                                    if (Math.Abs(voltageMin - double.MaxValue) < 0.00001) {
                                        voltageMin = 0;
                                    }

                                    if (Math.Abs(voltageMax - double.MinValue) < 0.00001) {
                                        voltageMax = 0;
                                    }

                                    // The observation row was inserted with zero voltages and the
                                    // start as Duration. This update writes the real end time and
                                    // voltage extremes once all its samples have been read.
                                    result = UpdateObservation(pqdifFileId, containerIndex, dataSourceIndex, observations.Count, observationEnd, voltageMin, voltageMax);
                                }
                            }
                        }

                        // Every record read is added, whether or not its insert succeeded. The
                        // list is only used for its Count, which gives the next observation index
                        // and the record total in the summary.
                        observations.Add(observationRecord);
                        // This yields the rest of the time slice to other ready threads between
                        // records.
                        Thread.Sleep(0);
                    }

                    // After the last record, any nominals still held are written to the last
                    // container's monitor settings.
                    if (containerIndex > -1 && (_holdNominalVoltage > 0 || _holdNominalCurrent > 0)) {
                        bool u = UpdateMonitorSettings(pqdifFileId, containerIndex, _holdNominalVoltage, _holdNominalCurrent);
                    }

                    // The file row was inserted with the upload time as start and end. The
                    // observed range replaces it here. If no observation had channels, the
                    // sentinels ±100 years are written.
                    bool fileUpdated = UpdatePqdifFile(pqdifFileId, minStartTime, maxEndTime, "");
                    // The elapsed time is measured from the UTC time taken before the connection
                    // was opened, so it includes connecting and saving the file bytes.
                    DateTime endTime = DateTime.UtcNow;
                    TimeSpan durationTime = endTime - startTime;

                    // The summary lines follow any row-level failures already appended. errorMsg
                    // therefore lists failures first, then the execution time in seconds, then the
                    // number of observation records read.
                    _errorBuilder.AppendFormat("Execution Time ({0}): ", durationTime.TotalSeconds);
                    _errorBuilder.AppendLine();
                    _errorBuilder.AppendFormat("File Import Complete. Records: {0}", observations.Count);
                    _errorBuilder.AppendLine();
                    // The parser is closed and disposed before the connection, once every record
                    // has been read and the file row has been updated.
                    parser.Close();
                    parser.Dispose();
                    _connection.Close();
                    _connection.Dispose();
                    _connection = null;
                }

                errorMsg = _errorBuilder.ToString();

                if (_traceEnabled) {
                    Debug.WriteLine("PqdifHandler.ImportPqdifIntoDatabase: End Time.");
                }
                // True means the import reached its end, not that every row was stored. Rows that
                // failed appear only as lines in errorMsg.
                return true;
            } catch (Exception ex) {
                // Unwrap to the innermost exception.
                while (ex.InnerException != null) {
                    // Only the innermost exception is kept, so the stored and returned text
                    // describe the root cause rather than the exceptions that wrap it.
                    ex = ex.InnerException;
                }

                // Log exceptions.
                if (_traceEnabled) {
                    Debug.WriteLine("PqdifHandler.ImportPqdifIntoDatabase: Exception: " + ex.ToMessageAndStackTrace());
                }

                // When the failure happens before the file row exists, pqdifFileId is still
                // Guid.Empty and this update matches no row.
                bool u = false;
                try {
                    // The failure text goes into the ParserInfo column of the file row. Both time
                    // columns are set to default(DateTime), which is DateTime.MinValue.
                    u = UpdatePqdifFile(pqdifFileId, default(DateTime), default(DateTime), ex.ToMessageAndStackTrace());
                } catch (Exception updateEx) {
                    // A failure of this update is only traced. It does not replace the original
                    // exception, whose text is still returned below.
                    if (_traceEnabled) {
                        Debug.WriteLine("PqdifHandler.ImportPqdifIntoDatabase: Exception: " + updateEx.ToMessageAndStackTrace());
                    }
                }
                // The exception text is appended after any row-level failures that were collected
                // before the failure happened.
                _errorBuilder.Append(ex.ToMessageAndStackTrace());
                errorMsg = _errorBuilder.ToString();

                // The connection may be null or already closed, depending on where the failure
                // happened.
                if (_connection != null) {
                    // Close runs only when the connection is not already closed. Dispose then
                    // releases it in either case, and the field is nulled so no later code uses
                    // it.
                    if (_connection.State != ConnectionState.Closed) {
                        _connection.Close();
                    }

                    _connection.Dispose();
                    _connection = null;
                }
                return false;
            }
        #endregion
        }
        
        #region [ Data Access CRUD Methods ]

        /// <summary>
        /// Inserts the PqdifFile row and returns its new GUID, or Guid.Empty when the insert did
        /// not affect exactly one row. The GUID is created here, so the caller has the key without
        /// reading it back, and every later row of the import stores it as PqdifFileGuid.
        /// </summary>
        private Guid SavePqdifFile(string filename, int sourceId, DateTime startTime, DateTime endTime, byte[] pqdifBytes) {
            Guid fileID = Guid.NewGuid();

            // The insert command is built only once per connection. ResetCommands sets it back to
            // null so the next import builds it again against its own connection.
            if (_fileCommand == null) {
                _fileCommand = new OleDbCommand("", _connection);
                _fileCommand.CommandType = CommandType.Text;
                // OLE DB binds the ? markers by position. The parameters must be added in the same
                // order as the columns. The names only serve for the lookups that set values
                // below.
                _fileCommand.CommandText = "INSERT INTO PqdifFile (Guid, SourceId, OriginalFileCreatedDate, OriginalFileName, DataContent, ParserInfo, StartTime, EndTime, CreatedBy, UploadDate) " +
                                           "VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
                // Each parameter gets an explicit OleDbType and, for text, a size. Input is the
                // default direction, but it is still set explicitly on every parameter in this
                // class.
                var _fileGuidParameter = new OleDbParameter("Guid", OleDbType.Guid);
                _fileGuidParameter.Direction = ParameterDirection.Input;
                _fileCommand.Parameters.Add(_fileGuidParameter);
                var _sourceIdParrameter = new OleDbParameter("SourceId", OleDbType.Integer);
                _sourceIdParrameter.Direction = ParameterDirection.Input;
                _fileCommand.Parameters.Add(_sourceIdParrameter);
                var _originalFileCreateDateParameter = new OleDbParameter("OriginalFileCreatedDate", OleDbType.DBTimeStamp);
                _originalFileCreateDateParameter.Direction = ParameterDirection.Input;
                _fileCommand.Parameters.Add(_originalFileCreateDateParameter);
                // OriginalFileName takes only the name part of the path, since the caller passes
                // Path.GetFileName.
                var _originalFileNameParameter = new OleDbParameter("OriginalFileName", OleDbType.VarChar, 250);
                _originalFileNameParameter.Direction = ParameterDirection.Input;
                _fileCommand.Parameters.Add(_originalFileNameParameter);
                var _dataContentPqdifBytesParameter = new OleDbParameter("DataContent", OleDbType.LongVarBinary);
                _dataContentPqdifBytesParameter.Direction = ParameterDirection.Input;
                _fileCommand.Parameters.Add(_dataContentPqdifBytesParameter);
                var _parserInfoParameter = new OleDbParameter("ParserInfo", OleDbType.VarChar, 1024);
                _parserInfoParameter.Direction = ParameterDirection.Input;
                _fileCommand.Parameters.Add(_parserInfoParameter);
                var _startTimeParameter = new OleDbParameter("StartTime", OleDbType.DBTimeStamp);
                _startTimeParameter.Direction = ParameterDirection.Input;
                _fileCommand.Parameters.Add(_startTimeParameter);
                var _endTimeParameter = new OleDbParameter("EndTime", OleDbType.DBTimeStamp);
                _endTimeParameter.Direction = ParameterDirection.Input;
                _fileCommand.Parameters.Add(_endTimeParameter);
                var _createdByParameter = new OleDbParameter("CreatedBy", OleDbType.VarChar, 30);
                _createdByParameter.Direction = ParameterDirection.Input;
                _fileCommand.Parameters.Add(_createdByParameter);
                var _uploadDateParameter = new OleDbParameter("UploadDate", OleDbType.DBTimeStamp);
                _uploadDateParameter.Direction = ParameterDirection.Input;
                _fileCommand.Parameters.Add(_uploadDateParameter);
            }

            // The command and its parameters are built once per handler and reused. Only the
            // values change for each row.
            _fileCommand.Parameters["Guid"].Value = fileID;
            _fileCommand.Parameters["SourceId"].Value = sourceId;
            // OriginalFileCreatedDate receives the current UTC time, not a date read from the
            // PQDIF file or from the file system.
            _fileCommand.Parameters["OriginalFileCreatedDate"].Value = DateTime.UtcNow;
            _fileCommand.Parameters["OriginalFileName"].Value = filename;
            // The cast to object lets the null-coalescing operator put DBNull.Value in place of a
            // null array, and the provider sends that as SQL NULL.
            _fileCommand.Parameters["DataContent"].Value = (object)pqdifBytes ?? DBNull.Value;
            _fileCommand.Parameters["ParserInfo"].Value = "";
            // SpecifyKind marks the ticks as UTC without shifting them. ToUniversalTime then
            // returns the same value, because the kind is already Utc. For example, 10:00 with
            // unspecified kind stays 10:00 and is marked UTC. Every record time below uses the
            // same pair.
            _fileCommand.Parameters["StartTime"].Value = DateTime.SpecifyKind(startTime, DateTimeKind.Utc).ToUniversalTime();
            _fileCommand.Parameters["EndTime"].Value = DateTime.SpecifyKind(endTime, DateTimeKind.Utc).ToUniversalTime();
            // CreatedBy is the fixed text System User on every row this class inserts, and the
            // same text is used for ModifiedBy on updates.
            _fileCommand.Parameters["CreatedBy"].Value = "System User";
            _fileCommand.Parameters["UploadDate"].Value = DateTime.UtcNow;

            // ExecuteNonQuery returns the number of affected rows, and only exactly 1 counts as
            // success.
            int iResult = _fileCommand.ExecuteNonQuery();

            // If insert not successful, return empty guid.
            if (iResult != 1) {
                return Guid.Empty;
            }

            return fileID;
        }

        /// <summary>
        /// Writes the time range, the modification fields and the parser text onto the file row
        /// matched by GUID, and reports whether exactly one row changed. The import calls it once
        /// on success, with the observed range and an empty text. The catch block calls it with
        /// default times and the exception text.
        /// </summary>
        private bool UpdatePqdifFile(Guid fileGuid, DateTime startTime, DateTime endTime, string info) {
            if (_fileUpdateCommand == null) {
                _fileUpdateCommand = new OleDbCommand("", _connection);
                _fileUpdateCommand.CommandType = CommandType.Text;
                // Parameters are added in the order their markers appear: the five SET values
                // first, then the GUID of the WHERE clause.
                _fileUpdateCommand.CommandText = "UPDATE PqdifFile SET StartTime = ?, EndTime = ?, ModifiedBy = ?, ModifiedDate = ?, ParserInfo = ? " +
                                                 "WHERE Guid = ?";
                var _startTimeParameter = new OleDbParameter("StartTime", OleDbType.DBTimeStamp);
                _startTimeParameter.Direction = ParameterDirection.Input;
                _fileUpdateCommand.Parameters.Add(_startTimeParameter);
                var _endTimeParameter = new OleDbParameter("EndTime", OleDbType.DBTimeStamp);
                _endTimeParameter.Direction = ParameterDirection.Input;
                _fileUpdateCommand.Parameters.Add(_endTimeParameter);
                var _modifiedByparameter = new OleDbParameter("ModifiedBy", OleDbType.VarChar, 30);
                _modifiedByparameter.Direction = ParameterDirection.Input;
                _fileUpdateCommand.Parameters.Add(_modifiedByparameter);
                var _modifiedDateParameter = new OleDbParameter("ModifiedDate", OleDbType.DBTimeStamp);
                _modifiedDateParameter.Direction = ParameterDirection.Input;
                _fileUpdateCommand.Parameters.Add(_modifiedDateParameter);
                var _infoParameter = new OleDbParameter("ParserInfo", OleDbType.VarChar, 1024);
                _infoParameter.Direction = ParameterDirection.Input;
                _fileUpdateCommand.Parameters.Add(_infoParameter);
                var _fileGuidParameter = new OleDbParameter("Guid", OleDbType.Guid);
                _fileGuidParameter.Direction = ParameterDirection.Input;
                _fileUpdateCommand.Parameters.Add(_fileGuidParameter);
            }

            // Unlike the insert, these times are bound exactly as given, without SpecifyKind.
            _fileUpdateCommand.Parameters["StartTime"].Value = startTime;
            _fileUpdateCommand.Parameters["EndTime"].Value = endTime;
            _fileUpdateCommand.Parameters["ModifiedBy"].Value = "System User";
            _fileUpdateCommand.Parameters["ModifiedDate"].Value = DateTime.UtcNow;
            _fileUpdateCommand.Parameters["ParserInfo"].Value = info;
            _fileUpdateCommand.Parameters["Guid"].Value = fileGuid;

            int iResult = _fileUpdateCommand.ExecuteNonQuery();

            // If update not successful, bail out.
            return iResult == 1;
        }

        /// <summary>
        /// Inserts one Container row for the current container record and reports whether exactly
        /// one row was affected. The record's offset is stored as PointerIndex, the same value the
        /// import passes down as ContainerId.
        /// </summary>
        private bool SaveContainer(Guid fileGuid, ContainerRecord container) {
            if (_containerCommand == null) {
                _containerCommand = new OleDbCommand("", _connection);
                _containerCommand.CommandType = CommandType.Text;
                StringBuilder commandBuilder = new StringBuilder();
                // Column names, parameter additions and value assignments follow one fixed order.
                // Adding a column means adding its name, a question mark and a parameter at the
                // same position in all three.
                commandBuilder.Append("INSERT INTO Container (PqdifFileGuid, PointerIndex, Type, Element, Title, ModelDesignation, SerialNumber, Description, CreationDate, MeasurementDate, ExternalDataSourceType, ");
                commandBuilder.Append("ExternalDataSource, ExternalMessageID, ExternalTransformerSerialNumber, ExternalMeterSerialNumber, ExternalMonitorSerialNumber, ExternalCustomerLocation, ExternalCity, ExternalState, ExternalCounty, ExternalCountry, ExternalZone, ");
                commandBuilder.Append("ExternalPostalCode, ExternalLatitude, ExternalLongitude, ExternalIntersection, ExternalMileMarker, ExternalGpsCoordinates, ExternalFacilityType, ExternalFacilityAddress, ExternalStationDescription, ExternalOperatingAuthority, ExternalAddedInfo, CreatedBy, CreatedDate");
                commandBuilder.Append(") VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)");

                _containerCommand.CommandText = commandBuilder.ToString();
                var _pqdifFileGuidParameter = new OleDbParameter("PqdifFileGuid", OleDbType.Guid);
                _pqdifFileGuidParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_pqdifFileGuidParameter);
                var _pointerIndexParameter = new OleDbParameter("PointerIndex", OleDbType.BigInt);
                _pointerIndexParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_pointerIndexParameter);
                var _typeParameter = new OleDbParameter("Type", OleDbType.VarChar, 100);
                _typeParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_typeParameter);
                var _elementParameter = new OleDbParameter("Element", OleDbType.VarChar, 100);
                _elementParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_elementParameter);
                var _titleParameter = new OleDbParameter("Title", OleDbType.VarChar, 100);
                _titleParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_titleParameter);
                var _modelDesignationParameter = new OleDbParameter("ModelDesignation", OleDbType.VarChar, 100);
                _modelDesignationParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_modelDesignationParameter);
                var _serialNumberParameter = new OleDbParameter("SerialNumber", OleDbType.VarChar, 100);
                _serialNumberParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_serialNumberParameter);
                var _descriptionParameter = new OleDbParameter("Description", OleDbType.VarChar, 1024);
                _descriptionParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_descriptionParameter);
                var _creationDateParameter = new OleDbParameter("CreationDate", OleDbType.Integer);
                _creationDateParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_creationDateParameter);
                var _measnurementDateParameter = new OleDbParameter("MeasurementDate", OleDbType.BigInt);
                _measnurementDateParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_measnurementDateParameter);
                var _extDataSourceTypeParameter = new OleDbParameter("ExternalDataSourceType", OleDbType.Integer);
                _extDataSourceTypeParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_extDataSourceTypeParameter);
                var _extDataSourceParameter = new OleDbParameter("ExternalDataSource", OleDbType.VarChar, 100);
                _extDataSourceParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_extDataSourceParameter);
                var _extMsgIDParameter = new OleDbParameter("ExternalMessageID", OleDbType.VarChar, 100);
                _extMsgIDParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_extMsgIDParameter);
                var _extTranSerialNoParameter = new OleDbParameter("ExternalTransformerSerialNumber", OleDbType.DBTimeStamp);
                _extTranSerialNoParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_extTranSerialNoParameter);
                var _extMeterSerialNoParameter = new OleDbParameter("ExternalMeterSerialNumber", OleDbType.VarChar, 100);
                _extMeterSerialNoParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_extMeterSerialNoParameter);
                var _extMonitorSerialNoParameter = new OleDbParameter("ExternalMonitorSerialNumber", OleDbType.VarChar, 250);
                _extMonitorSerialNoParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_extMonitorSerialNoParameter);
                var _extCustomerLocationParameter = new OleDbParameter("ExternalCustomerLocation", OleDbType.VarChar, 250);
                _extCustomerLocationParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_extCustomerLocationParameter);
                var _extCityParameter = new OleDbParameter("ExternalCity", OleDbType.VarChar, 100);
                _extCityParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_extCityParameter);
                var _extStateParameter = new OleDbParameter("ExternalState", OleDbType.VarChar, 100);
                _extStateParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_extStateParameter);
                var _extCountyParameter = new OleDbParameter("ExternalCounty", OleDbType.DBTimeStamp);
                _extCountyParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_extCountyParameter);
                var _extCountryParameter = new OleDbParameter("ExternalCountry", OleDbType.VarChar, 100);
                _extCountryParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_extCountryParameter);
                var _extZoneParameter = new OleDbParameter("ExternalZone", OleDbType.VarChar, 1024);
                _extZoneParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_extZoneParameter);
                var _extPostalCodeParameter = new OleDbParameter("ExternalPostalCode", OleDbType.VarChar, 100);
                _extPostalCodeParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_extPostalCodeParameter);
                var _extLatitudeParameter = new OleDbParameter("ExternalLatitude", OleDbType.VarChar, 25);
                _extLatitudeParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_extLatitudeParameter);
                var _extLongitudeParameter = new OleDbParameter("ExternalLongitude", OleDbType.VarChar, 25);
                _extLongitudeParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_extLongitudeParameter);
                var _extIntersectionParameter = new OleDbParameter("ExternalIntersection", OleDbType.VarChar, 25);
                _extIntersectionParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_extIntersectionParameter);
                var _extMileMarkerParameter = new OleDbParameter("ExternalMileMarker", OleDbType.VarChar, 100);
                _extMileMarkerParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_extMileMarkerParameter);
                var _extGPSCoordinatesParameter = new OleDbParameter("ExternalGpsCoordinates", OleDbType.VarChar, 25);
                _extGPSCoordinatesParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_extGPSCoordinatesParameter);
                var _extFacilityTypeParameter = new OleDbParameter("ExternalFacilityType", OleDbType.VarChar, 100);
                _extFacilityTypeParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_extFacilityTypeParameter);
                var _extFacilityAddressParameter = new OleDbParameter("ExternalFacilityAddress", OleDbType.BigInt);
                _extFacilityAddressParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_extFacilityAddressParameter);
                var _extStationDescriptionParameter = new OleDbParameter("ExternalStationDescription", OleDbType.VarChar, 250);
                _extStationDescriptionParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_extStationDescriptionParameter);
                var _extOperatingAuthorityParameter = new OleDbParameter("ExternalOperatingAuthority", OleDbType.VarChar, 250);
                _extOperatingAuthorityParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_extOperatingAuthorityParameter);
                var _extAddedInfoParameter = new OleDbParameter("ExternalAddedInfo", OleDbType.VarChar);
                _extAddedInfoParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_extAddedInfoParameter);
                var _createdByParameter = new OleDbParameter("CreatedBy", OleDbType.VarChar, 30);
                _createdByParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_createdByParameter);
                var _createdDateParameter = new OleDbParameter("CreatedDate", OleDbType.DBTimeStamp);
                _createdDateParameter.Direction = ParameterDirection.Input;
                _containerCommand.Parameters.Add(_createdDateParameter);
            }

            // Values are assigned by parameter name, so the order of these assignments does not
            // matter. Only the order of Parameters.Add has to match the columns.
            _containerCommand.Parameters["PqdifFileGuid"].Value = fileGuid;
            _containerCommand.Parameters["PointerIndex"].Value = container.Offset;
            // Record properties go into columns whose names differ from theirs. For example, Type
            // takes Tag, Element takes ID and Title takes Name. These assignments decide the
            // mapping, not any matching of names.
            _containerCommand.Parameters["Type"].Value = container.Tag;
            _containerCommand.Parameters["Element"].Value = container.ID;
            _containerCommand.Parameters["Title"].Value = container.Name;
            _containerCommand.Parameters["ModelDesignation"].Value = container.SourceName;
            _containerCommand.Parameters["SerialNumber"].Value = container.VersionInfo;
            _containerCommand.Parameters["Description"].Value = container.DataSourceID;
            _containerCommand.Parameters["CreationDate"].Value = container.LoadFactor;
            _containerCommand.Parameters["MeasurementDate"].Value = container.NumberOfRecordsNeeded;
            _containerCommand.Parameters["ExternalDataSourceType"].Value = container.ExternalDataSourceType;
            _containerCommand.Parameters["ExternalDataSource"].Value = container.ExternalDataSource;
            _containerCommand.Parameters["ExternalMessageID"].Value = container.ExternalMessageID;
            // Date-valued record properties go through SpecifyKind and ToUniversalTime like the
            // other record times. They are bound to the DBTimeStamp parameters declared for their
            // columns.
            _containerCommand.Parameters["ExternalTransformerSerialNumber"].Value = DateTime.SpecifyKind(container.VersionDate, DateTimeKind.Utc).ToUniversalTime();
            _containerCommand.Parameters["ExternalMeterSerialNumber"].Value = container.ExternalMeterSerialNumber;
            _containerCommand.Parameters["ExternalMonitorSerialNumber"].Value = container.ExternalMonitorSerialNumber;
            _containerCommand.Parameters["ExternalCustomerLocation"].Value = container.ExternalCustomerLocation;
            _containerCommand.Parameters["ExternalCity"].Value = container.ExternalCity;
            _containerCommand.Parameters["ExternalState"].Value = container.ExternalState;
            _containerCommand.Parameters["ExternalCounty"].Value = DateTime.SpecifyKind(container.ExternalCounty, DateTimeKind.Utc).ToUniversalTime();
            _containerCommand.Parameters["ExternalCountry"].Value = container.ExternalCountry;
            _containerCommand.Parameters["ExternalZone"].Value = container.ExternalZone;
            _containerCommand.Parameters["ExternalPostalCode"].Value = container.ExternalPostalCode;
            _containerCommand.Parameters["ExternalLatitude"].Value = container.ExternalLatitude;
            _containerCommand.Parameters["ExternalLongitude"].Value = container.ExternalLongitude;
            _containerCommand.Parameters["ExternalIntersection"].Value = container.ExternalIntersection;
            _containerCommand.Parameters["ExternalMileMarker"].Value = container.ExternalMileMarker;
            _containerCommand.Parameters["ExternalGpsCoordinates"].Value = container.ExternalGpsCoordinates;
            _containerCommand.Parameters["ExternalFacilityType"].Value = container.ExternalFacilityType;
            _containerCommand.Parameters["ExternalFacilityAddress"].Value = container.ExternalFacilityAddress;
            _containerCommand.Parameters["ExternalStationDescription"].Value = container.ExternalStationDescription;
            _containerCommand.Parameters["ExternalOperatingAuthority"].Value = container.ExternalOperatingAuthority;
            // The extra container text is the record text and three fields joined with ':'.
            _containerCommand.Parameters["ExternalAddedInfo"].Value = container.ToString() + ":" + container.ExternalSubstation + ":" + container.ExternalStation + ":" + container.ExternalOperatingHistory;
            _containerCommand.Parameters["CreatedBy"].Value = "System User";
            _containerCommand.Parameters["CreatedDate"].Value = DateTime.UtcNow;

            // The insert result is returned, but the import loop does not act on it.
            int iResult = _containerCommand.ExecuteNonQuery();

            // If insert not successful, bail out.
            return iResult == 1;
        }

        /// <summary>
        /// Inserts one DataSource row linked to the file and to the current container offset, and
        /// reports whether exactly one row was affected. The import does not check the result.
        /// </summary>
        private bool SaveDataSource(Guid fileGuid, int containerId, DataSourceRecord dataSource) {
            if (_dataSourceCommand == null) {
                _dataSourceCommand = new OleDbCommand("", _connection);
                _dataSourceCommand.CommandType = CommandType.Text;

                StringBuilder commandBuilder = new StringBuilder();
                commandBuilder.Append("INSERT INTO DataSource (PqdifFileGuid, ContainerId, PointerIndex, Title, RecordType, StartTime, EquipmentType, Name, Owner, Location, Description, SerialNumber, ");
                commandBuilder.Append("VendorType, Vendor, CreatedBy, CreatedDate");
                commandBuilder.Append(") VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)");
                _dataSourceCommand.CommandText = commandBuilder.ToString();

                var _guidParameter = new OleDbParameter("PqdifFileGuid", OleDbType.Guid);
                _guidParameter.Direction = ParameterDirection.Input;
                _dataSourceCommand.Parameters.Add(_guidParameter);
                var _containerIdParameter = new OleDbParameter("ContainerId", OleDbType.BigInt);
                _containerIdParameter.Direction = ParameterDirection.Input;
                _dataSourceCommand.Parameters.Add(_containerIdParameter);
                var _pointerIndexParameter = new OleDbParameter("PointerIndex", OleDbType.BigInt);
                _pointerIndexParameter.Direction = ParameterDirection.Input;
                _dataSourceCommand.Parameters.Add(_pointerIndexParameter);
                var _titleParameter = new OleDbParameter("Title", OleDbType.VarChar, 100);
                _titleParameter.Direction = ParameterDirection.Input;
                _dataSourceCommand.Parameters.Add(_titleParameter);
                var _recordTypeParameter = new OleDbParameter("RecordType", OleDbType.Integer);
                _recordTypeParameter.Direction = ParameterDirection.Input;
                _dataSourceCommand.Parameters.Add(_recordTypeParameter);
                var _startTimeParameter = new OleDbParameter("StartTime", OleDbType.DBTimeStamp);
                _startTimeParameter.Direction = ParameterDirection.Input;
                _dataSourceCommand.Parameters.Add(_startTimeParameter);
                var _equipmentTypeParameter = new OleDbParameter("EquipmentType", OleDbType.Integer);
                _equipmentTypeParameter.Direction = ParameterDirection.Input;
                _dataSourceCommand.Parameters.Add(_equipmentTypeParameter);
                var _nameParameter = new OleDbParameter("Name", OleDbType.VarChar, 100);
                _nameParameter.Direction = ParameterDirection.Input;
                _dataSourceCommand.Parameters.Add(_nameParameter);
                var _ownerParameter = new OleDbParameter("Owner", OleDbType.VarChar, 100);
                _ownerParameter.Direction = ParameterDirection.Input;
                _dataSourceCommand.Parameters.Add(_ownerParameter);
                var _locationParameter = new OleDbParameter("Location", OleDbType.VarChar, 100);
                _locationParameter.Direction = ParameterDirection.Input;
                _dataSourceCommand.Parameters.Add(_locationParameter);
                var _descriptionParameter = new OleDbParameter("Description", OleDbType.VarChar, 100);
                _descriptionParameter.Direction = ParameterDirection.Input;
                _dataSourceCommand.Parameters.Add(_descriptionParameter);
                var _serialNumberParameter = new OleDbParameter("SerialNumber", OleDbType.VarChar, 100);
                _serialNumberParameter.Direction = ParameterDirection.Input;
                _dataSourceCommand.Parameters.Add(_serialNumberParameter);
                var _vendorTypeParameter = new OleDbParameter("VendorType", OleDbType.Integer);
                _vendorTypeParameter.Direction = ParameterDirection.Input;
                _dataSourceCommand.Parameters.Add(_vendorTypeParameter);
                var _vendorParameter = new OleDbParameter("Vendor", OleDbType.VarChar, 100);
                _vendorParameter.Direction = ParameterDirection.Input;
                _dataSourceCommand.Parameters.Add(_vendorParameter);
                var _createdByParameter = new OleDbParameter("CreatedBy", OleDbType.VarChar, 30);
                _createdByParameter.Direction = ParameterDirection.Input;
                _dataSourceCommand.Parameters.Add(_createdByParameter);
                var _createdDateParameter = new OleDbParameter("CreatedDate", OleDbType.DBTimeStamp);
                _createdDateParameter.Direction = ParameterDirection.Input;
                _dataSourceCommand.Parameters.Add(_createdDateParameter);
            }

            _dataSourceCommand.Parameters["PqdifFileGuid"].Value = fileGuid;
            // containerId is the container record's offset, passed down from the import loop, not
            // a database-generated key.
            _dataSourceCommand.Parameters["ContainerId"].Value = containerId;
            _dataSourceCommand.Parameters["PointerIndex"].Value = dataSource.Offset;
            // The title combines tag and ID as "tag#id".
            _dataSourceCommand.Parameters["Title"].Value = dataSource.Tag + "#" + dataSource.ID;
            // The converters map each GUID field onto an enum value. The value is cast to int for
            // the Integer parameter.
            _dataSourceCommand.Parameters["RecordType"].Value = (int)guidDataSourceType.Convert(dataSource.DataSourceTypeType);
            _dataSourceCommand.Parameters["StartTime"].Value = DateTime.SpecifyKind(dataSource.StartTime, DateTimeKind.Utc).ToUniversalTime();
            _dataSourceCommand.Parameters["EquipmentType"].Value = (int)guidEquipmentType.Convert(dataSource.EquipmentType);
            _dataSourceCommand.Parameters["Name"].Value = dataSource.Name;
            _dataSourceCommand.Parameters["Owner"].Value = dataSource.Owner;
            _dataSourceCommand.Parameters["Location"].Value = dataSource.Location;
            _dataSourceCommand.Parameters["Description"].Value = dataSource.Description;
            _dataSourceCommand.Parameters["SerialNumber"].Value = dataSource.SerialNumber;
            _dataSourceCommand.Parameters["VendorType"].Value = (int)guidVendor.Convert(dataSource.RecordingEquipmentVendorType);
            _dataSourceCommand.Parameters["Vendor"].Value = dataSource.RecordingEquipmentVendor;
            _dataSourceCommand.Parameters["CreatedBy"].Value = "System User";
            _dataSourceCommand.Parameters["CreatedDate"].Value = DateTime.UtcNow;

            int iResult = _dataSourceCommand.ExecuteNonQuery();

            // If insert not successful, bail out.
            return iResult == 1;
        }

        /// <summary>
        /// Builds, caches and inserts one ChannelDefinition row for each definition of the current
        /// data source. Each channel's series definitions are saved right after the channel itself.
        /// Returns true when the loop completes, even if single inserts failed, and false when an
        /// exception stops it.
        /// </summary>
        private bool SaveChannelDefinitions(Guid fileGuid, int containerId, int dataSourceId, IList<ChannelDefinition> channelDefinitions) {
            // An exception logs one line and ends the loop. Rows and cache entries already added
            // stay in place, and the import goes on with the next record, because the result is
            // not checked there.
            try {
                if (_channelDefinitioncommand == null) {
                    _channelDefinitioncommand = new OleDbCommand("", _connection);
                    _channelDefinitioncommand.CommandType = CommandType.Text;

                    StringBuilder commandBuilder = new StringBuilder();
                    // Index is the definition's position within its data source. The same number
                    // becomes the ChannelDefinitionId of its series definitions and is matched
                    // against ChannelDefinitionIndex on channel instances.
                    commandBuilder.Append("INSERT INTO ChannelDefinition (PqdifFileGuid, ContainerId, DataSourceId, Index, ConductorName, QuantityID, VoltageClassID, ");
                    commandBuilder.Append("Phase, ConfigurationID, QuantityMeasuredId, QuantityMeasured, PhaseDescription, QuantityType, CreatedBy, CreatedDate");
                    commandBuilder.Append(") VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)");

                    _channelDefinitioncommand.CommandText = commandBuilder.ToString();

                    var _guidParameter = new OleDbParameter("PqdifFileGuid", OleDbType.Guid);
                    _guidParameter.Direction = ParameterDirection.Input;
                    _channelDefinitioncommand.Parameters.Add(_guidParameter);
                    var _containerIdParameter = new OleDbParameter("ContainerId", OleDbType.BigInt);
                    _containerIdParameter.Direction = ParameterDirection.Input;
                    _channelDefinitioncommand.Parameters.Add(_containerIdParameter);
                    var _dataSourceIdParameter = new OleDbParameter("DataSourceId", OleDbType.BigInt);
                    _dataSourceIdParameter.Direction = ParameterDirection.Input;
                    _channelDefinitioncommand.Parameters.Add(_dataSourceIdParameter);
                    var _indexParameter = new OleDbParameter("Index", OleDbType.BigInt);
                    _indexParameter.Direction = ParameterDirection.Input;
                    _channelDefinitioncommand.Parameters.Add(_indexParameter);
                    var _conductorNameParameter = new OleDbParameter("ConductorName", OleDbType.VarChar, 100);
                    _conductorNameParameter.Direction = ParameterDirection.Input;
                    _channelDefinitioncommand.Parameters.Add(_conductorNameParameter);
                    var _quantityIdParameter = new OleDbParameter("QuantityID", OleDbType.VarChar, 100);
                    _quantityIdParameter.Direction = ParameterDirection.Input;
                    _channelDefinitioncommand.Parameters.Add(_quantityIdParameter);
                    var _voltageClassIdParameter = new OleDbParameter("VoltageClassID", OleDbType.VarChar, 100);
                    _voltageClassIdParameter.Direction = ParameterDirection.Input;
                    _channelDefinitioncommand.Parameters.Add(_voltageClassIdParameter);
                    var _phaseParameter = new OleDbParameter("Phase", OleDbType.Integer);
                    _phaseParameter.Direction = ParameterDirection.Input;
                    _channelDefinitioncommand.Parameters.Add(_phaseParameter);
                    var _configurationIdParameter = new OleDbParameter("ConfigurationID", OleDbType.BigInt);
                    _configurationIdParameter.Direction = ParameterDirection.Input;
                    _channelDefinitioncommand.Parameters.Add(_configurationIdParameter);
                    var _quantityMeasuredIdParameter = new OleDbParameter("QuantityMeasuredId", OleDbType.BigInt);
                    _quantityMeasuredIdParameter.Direction = ParameterDirection.Input;
                    _channelDefinitioncommand.Parameters.Add(_quantityMeasuredIdParameter);
                    var _quantityMeasuredParameter = new OleDbParameter("QuantityMeasured", OleDbType.Integer);
                    _quantityMeasuredParameter.Direction = ParameterDirection.Input;
                    _channelDefinitioncommand.Parameters.Add(_quantityMeasuredParameter);
                    var _phaseDescriptionParameter = new OleDbParameter("PhaseDescription", OleDbType.VarChar, 100);
                    _phaseDescriptionParameter.Direction = ParameterDirection.Input;
                    _channelDefinitioncommand.Parameters.Add(_phaseDescriptionParameter);
                    var _quantityTypeParameter = new OleDbParameter("QuantityType", OleDbType.Integer);
                    _quantityTypeParameter.Direction = ParameterDirection.Input;
                    _channelDefinitioncommand.Parameters.Add(_quantityTypeParameter);
                    var _createdByParameter = new OleDbParameter("CreatedBy", OleDbType.VarChar, 30);
                    _createdByParameter.Direction = ParameterDirection.Input;
                    _channelDefinitioncommand.Parameters.Add(_createdByParameter);
                    var _createdDateParameter = new OleDbParameter("CreatedDate", OleDbType.DBTimeStamp);
                    _createdDateParameter.Direction = ParameterDirection.Input;
                    _channelDefinitioncommand.Parameters.Add(_createdDateParameter);
                }

                // This zero-based position becomes DisplayOrder and ChannelDefinitionId. The
                // series value lookups match channel instances to it through
                // ChannelDefinitionIndex.
                int _channelDefinitionDisplayOrder = 0;

                foreach (ChannelDefinition item in channelDefinitions) {
                    // Sleep(0) gives up the rest of the time slice to other ready threads on each
                    // pass.
                    Thread.Sleep(0);
                    DataClasses.ChannelDefinition channelDefinition = BuildChannelDefinition(fileGuid, containerId, dataSourceId, _channelDefinitionDisplayOrder, item);
                    // The definition is cached before its insert runs, so it stays in the lookup
                    // cache even when the insert fails.
                    _channelDefinitions.Add(channelDefinition);

                    _channelDefinitioncommand.Parameters["PqdifFileGuid"].Value = fileGuid;
                    _channelDefinitioncommand.Parameters["ContainerId"].Value = containerId;
                    _channelDefinitioncommand.Parameters["DataSourceId"].Value = dataSourceId;
                    _channelDefinitioncommand.Parameters["Index"].Value = _channelDefinitionDisplayOrder;
                    _channelDefinitioncommand.Parameters["ConductorName"].Value = channelDefinition.ChannelName;
                    _channelDefinitioncommand.Parameters["QuantityID"].Value = channelDefinition.QuantityID;
                    _channelDefinitioncommand.Parameters["VoltageClassID"].Value = channelDefinition.VoltageClassID;
                    _channelDefinitioncommand.Parameters["Phase"].Value = (int)channelDefinition.Phase;
                    _channelDefinitioncommand.Parameters["ConfigurationID"].Value = channelDefinition.ConfigurationID;
                    _channelDefinitioncommand.Parameters["QuantityMeasuredId"].Value = channelDefinition.QuantityMeasuredId;
                    _channelDefinitioncommand.Parameters["QuantityMeasured"].Value = (int)channelDefinition.QuantityMeasured;
                    _channelDefinitioncommand.Parameters["PhaseDescription"].Value = channelDefinition.PhaseDescription;
                    _channelDefinitioncommand.Parameters["QuantityType"].Value = (int)channelDefinition.QuantityType;
                    _channelDefinitioncommand.Parameters["CreatedBy"].Value = channelDefinition.LastEditor;
                    // LastEditor and LastEditDate were set to System User and the current UTC time
                    // by BuildChannelDefinition.
                    _channelDefinitioncommand.Parameters["CreatedDate"].Value = channelDefinition.LastEditDate;

                    int iResult = _channelDefinitioncommand.ExecuteNonQuery();

                    // If insert not successful, continue. Why bail out, already saved some.
                    if (iResult == 1) {
                        if (item.SeriesDefinitions != null) {
                            if (item.SeriesDefinitions.Count > 0) {
                                // Series definitions are saved only for channels whose insert
                                // succeeded. A failed channel therefore has no series definitions
                                // in the cache, and none of its samples can find one later for
                                // voltage checks or timestamps.
                                bool s = SaveSeriesDefinitions(fileGuid, containerId, dataSourceId, _channelDefinitionDisplayOrder, item.SeriesDefinitions);
                            }
                        }
                    } else {
                        // The log line names the file GUID, the container and data source offsets,
                        // and the channel's position.
                        _errorBuilder.AppendFormat("File {0}, Container {1}, DataSource {2}, and ChannelDefinition {3} - Not Inserted.", fileGuid, containerId, dataSourceId, _channelDefinitionDisplayOrder);
                        _errorBuilder.AppendLine();
                    }

                    // The position also advances for failed inserts. This keeps it equal to the
                    // definition's place in the record's list, which channel instances refer to.
                    _channelDefinitionDisplayOrder++;
                }

                return true;
            } catch (Exception ex) {
                _errorBuilder.AppendFormat("PqdifHandler.SaveChannelDefinitions Exception: {0}", ex.ToMessageAndStackTrace());
                _errorBuilder.AppendLine();

                return false;
            }
        }

        /// <summary>
        /// Copies a parsed channel definition into the cached data class, using the given position
        /// as Id. When the conductor name is null or empty, it generates a name. Only this cached
        /// copy carries the generated name; the instance insert reads the parsed definition's
        /// conductor name instead.
        /// </summary>
        private DataClasses.ChannelDefinition BuildChannelDefinition(Guid fileGuid, int containerId, int dataSourceId, int id, ChannelDefinition channelDefinition) {
            // ReSharper disable once InconsistentNaming
            string ChannelInstanceName = channelDefinition.ConductorName;
            // A channel without a conductor name gets a generated name from the measured quantity
            // and phase.
            if (string.IsNullOrEmpty(ChannelInstanceName)) {
                ChannelInstanceName = BuildChannelName(channelDefinition);
            }

            var xChannelDefinition = new DataClasses.ChannelDefinition();
            xChannelDefinition.FileId = fileGuid;
            xChannelDefinition.ContainerId = containerId;
            xChannelDefinition.DataSourceId = dataSourceId;
            xChannelDefinition.Id = id;
            xChannelDefinition.ChannelName = ChannelInstanceName;
            xChannelDefinition.QuantityID = channelDefinition.QuantityID;
            xChannelDefinition.VoltageClassID = channelDefinition.VoltageClassID;
            // Phase and QuantityMeasured are cast straight across to enums. QuantityType is mapped
            // from its GUID through the converter.
            xChannelDefinition.Phase = (Phase)channelDefinition.Phase;
            xChannelDefinition.ConfigurationID = channelDefinition.ConfigurationID;
            xChannelDefinition.QuantityMeasuredId = channelDefinition.QuantityMeasuredId;
            xChannelDefinition.QuantityMeasured = (QuantityMeasured)channelDefinition.QuantityMeasured;
            xChannelDefinition.PhaseDescription = channelDefinition.PhaseDescription;
            xChannelDefinition.QuantityType = guidQuantityType.Convert(channelDefinition.QuantityTypeID);
            xChannelDefinition.LastEditor = "System User";
            xChannelDefinition.LastEditDate = DateTime.UtcNow;

            return xChannelDefinition;
        }

        /// <summary>
        /// Builds a fallback channel name from the measured quantity and the phase enum name. For
        /// voltage on phase AN, the result is VoltageAN with no separator, and current and power
        /// follow the same pattern.
        /// </summary>
        private string BuildChannelName(ChannelDefinition channelDefinition) {
            var str = "";

            switch ((QuantityMeasured)channelDefinition.QuantityMeasured) {
                case QuantityMeasured.Voltage:
                    str = "Voltage";
                    break;
                case QuantityMeasured.Current:
                    str = "Current";
                    break;
                case QuantityMeasured.Power:
                    str = "Power";
                    break;
                default:
                    // For quantities other than voltage, current and power, the name is the enum
                    // name, a space, then the phase.
                    str = (QuantityMeasured)channelDefinition.QuantityMeasured + " ";
                    break;
            }

            // In every case, the phase is appended by its enum name.
            return str + (Phase)channelDefinition.Phase;
        }

        /// <summary>
        /// Builds, caches and inserts the series definitions of one channel definition, and updates
        /// the held nominals from series whose units are volts or amps. Returns true when the loop
        /// finishes and false after a caught exception, like the channel method.
        /// </summary>
        private bool SaveSeriesDefinitions(Guid fileGuid, int containerId, int dataSourceId, int channelDefinitionId, IList<SeriesDefinition> seriesDefinitions) {
            try {
                if (_seriesDefinitionCommand == null) {
                    _seriesDefinitionCommand = new OleDbCommand("", _connection);
                    _seriesDefinitionCommand.CommandType = CommandType.Text;

                    StringBuilder commandBuilder = new StringBuilder();
                    commandBuilder.Append("INSERT INTO SeriesDefinition (PqdifFileGuid, ContainerId, DataSourceId, ChannelDefinitionId, Index, DefaultDisplay, HintGreekPrefix, ");
                    commandBuilder.Append("HintPreferedUnit, HintDimensionality, Offset, QuantityCharacteristicId, Slope, Multiplier, PhysicalQuantity, PhysicalScalar, ");
                    commandBuilder.Append("StorageMethodId, ValueType, ValueTypeDescription, CreatedBy, CreatedDate");
                    commandBuilder.Append(") VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)");

                    _seriesDefinitionCommand.CommandText = commandBuilder.ToString();

                    var _guidParameter = new OleDbParameter("PqdifFileGuid", OleDbType.Guid);
                    _guidParameter.Direction = ParameterDirection.Input;
                    _seriesDefinitionCommand.Parameters.Add(_guidParameter);
                    var _containerIdParameter = new OleDbParameter("ContainerId", OleDbType.BigInt);
                    _containerIdParameter.Direction = ParameterDirection.Input;
                    _seriesDefinitionCommand.Parameters.Add(_containerIdParameter);
                    var _dataSourceIdParameter = new OleDbParameter("DataSourceId", OleDbType.BigInt);
                    _dataSourceIdParameter.Direction = ParameterDirection.Input;
                    _seriesDefinitionCommand.Parameters.Add(_dataSourceIdParameter);
                    var _channelDefinitionIdParameter = new OleDbParameter("ChannelDefinitionId", OleDbType.BigInt);
                    _channelDefinitionIdParameter.Direction = ParameterDirection.Input;
                    _seriesDefinitionCommand.Parameters.Add(_channelDefinitionIdParameter);
                    var _pointerIndexParameter = new OleDbParameter("Index", OleDbType.BigInt);
                    _pointerIndexParameter.Direction = ParameterDirection.Input;
                    _seriesDefinitionCommand.Parameters.Add(_pointerIndexParameter);
                    var _defaultDisplayParameter = new OleDbParameter("DefaultDisplay", OleDbType.Integer);
                    _defaultDisplayParameter.Direction = ParameterDirection.Input;
                    _seriesDefinitionCommand.Parameters.Add(_defaultDisplayParameter);
                    var _hintGreekPrefixParameter = new OleDbParameter("HintGreekPrefix", OleDbType.Integer);
                    _hintGreekPrefixParameter.Direction = ParameterDirection.Input;
                    _seriesDefinitionCommand.Parameters.Add(_hintGreekPrefixParameter);
                    var _hintPreferedUnitParameter = new OleDbParameter("HintPreferedUnit", OleDbType.Integer);
                    _hintPreferedUnitParameter.Direction = ParameterDirection.Input;
                    _seriesDefinitionCommand.Parameters.Add(_hintPreferedUnitParameter);
                    var _hintDimensionalityParameter = new OleDbParameter("HintDimensionality", OleDbType.Single);
                    _hintDimensionalityParameter.Direction = ParameterDirection.Input;
                    _seriesDefinitionCommand.Parameters.Add(_hintDimensionalityParameter);
                    var _offsetParameter = new OleDbParameter("Offset", OleDbType.Single);
                    _offsetParameter.Direction = ParameterDirection.Input;
                    _seriesDefinitionCommand.Parameters.Add(_offsetParameter);
                    // Some parameter names differ from their columns, for example
                    // QuantityCharacteristic for QuantityCharacteristicId and StorageMethod for
                    // StorageMethodId. Binding is by position, so only the value lookups below
                    // have to use these names.
                    var _quantityCharacteristicParameter = new OleDbParameter("QuantityCharacteristic", OleDbType.Integer);
                    _quantityCharacteristicParameter.Direction = ParameterDirection.Input;
                    _seriesDefinitionCommand.Parameters.Add(_quantityCharacteristicParameter);
                    var _slopeParameter = new OleDbParameter("Slope", OleDbType.Single);
                    _slopeParameter.Direction = ParameterDirection.Input;
                    _seriesDefinitionCommand.Parameters.Add(_slopeParameter);
                    var _multiplierParameter = new OleDbParameter("Multiplier", OleDbType.BigInt);
                    _multiplierParameter.Direction = ParameterDirection.Input;
                    _seriesDefinitionCommand.Parameters.Add(_multiplierParameter);
                    var _physicalQuantityParameter = new OleDbParameter("PhysicalQuantity", OleDbType.Integer);
                    _physicalQuantityParameter.Direction = ParameterDirection.Input;
                    _seriesDefinitionCommand.Parameters.Add(_physicalQuantityParameter);
                    var _physicalScalarParameter = new OleDbParameter("PhysicalScalar", OleDbType.Single);
                    _physicalScalarParameter.Direction = ParameterDirection.Input;
                    _seriesDefinitionCommand.Parameters.Add(_physicalScalarParameter);
                    var _storageMethodParameter = new OleDbParameter("StorageMethod", OleDbType.Integer);
                    _storageMethodParameter.Direction = ParameterDirection.Input;
                    _seriesDefinitionCommand.Parameters.Add(_storageMethodParameter);
                    var _valueTypeParameter = new OleDbParameter("ValueType", OleDbType.Integer);
                    _valueTypeParameter.Direction = ParameterDirection.Input;
                    _seriesDefinitionCommand.Parameters.Add(_valueTypeParameter);
                    var _valueTypeDescriptionParameter = new OleDbParameter("ValueTypeDescription", OleDbType.VarChar, 100);
                    _valueTypeDescriptionParameter.Direction = ParameterDirection.Input;
                    _seriesDefinitionCommand.Parameters.Add(_valueTypeDescriptionParameter);
                    var _createdByParameter = new OleDbParameter("CreatedBy", OleDbType.VarChar, 30);
                    _createdByParameter.Direction = ParameterDirection.Input;
                    _seriesDefinitionCommand.Parameters.Add(_createdByParameter);
                    var _createdDateParameter = new OleDbParameter("CreatedDate", OleDbType.DBTimeStamp);
                    _createdDateParameter.Direction = ParameterDirection.Input;
                    _seriesDefinitionCommand.Parameters.Add(_createdDateParameter);
                }

                // PointerIndex is the series' zero-based position in its channel. It becomes the
                // cached definition's Id, which the series instance lookups match with their own
                // position.
                int PointerIndex = 0;

                foreach (SeriesDefinition item in seriesDefinitions) {
                    Thread.Sleep(0);
                    DataClasses.SeriesDefinition seriesDefinition = BuildSeriesDefinition(fileGuid, containerId, dataSourceId, channelDefinitionId, PointerIndex, item);
                    // The definition is cached before the nominal checks and the insert, so a
                    // failed insert does not remove it from the lookups.
                    _seriesDefinitions.Add(seriesDefinition);

                    // Get Nominals.
                    if (seriesDefinition.SeriesNominalQuantity.HasValue) {
                        // A nominal is taken only from a positive scalar. A scalar of 0, for
                        // example, leaves the held voltage unchanged. When several RMS volt series
                        // have positive scalars, the last one read wins.
                        if (seriesDefinition.QuantityUnits == QuantityUnit.Volts) {
                            if (seriesDefinition.SeriesNominalQuantity.GetValueOrDefault() > 0 && seriesDefinition.SeriesNominalQuantity.HasValue) {
                                if (seriesDefinition.QuantityCharacteristic == QuantityCharacteristic.Instantaneous && !(_holdNominalVoltage > 0)) {
                                    // An instantaneous voltage scalar is treated as a peak and
                                    // converted to RMS by dividing by √2. For example, 169.7056 /
                                    // 1.41421 ≈ 120.0. It is only taken if no nominal voltage is
                                    // held yet, while an RMS scalar always overwrites it.
                                    _holdNominalVoltage = seriesDefinition.SeriesNominalQuantity.Value / Math.Sqrt(2d);
                                } else if (seriesDefinition.QuantityCharacteristic == QuantityCharacteristic.RMS) {
                                    _holdNominalVoltage = seriesDefinition.SeriesNominalQuantity.Value;
                                }
                            }
                        }
                    }

                    if (seriesDefinition.SeriesNominalQuantity.HasValue) {
                        // Amps feed the held nominal current in the same way volts feed the
                        // voltage. A series in other units changes neither value.
                        if (seriesDefinition.QuantityUnits == QuantityUnit.Amps) {
                            if (seriesDefinition.SeriesNominalQuantity.GetValueOrDefault() > 0 && seriesDefinition.SeriesNominalQuantity.HasValue) {
                                // Current uses the scalar unchanged for both instantaneous and
                                // RMS, with no √2 scaling. An instantaneous value is only taken
                                // when no nominal current is held.
                                if (seriesDefinition.QuantityCharacteristic == QuantityCharacteristic.Instantaneous && !(_holdNominalCurrent > 0)) {
                                    _holdNominalCurrent = seriesDefinition.SeriesNominalQuantity.Value;
                                } else if (seriesDefinition.QuantityCharacteristic == QuantityCharacteristic.RMS) {
                                    _holdNominalCurrent = seriesDefinition.SeriesNominalQuantity.Value;
                                }
                            }
                        }
                    }

                    _seriesDefinitionCommand.Parameters["PqdifFileGuid"].Value = fileGuid;
                    _seriesDefinitionCommand.Parameters["ContainerId"].Value = containerId;
                    _seriesDefinitionCommand.Parameters["DataSourceId"].Value = dataSourceId;
                    _seriesDefinitionCommand.Parameters["ChannelDefinitionId"].Value = channelDefinitionId;
                    _seriesDefinitionCommand.Parameters["Index"].Value = PointerIndex;
                    _seriesDefinitionCommand.Parameters["DefaultDisplay"].Value = seriesDefinition.HintDefaultDisplay;
                    _seriesDefinitionCommand.Parameters["HintGreekPrefix"].Value = seriesDefinition.HintGreekPrefix;
                    _seriesDefinitionCommand.Parameters["HintPreferedUnit"].Value = seriesDefinition.HintPreferredUnits;
                    _seriesDefinitionCommand.Parameters["HintDimensionality"].Value = seriesDefinition.HintDimensionality;
                    _seriesDefinitionCommand.Parameters["Offset"].Value = seriesDefinition.Offset;
                    _seriesDefinitionCommand.Parameters["QuantityCharacteristic"].Value = seriesDefinition.QuantityCharacteristic;
                    _seriesDefinitionCommand.Parameters["Slope"].Value = seriesDefinition.Slope;
                    _seriesDefinitionCommand.Parameters["Multiplier"].Value = seriesDefinition.Multiplier;
                    _seriesDefinitionCommand.Parameters["PhysicalQuantity"].Value = seriesDefinition.QuantityUnits;
                    // PhysicalScalar stores the rounded scalar, the same value used for the
                    // nominals.
                    _seriesDefinitionCommand.Parameters["PhysicalScalar"].Value = seriesDefinition.SeriesNominalQuantity;
                    _seriesDefinitionCommand.Parameters["StorageMethod"].Value = (int)seriesDefinition.StorageMethod;
                    _seriesDefinitionCommand.Parameters["ValueType"].Value = seriesDefinition.ValueType;
                    // The description is the series label when it has text. Otherwise it is the
                    // enum name of the mapped value type.
                    _seriesDefinitionCommand.Parameters["ValueTypeDescription"].Value = !String.IsNullOrEmpty(seriesDefinition.Label) ? seriesDefinition.Label : seriesDefinition.ValueType.ToString();
                    _seriesDefinitionCommand.Parameters["CreatedBy"].Value = "System User";
                    _seriesDefinitionCommand.Parameters["CreatedDate"].Value = DateTime.UtcNow;

                    int iResult = _seriesDefinitionCommand.ExecuteNonQuery();

                    // If insert not successful, continue. Why bail out, already saved some.
                    if (iResult != 1) {
                        // The failure line names the channel position and the series position, so
                        // a failed series can be traced back to its place in the file.
                        _errorBuilder.AppendFormat("File {0}, Container {1}, DataSource {2}, ChannelDefinition {3}, and SeriesDefinition {4} - Not Inserted.", fileGuid, containerId, dataSourceId, channelDefinitionId, PointerIndex);
                        _errorBuilder.AppendLine();
                    }

                    // The position advances for failed inserts too. Each later series then keeps
                    // the Id that matches its place in the list, which the series instance lookups
                    // rely on.
                    PointerIndex++;
                }

                return true;
            } catch (Exception ex) {
                _errorBuilder.AppendFormat("PqdifHandler.SaveSeriesDefinitions Exception: {0}", ex.ToMessageAndStackTrace());
                _errorBuilder.AppendLine();

                return false;
            }
        }

        /// <summary>
        /// Copies a parsed series definition into the cached data class used for nominals, voltage
        /// qualification and timestamp lookups. GUID fields are mapped to enums through the
        /// converters, and the other fields are cast or copied.
        /// </summary>
        private DataClasses.SeriesDefinition BuildSeriesDefinition(Guid fileGuid, int containerId, int dataSourceId, int channelDefinitionId, int id, SeriesDefinition seriesDefinition) {
            var xSeriesDefinition = new DataClasses.SeriesDefinition();
            xSeriesDefinition.FileId = fileGuid;
            xSeriesDefinition.ContainerId = containerId;
            xSeriesDefinition.DataSourceId = dataSourceId;
            xSeriesDefinition.ChannelDefinitionId = channelDefinitionId;
            xSeriesDefinition.Id = id;
            xSeriesDefinition.HintDefaultDisplay = (HintDefaultDisplay)seriesDefinition.HintDefaultDisplay;
            // The greek prefix is taken from the record's HintPrimaryUnit value.
            xSeriesDefinition.HintGreekPrefix = (HintGreekPrefix)seriesDefinition.HintPrimaryUnit;
            xSeriesDefinition.HintPreferredUnits = (HintPreferredUnit)seriesDefinition.HintPreferredUnit;
            xSeriesDefinition.HintDimensionality = seriesDefinition.HintDimensionality;
            xSeriesDefinition.Offset = seriesDefinition.Offset;
            xSeriesDefinition.QuantityCharacteristic = guidQuantityCharacteristic.Convert(seriesDefinition.QuantityCharacteristic);
            // The scalar is rounded to 4 decimals before it is used for nominals and stored. For
            // example, 169.70563 becomes 169.7056.
            xSeriesDefinition.SeriesNominalQuantity = Math.Round(seriesDefinition.Scalar, 4);
            xSeriesDefinition.Multiplier = (long)seriesDefinition.Multiplier;
            // QuantityUnits is what the nominal checks, the voltage filter and the timestamp
            // switch compare with Volts, Amps, Seconds and Timestamp.
            xSeriesDefinition.QuantityUnits = (QuantityUnit)seriesDefinition.PhysicalQuantity;
            xSeriesDefinition.Slope = seriesDefinition.Slope;
            xSeriesDefinition.StorageMethod = (StorageMethod)seriesDefinition.StorageMethod;
            xSeriesDefinition.ValueType = guidSeriesValueType.Convert(seriesDefinition.ValueType);
            xSeriesDefinition.Label = seriesDefinition.Label;
            xSeriesDefinition.LastEditor = "System User";
            xSeriesDefinition.LastEditDate = DateTime.UtcNow;

            return xSeriesDefinition;
        }

        /// <summary>
        /// Inserts one MonitorSettings row for the current monitor settings record, including the
        /// nominals held so far. When the insert affected exactly one row, it clears those
        /// nominals, so each held value is written to one row.
        /// </summary>
        private bool SaveMonitorSettings(Guid fileGuid, int containerId, int dataSourceId, MonitorSettingsRecord monitorSettings) {
            if (_monitorSettingsCommand == null) {
                _monitorSettingsCommand = new OleDbCommand("", _connection);
                _monitorSettingsCommand.CommandType = CommandType.Text;

                StringBuilder commandBuilder = new StringBuilder();
                commandBuilder.Append("INSERT INTO MonitorSettings (PqdifFileGuid, ContainerId, DataSourceId, Index, MeasurementStartTime, MeasurementStopTime, ScheduledStopTime, ");
                commandBuilder.Append("SagThreshold, SwellThreshold, InterruptionThreshold, CalculationConstant, CreatedBy, CreatedDate, NominalVoltage, NominalCurrent");
                commandBuilder.Append(") VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)");

                _monitorSettingsCommand.CommandText = commandBuilder.ToString();

                var _guidParameter = new OleDbParameter("PqdifFileGuid", OleDbType.Guid);
                _guidParameter.Direction = ParameterDirection.Input;
                _monitorSettingsCommand.Parameters.Add(_guidParameter);
                var _containerIdParameter = new OleDbParameter("ContainerId", OleDbType.BigInt);
                _containerIdParameter.Direction = ParameterDirection.Input;
                _monitorSettingsCommand.Parameters.Add(_containerIdParameter);
                var _dataSourceIdParameter = new OleDbParameter("DataSourceId", OleDbType.BigInt);
                _dataSourceIdParameter.Direction = ParameterDirection.Input;
                _monitorSettingsCommand.Parameters.Add(_dataSourceIdParameter);
                var _pointerIndexParameter = new OleDbParameter("Index", OleDbType.BigInt);
                _pointerIndexParameter.Direction = ParameterDirection.Input;
                _monitorSettingsCommand.Parameters.Add(_pointerIndexParameter);
                var _measurementStartTimeParameter = new OleDbParameter("MeasurementStartTime", OleDbType.Date);
                _measurementStartTimeParameter.Direction = ParameterDirection.Input;
                _monitorSettingsCommand.Parameters.Add(_measurementStartTimeParameter);
                var _measurementStopTimeParameter = new OleDbParameter("MeasurementStopTime", OleDbType.Single);
                _measurementStopTimeParameter.Direction = ParameterDirection.Input;
                _monitorSettingsCommand.Parameters.Add(_measurementStopTimeParameter);
                var _scheduledStopTimeParameter = new OleDbParameter("ScheduledStopTime", OleDbType.Integer);
                _scheduledStopTimeParameter.Direction = ParameterDirection.Input;
                _monitorSettingsCommand.Parameters.Add(_scheduledStopTimeParameter);
                var _sagThresholdParameter = new OleDbParameter("SagThreshold", OleDbType.Date);
                _sagThresholdParameter.Direction = ParameterDirection.Input;
                _monitorSettingsCommand.Parameters.Add(_sagThresholdParameter);
                var _swellThresholdParameter = new OleDbParameter("SwellThreshold", OleDbType.Date);
                _swellThresholdParameter.Direction = ParameterDirection.Input;
                _monitorSettingsCommand.Parameters.Add(_swellThresholdParameter);
                var _interruptionThresholdParameter = new OleDbParameter("InterruptionThreshold", OleDbType.Boolean);
                _interruptionThresholdParameter.Direction = ParameterDirection.Input;
                _monitorSettingsCommand.Parameters.Add(_interruptionThresholdParameter);
                var _calculationConstantParameter = new OleDbParameter("CalculationConstant", OleDbType.Boolean);
                _calculationConstantParameter.Direction = ParameterDirection.Input;
                _monitorSettingsCommand.Parameters.Add(_calculationConstantParameter);
                var _createdByParameter = new OleDbParameter("CreatedBy", OleDbType.VarChar, 30);
                _createdByParameter.Direction = ParameterDirection.Input;
                _monitorSettingsCommand.Parameters.Add(_createdByParameter);
                var _createdDateParameter = new OleDbParameter("CreatedDate", OleDbType.DBTimeStamp);
                _createdDateParameter.Direction = ParameterDirection.Input;
                _monitorSettingsCommand.Parameters.Add(_createdDateParameter);
                var _nominalVoltageParameter = new OleDbParameter("NominalVoltage", OleDbType.Double);
                _nominalVoltageParameter.Direction = ParameterDirection.Input;
                _monitorSettingsCommand.Parameters.Add(_nominalVoltageParameter);
                var _nominalCurrentParameter = new OleDbParameter("NominalCurrent", OleDbType.Double);
                _nominalCurrentParameter.Direction = ParameterDirection.Input;
                _monitorSettingsCommand.Parameters.Add(_nominalCurrentParameter);
            }

            _monitorSettingsCommand.Parameters["PqdifFileGuid"].Value = fileGuid;
            _monitorSettingsCommand.Parameters["ContainerId"].Value = containerId;
            _monitorSettingsCommand.Parameters["DataSourceId"].Value = dataSourceId;
            // Index stores the record's offset, the same value the import passes on as
            // MonitorSettingsId to observations and channel settings.
            _monitorSettingsCommand.Parameters["Index"].Value = monitorSettings.Offset;
            _monitorSettingsCommand.Parameters["MeasurementStartTime"].Value = DateTime.SpecifyKind(monitorSettings.StartTime, DateTimeKind.Utc).ToUniversalTime();
            // These assignments decide the mapping from record properties to columns. For example,
            // MeasurementStopTime takes MeasurementPeriod and CalculationConstant takes
            // NumberOfCycles.
            _monitorSettingsCommand.Parameters["MeasurementStopTime"].Value = monitorSettings.MeasurementPeriod;
            _monitorSettingsCommand.Parameters["ScheduledStopTime"].Value = monitorSettings.ScheduledStopTime;
            _monitorSettingsCommand.Parameters["SagThreshold"].Value = DateTime.SpecifyKind(monitorSettings.SagThreshold, DateTimeKind.Utc).ToUniversalTime();
            _monitorSettingsCommand.Parameters["SwellThreshold"].Value = DateTime.SpecifyKind(monitorSettings.SwellThreshold, DateTimeKind.Utc).ToUniversalTime();
            _monitorSettingsCommand.Parameters["InterruptionThreshold"].Value = monitorSettings.InterruptionThreshold;
            _monitorSettingsCommand.Parameters["CalculationConstant"].Value = monitorSettings.NumberOfCycles;
            _monitorSettingsCommand.Parameters["CreatedBy"].Value = "System User";
            _monitorSettingsCommand.Parameters["CreatedDate"].Value = DateTime.UtcNow;
            // The nominals held at this moment come from series definitions read since the last
            // successful monitor settings write. They are 0 when none of those definitions
            // qualified.
            _monitorSettingsCommand.Parameters["NominalVoltage"].Value = _holdNominalVoltage;
            _monitorSettingsCommand.Parameters["NominalCurrent"].Value = _holdNominalCurrent;

            int iResult = _monitorSettingsCommand.ExecuteNonQuery();

            // Once, MonitorSettings have been updated with nominals, clear old Nominals.
            if (iResult == 1) {
                _holdNominalVoltage = 0;
                _holdNominalCurrent = 0;
            }

            return iResult == 1;
        }

        /// <summary>
        /// Writes the given nominal voltage and current onto the MonitorSettings rows of a file and
        /// container, and reports whether exactly one row changed. The values arrive as arguments,
        /// but what gets cleared is the shared held fields.
        /// </summary>
        private bool UpdateMonitorSettings(Guid fileGuid, int containerId, double nominalVoltage, double nominalCurrent) {
            if (_monitorSettingsUpdateCommand == null) {
                _monitorSettingsUpdateCommand = new OleDbCommand("", _connection);
                _monitorSettingsUpdateCommand.CommandType = CommandType.Text;
                _monitorSettingsUpdateCommand.CommandText = "UPDATE MonitorSettings SET NominalVoltage = ?, NominalCurrent = ?, ModifiedBy = ?, ModifiedDate = ? " +
                                                 "WHERE PqdifFileGuid = ? and ContainerId = ?";
                var _nominalVoltageParameter = new OleDbParameter("NominalVoltage", OleDbType.Double);
                _nominalVoltageParameter.Direction = ParameterDirection.Input;
                _monitorSettingsUpdateCommand.Parameters.Add(_nominalVoltageParameter);
                var _nominalCurrentParameter = new OleDbParameter("NominalCurrent", OleDbType.Double);
                _nominalCurrentParameter.Direction = ParameterDirection.Input;
                _monitorSettingsUpdateCommand.Parameters.Add(_nominalCurrentParameter);
                var _modifiedByParameter = new OleDbParameter("ModifiedBy", OleDbType.VarChar, 30);
                _modifiedByParameter.Direction = ParameterDirection.Input;
                _monitorSettingsUpdateCommand.Parameters.Add(_modifiedByParameter);
                var _modifiedDateParameter = new OleDbParameter("ModifiedDate", OleDbType.DBTimeStamp);
                _modifiedDateParameter.Direction = ParameterDirection.Input;
                _monitorSettingsUpdateCommand.Parameters.Add(_modifiedDateParameter);
                // This parameter is named Guid, but it fills the PqdifFileGuid question mark,
                // because its position after ModifiedDate is what binds it.
                var _guidParameter = new OleDbParameter("Guid", OleDbType.Guid);
                _guidParameter.Direction = ParameterDirection.Input;
                _monitorSettingsUpdateCommand.Parameters.Add(_guidParameter);
                var _containerIdParameter = new OleDbParameter("ContainerId", OleDbType.BigInt);
                _containerIdParameter.Direction = ParameterDirection.Input;
                _monitorSettingsUpdateCommand.Parameters.Add(_containerIdParameter);
            }

            _monitorSettingsUpdateCommand.Parameters["NominalVoltage"].Value = nominalVoltage;
            _monitorSettingsUpdateCommand.Parameters["NominalCurrent"].Value = nominalCurrent;
            _monitorSettingsUpdateCommand.Parameters["ModifiedBy"].Value = "System User";
            _monitorSettingsUpdateCommand.Parameters["ModifiedDate"].Value = DateTime.UtcNow;
            _monitorSettingsUpdateCommand.Parameters["Guid"].Value = fileGuid;
            _monitorSettingsUpdateCommand.Parameters["ContainerId"].Value = containerId;

            // When one container has several monitor settings rows, all of them are updated and
            // iResult exceeds 1. The held values then stay in place.
            int iResult = _monitorSettingsUpdateCommand.ExecuteNonQuery();

            // Once, MonitorSettings have been updated with nominals, clear old Nominals.
            if (iResult == 1) {
                _holdNominalVoltage = 0;
                _holdNominalCurrent = 0;
            }

            return iResult == 1;
        }

        /// <summary>
        /// Inserts one ChannelSetting row for each setting of the current monitor settings record,
        /// numbered by position. Failed inserts are logged and skipped. An exception logs once,
        /// ends the loop and returns false.
        /// </summary>
        private bool SaveChannelSettings(Guid fileGuid, int containerId, int dataSourceId, int monitorSettingsId, IList<ChannelSetting> channelSettings) {
            try {
                if (_channelSettingCommand == null) {
                    _channelSettingCommand = new OleDbCommand("", _connection);
                    _channelSettingCommand.CommandType = CommandType.Text;

                    StringBuilder commandBuilder = new StringBuilder();
                    commandBuilder.Append("INSERT INTO ChannelSetting (PqdifFileGuid, ContainerId, DataSourceId, MonitorSettingsId, Index, CircuitNumber, ");
                    commandBuilder.Append("Mask, PastValue, Phase, ChannelType, DataSource, Range, RMSTolerance, OverThreshold, UnderThreshold, PhaseTolerance, ");
                    commandBuilder.Append("FlickerFrequency, NominalMagnitude, DataMask, DisplayMask, CaptureTrigger, HarmonicCountToMeasure, SubHarmonics, ");
                    commandBuilder.Append("LowVoltageLimit, HighVoltageLimit, FlagBits, CreatedBy, CreatedDate");
                    commandBuilder.Append(") VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)");
                    
                    _channelSettingCommand.CommandText = commandBuilder.ToString();

                    OleDbParameter _guidParameter = new OleDbParameter("PqdifFileGuid", OleDbType.Guid);
                    _guidParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_guidParameter);
                    OleDbParameter _containerIdParameter = new OleDbParameter("ContainerId", OleDbType.BigInt);
                    _containerIdParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_containerIdParameter);
                    OleDbParameter _dataSourceIdParameter = new OleDbParameter("DataSourceId", OleDbType.BigInt);
                    _dataSourceIdParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_dataSourceIdParameter);
                    OleDbParameter _monitorSettingsIdParameter = new OleDbParameter("MonitorSettingsId", OleDbType.BigInt);
                    _monitorSettingsIdParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_monitorSettingsIdParameter);
                    OleDbParameter _indexParameter = new OleDbParameter("Index", OleDbType.BigInt);
                    _indexParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_indexParameter);
                    OleDbParameter _circuitNumberParameter = new OleDbParameter("CircuitNumber", OleDbType.VarChar, 100);
                    _circuitNumberParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_circuitNumberParameter);
                    OleDbParameter _maskParameter = new OleDbParameter("Mask", OleDbType.Boolean);
                    _maskParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_maskParameter);
                    OleDbParameter _pastValueParameter = new OleDbParameter("PastValue", OleDbType.Single);
                    _pastValueParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_pastValueParameter);
                    OleDbParameter _phaseParameter = new OleDbParameter("Phase", OleDbType.Single);
                    _phaseParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_phaseParameter);
                    OleDbParameter _channelTypeParameter = new OleDbParameter("ChannelType", OleDbType.VarChar, 100);
                    _channelTypeParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_channelTypeParameter);
                    OleDbParameter _dataSourceParameter = new OleDbParameter("DataSource", OleDbType.Single);
                    _dataSourceParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_dataSourceParameter);
                    OleDbParameter _rangeParameter = new OleDbParameter("Range", OleDbType.BigInt);
                    _rangeParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_rangeParameter);
                    OleDbParameter _rmsTolerenceParameter = new OleDbParameter("RMSTolerance", OleDbType.Single);
                    _rmsTolerenceParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_rmsTolerenceParameter);
                    OleDbParameter _overThresholdParameter = new OleDbParameter("OverThreshold", OleDbType.Single);
                    _overThresholdParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_overThresholdParameter);
                    OleDbParameter _underThresholdParameter = new OleDbParameter("UnderThreshold", OleDbType.Single);
                    _underThresholdParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_underThresholdParameter);
                    OleDbParameter _phaseToleranceParameter = new OleDbParameter("PhaseTolerance", OleDbType.Single);
                    _phaseToleranceParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_phaseToleranceParameter);
                    OleDbParameter _flickerFrequencyParameter = new OleDbParameter("FlickerFrequency", OleDbType.Single);
                    _flickerFrequencyParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_flickerFrequencyParameter);
                    OleDbParameter _nominalMagnitueParameter = new OleDbParameter("NominalMagnitude", OleDbType.Single);
                    _nominalMagnitueParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_nominalMagnitueParameter);
                    OleDbParameter _dataMaskParameter = new OleDbParameter("DataMask", OleDbType.Single);
                    _dataMaskParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_dataMaskParameter);
                    OleDbParameter _displayMaskParameter = new OleDbParameter("DisplayMask", OleDbType.Single);
                    _displayMaskParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_displayMaskParameter);
                    OleDbParameter _captureTriggerParameter = new OleDbParameter("CaptureTrigger", OleDbType.VarChar, 100);
                    _captureTriggerParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_captureTriggerParameter);
                    OleDbParameter _harmonicCountParameter = new OleDbParameter("HarmonicCountToMeasure", OleDbType.Integer);
                    _harmonicCountParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_harmonicCountParameter);
                    OleDbParameter _subHarmonicsParameter = new OleDbParameter("SubHarmonics", OleDbType.VarChar, 100);
                    _subHarmonicsParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_subHarmonicsParameter);
                    OleDbParameter _lowVoltageLimitParameter = new OleDbParameter("LowVoltageLimit", OleDbType.Single);
                    _lowVoltageLimitParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_lowVoltageLimitParameter);
                    OleDbParameter _highVoltageLimitParameter = new OleDbParameter("HighVoltageLimit", OleDbType.Single);
                    _highVoltageLimitParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_highVoltageLimitParameter);
                    OleDbParameter _flagBitsParameter = new OleDbParameter("FlagBits", OleDbType.Integer);
                    _flagBitsParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_flagBitsParameter);
                    OleDbParameter _createdByParameter = new OleDbParameter("CreatedBy", OleDbType.VarChar, 30);
                    _createdByParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_createdByParameter);
                    OleDbParameter _createdDateParameter = new OleDbParameter("CreatedDate", OleDbType.DBTimeStamp);
                    _createdDateParameter.Direction = ParameterDirection.Input;
                    _channelSettingCommand.Parameters.Add(_createdDateParameter);
                }

                // indexAmount is the zero-based position of the setting in the record's list. It
                // advances even when an insert fails.
                int indexAmount = 0;

                foreach (var item in channelSettings) {
                    Thread.Sleep(0);
                    _channelSettingCommand.Parameters["PqdifFileGuid"].Value = fileGuid;
                    _channelSettingCommand.Parameters["ContainerId"].Value = containerId;
                    _channelSettingCommand.Parameters["DataSourceId"].Value = dataSourceId;
                    // monitorSettingsId is the monitor settings record offset passed in by the
                    // import loop.
                    _channelSettingCommand.Parameters["MonitorSettingsId"].Value = monitorSettingsId;
                    _channelSettingCommand.Parameters["Index"].Value = indexAmount;
                    _channelSettingCommand.Parameters["CircuitNumber"].Value = item.CircuitNumber;
                    _channelSettingCommand.Parameters["Mask"].Value = item.Mask;
                    _channelSettingCommand.Parameters["PastValue"].Value = item.PastValue;
                    _channelSettingCommand.Parameters["Phase"].Value = item.Phase;
                    _channelSettingCommand.Parameters["ChannelType"].Value = item.ChannelType;
                    _channelSettingCommand.Parameters["DataSource"].Value = item.DataSource;
                    _channelSettingCommand.Parameters["Range"].Value = item.Range;
                    _channelSettingCommand.Parameters["RMSTolerance"].Value = item.RMSTolerance;
                    _channelSettingCommand.Parameters["OverThreshold"].Value = item.OverThreshold;
                    _channelSettingCommand.Parameters["UnderThreshold"].Value = item.UnderThreshold;
                    _channelSettingCommand.Parameters["PhaseTolerance"].Value = item.PhaseTolerance;
                    _channelSettingCommand.Parameters["FlickerFrequency"].Value = item.FlickerFrequency;
                    _channelSettingCommand.Parameters["NominalMagnitude"].Value = item.NominalMagnitude;
                    _channelSettingCommand.Parameters["DataMask"].Value = item.DataQualityMask;
                    _channelSettingCommand.Parameters["DisplayMask"].Value = item.DataQualityDisplayMask;
                    _channelSettingCommand.Parameters["CaptureTrigger"].Value = item.CaptureTrigger;
                    // Harmonics and FlaggedBits are cast to Int32 for the Integer parameters.
                    _channelSettingCommand.Parameters["HarmonicCountToMeasure"].Value = (Int32)item.Harmonics;
                    _channelSettingCommand.Parameters["SubHarmonics"].Value = item.SubHarmonic;
                    _channelSettingCommand.Parameters["LowVoltageLimit"].Value = item.LowVoltageLimitAlarm;
                    _channelSettingCommand.Parameters["HighVoltageLimit"].Value = item.HighVoltageLimitAlarm;
                    _channelSettingCommand.Parameters["FlagBits"].Value = (Int32)item.FlaggedBits;
                    _channelSettingCommand.Parameters["CreatedBy"].Value = "System User";
                    _channelSettingCommand.Parameters["CreatedDate"].Value = DateTime.UtcNow;

                    // A failed channel setting insert is logged and the remaining settings are
                    // still saved.
                    int result = _channelSettingCommand.ExecuteNonQuery();

                    if (result != 1) {
                        _errorBuilder.AppendFormat("File {0}, Container {1}, DataSource {2}, Monitor Setting {3}, and ChannelSetting {4} - Not Inserted.", fileGuid, containerId, dataSourceId, monitorSettingsId, indexAmount);
                        _errorBuilder.AppendLine();
                    }

                    indexAmount++;
                }

                return true;
            } catch (Exception ex) {
                _errorBuilder.AppendFormat("PqdifHandler.SaveChannelSetting Exception: {0}", ex.ToMessageAndStackTrace());
                _errorBuilder.AppendLine();

                return false;
            }
        }

        /// <summary>
        /// Inserts the Observation row with placeholder Duration and voltage columns and, on
        /// success, returns the observation start through the ref argument. UpdateObservation later
        /// finishes the row, using the same file, container, data source and index.
        /// </summary>
        private bool SaveObservation(Guid fileGuid, int containerId, int dataSourceId, int monitorSettingsId, int observationId, ObservationRecord observation, ref DateTime observationStart) {
            if (_observationCommand == null) {
                _observationCommand = new OleDbCommand("", _connection);
                _observationCommand.CommandType = CommandType.Text;

                StringBuilder commandBuilder = new StringBuilder();
                commandBuilder.Append("INSERT INTO Observation (PqdifFileGuid, ContainerId, DataSourceId, Index, MonitorSettingsId, Name, RecordNumber, TimeQualityFlag, ");
                commandBuilder.Append("SamplingRate, EventStatus, EventType, TriggerMethod, TriggerDescription, NumberOfChannels, CreationTime, DateTime, ");
                commandBuilder.Append("Duration, TriggerTime, NominalFrequency, Voltage1Minimum, Voltage1Maximum, CreatedBy, CreatedDate");
                commandBuilder.Append(") VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)");

                _observationCommand.CommandText = commandBuilder.ToString();

                var _guidParameter = new OleDbParameter("PqdifFileGuid", OleDbType.Guid);
                _guidParameter.Direction = ParameterDirection.Input;
                _observationCommand.Parameters.Add(_guidParameter);
                var _containerIdParameter = new OleDbParameter("ContainerId", OleDbType.BigInt);
                _containerIdParameter.Direction = ParameterDirection.Input;
                _observationCommand.Parameters.Add(_containerIdParameter);
                var _dataSourceIdParameter = new OleDbParameter("DataSourceId", OleDbType.BigInt);
                _dataSourceIdParameter.Direction = ParameterDirection.Input;
                _observationCommand.Parameters.Add(_dataSourceIdParameter);
                var _observationIdParameter = new OleDbParameter("Index", OleDbType.BigInt);
                _observationIdParameter.Direction = ParameterDirection.Input;
                _observationCommand.Parameters.Add(_observationIdParameter);
                var _monitorSettingsIdParameter = new OleDbParameter("MonitorSettingsId", OleDbType.BigInt);
                _monitorSettingsIdParameter.Direction = ParameterDirection.Input;
                _observationCommand.Parameters.Add(_monitorSettingsIdParameter);
                var _nameParameter = new OleDbParameter("Name", OleDbType.VarChar, 100);
                _nameParameter.Direction = ParameterDirection.Input;
                _observationCommand.Parameters.Add(_nameParameter);
                var _recordNumberParameter = new OleDbParameter("RecordNumber", OleDbType.BigInt);
                _recordNumberParameter.Direction = ParameterDirection.Input;
                _observationCommand.Parameters.Add(_recordNumberParameter);
                var _timeQualityFlagsParameter = new OleDbParameter("TimeQualityFlag", OleDbType.BigInt);
                _timeQualityFlagsParameter.Direction = ParameterDirection.Input;
                _observationCommand.Parameters.Add(_timeQualityFlagsParameter);
                var _samplingRateParameter = new OleDbParameter("SamplingRate", OleDbType.Single);
                _samplingRateParameter.Direction = ParameterDirection.Input;
                _observationCommand.Parameters.Add(_samplingRateParameter);
                var _isProcessedParameter = new OleDbParameter("EventStatus", OleDbType.Boolean);
                _isProcessedParameter.Direction = ParameterDirection.Input;
                _observationCommand.Parameters.Add(_isProcessedParameter);
                var _eventTypeParameter = new OleDbParameter("EventType", OleDbType.Integer);
                _eventTypeParameter.Direction = ParameterDirection.Input;
                _observationCommand.Parameters.Add(_eventTypeParameter);
                var _triggerMethodParameter = new OleDbParameter("TriggerMethod", OleDbType.BigInt);
                _triggerMethodParameter.Direction = ParameterDirection.Input;
                _observationCommand.Parameters.Add(_triggerMethodParameter);
                var _triggerDescriptionParameter = new OleDbParameter("TriggerDescription", OleDbType.VarChar, 100);
                _triggerDescriptionParameter.Direction = ParameterDirection.Input;
                _observationCommand.Parameters.Add(_triggerDescriptionParameter);
                var _channelCountParameter = new OleDbParameter("NumberOfChannels", OleDbType.BigInt);
                _channelCountParameter.Direction = ParameterDirection.Input;
                _observationCommand.Parameters.Add(_channelCountParameter);
                var _creationTimeParameter = new OleDbParameter("CreationTime", OleDbType.DBTimeStamp);
                _creationTimeParameter.Direction = ParameterDirection.Input;
                _observationCommand.Parameters.Add(_creationTimeParameter);
                var _dateTimeParameter = new OleDbParameter("DateTime", OleDbType.DBTimeStamp);
                _dateTimeParameter.Direction = ParameterDirection.Input;
                _observationCommand.Parameters.Add(_dateTimeParameter);
                var _EventDurationTimeParameter = new OleDbParameter("Duration", OleDbType.DBTimeStamp);
                _EventDurationTimeParameter.Direction = ParameterDirection.Input;
                _observationCommand.Parameters.Add(_EventDurationTimeParameter);
                var _EventTriggerTimeParameter = new OleDbParameter("TriggerTime", OleDbType.DBTimeStamp);
                _EventTriggerTimeParameter.Direction = ParameterDirection.Input;
                _observationCommand.Parameters.Add(_EventTriggerTimeParameter);
                var _nominalFrequencyParameter = new OleDbParameter("NominalFrequency", OleDbType.Integer);
                _nominalFrequencyParameter.Direction = ParameterDirection.Input;
                _observationCommand.Parameters.Add(_nominalFrequencyParameter);
                var _voltage1MinimumParameter = new OleDbParameter("Voltage1Minimum", OleDbType.Single);
                _voltage1MinimumParameter.Direction = ParameterDirection.Input;
                _observationCommand.Parameters.Add(_voltage1MinimumParameter);
                var _voltage1MaximumParameter = new OleDbParameter("Voltage1Maximum", OleDbType.Single);
                _voltage1MaximumParameter.Direction = ParameterDirection.Input;
                _observationCommand.Parameters.Add(_voltage1MaximumParameter);
                var _createdByParameter = new OleDbParameter("CreatedBy", OleDbType.VarChar, 30);
                _createdByParameter.Direction = ParameterDirection.Input;
                _observationCommand.Parameters.Add(_createdByParameter);
                var _createdDateParameter = new OleDbParameter("CreatedDate", OleDbType.DBTimeStamp);
                _createdDateParameter.Direction = ParameterDirection.Input;
                _observationCommand.Parameters.Add(_createdDateParameter);
            }

            _observationCommand.Parameters["PqdifFileGuid"].Value = fileGuid;
            _observationCommand.Parameters["ContainerId"].Value = containerId;
            _observationCommand.Parameters["DataSourceId"].Value = dataSourceId;
            // Index is the observation's zero-based position among all records read from the PQDIF
            // file, not a record offset.
            _observationCommand.Parameters["Index"].Value = observationId;
            // MonitorSettingsId is the offset of the monitor settings record that was current when
            // this observation was read.
            _observationCommand.Parameters["MonitorSettingsId"].Value = monitorSettingsId;
            _observationCommand.Parameters["Name"].Value = observation.Name;
            _observationCommand.Parameters["RecordNumber"].Value = observation.RecordNumber;
            _observationCommand.Parameters["TimeQualityFlag"].Value = observation.TimeQualityFlags;
            _observationCommand.Parameters["SamplingRate"].Value = observation.SamplingRate;
            // EventStatus is false on every newly inserted observation.
            _observationCommand.Parameters["EventStatus"].Value = false;
            _observationCommand.Parameters["EventType"].Value = (int)guidDisturbanceCategory.Convert(observation.DisturbanceCategory);
            _observationCommand.Parameters["TriggerMethod"].Value = observation.TriggerMethod;
            _observationCommand.Parameters["TriggerDescription"].Value = observation.TriggerDescription;
            // NumberOfChannels is filled from the record's SeriesCount.
            _observationCommand.Parameters["NumberOfChannels"].Value = observation.SeriesCount;
            _observationCommand.Parameters["CreationTime"].Value = DateTime.SpecifyKind(observation.CreationTime, DateTimeKind.Utc).ToUniversalTime();
            _observationCommand.Parameters["DateTime"].Value = DateTime.SpecifyKind(observation.StartTime, DateTimeKind.Utc).ToUniversalTime();
            // Duration first holds the start time. UpdateObservation replaces it with the end time
            // later.
            _observationCommand.Parameters["Duration"].Value = DateTime.SpecifyKind(observation.StartTime, DateTimeKind.Utc).ToUniversalTime();

            DateTime? triggerTime;
            // A trigger time more than 1000 years back is treated as unset and stored as NULL
            // instead of a meaningless date.
            if (observation.TriggerTime < DateTime.UtcNow.AddYears(-1000)) {
                triggerTime = null;
            } else {
                triggerTime = DateTime.SpecifyKind(observation.TriggerTime, DateTimeKind.Utc).ToUniversalTime();
            }

            // A null trigger time becomes DBNull.Value, which is stored as SQL NULL.
            _observationCommand.Parameters["TriggerTime"].Value = (object)triggerTime ?? DBNull.Value;
            _observationCommand.Parameters["NominalFrequency"].Value = observation.NominalFrequency;
            // Both voltage columns start at 0 as Single values. UpdateObservation replaces them
            // once the samples have been read.
            _observationCommand.Parameters["Voltage1Minimum"].Value = 0f;
            _observationCommand.Parameters["Voltage1Maximum"].Value = 0f;
            _observationCommand.Parameters["CreatedBy"].Value = "System User";
            _observationCommand.Parameters["CreatedDate"].Value = DateTime.UtcNow;

            int iResult = _observationCommand.ExecuteNonQuery();

            // observationStart is set only after a successful insert. The caller then uses it as
            // the base for sample timestamps and for the file time range.
            if (iResult == 1) {
                observationStart = DateTime.SpecifyKind(observation.StartTime, DateTimeKind.Utc).ToUniversalTime();
            }

            return iResult == 1;
        }

        /// <summary>
        /// Completes an observation row with its end time in Duration and its minimum and maximum
        /// RMS voltage. It matches the row by the same four keys the insert used and reports
        /// whether exactly one row changed.
        /// </summary>
        private bool UpdateObservation(Guid fileGuid, int containerId, int dataSourceId, int observationId, DateTime endTime, double voltageMin, double voltageMax) {
            if (_observationUpdateCommand == null) {
                _observationUpdateCommand = new OleDbCommand("", _connection);
                _observationUpdateCommand.CommandType = CommandType.Text;
                _observationUpdateCommand.CommandText = "UPDATE Observation SET Duration = ?, Voltage1Minimum = ?, Voltage1Maximum = ?, ModifiedBy = ?, ModifiedDate = ? " +
                                                 "WHERE PqdifFileGuid = ? and ContainerId = ? and DataSourceId = ? and Index = ?";
                var _endTimeParameter = new OleDbParameter("Duration", OleDbType.DBTimeStamp);
                _endTimeParameter.Direction = ParameterDirection.Input;
                _observationUpdateCommand.Parameters.Add(_endTimeParameter);
                var _voltage1MinimumParameter = new OleDbParameter("Voltage1Minimum", OleDbType.Double);
                _voltage1MinimumParameter.Direction = ParameterDirection.Input;
                _observationUpdateCommand.Parameters.Add(_voltage1MinimumParameter);
                var _voltage1MaximumParameter = new OleDbParameter("Voltage1Maximum", OleDbType.Double);
                _voltage1MaximumParameter.Direction = ParameterDirection.Input;
                _observationUpdateCommand.Parameters.Add(_voltage1MaximumParameter);
                var _modifiedByParameter = new OleDbParameter("ModifiedBy", OleDbType.VarChar, 30);
                _modifiedByParameter.Direction = ParameterDirection.Input;
                _observationUpdateCommand.Parameters.Add(_modifiedByParameter);
                var _modifiedDateParameter = new OleDbParameter("ModifiedDate", OleDbType.DBTimeStamp);
                _modifiedDateParameter.Direction = ParameterDirection.Input;
                _observationUpdateCommand.Parameters.Add(_modifiedDateParameter);
                var _guidParameter = new OleDbParameter("PqdifFileGuid", OleDbType.Guid);
                _guidParameter.Direction = ParameterDirection.Input;
                _observationUpdateCommand.Parameters.Add(_guidParameter);
                var _containerIdParameter = new OleDbParameter("ContainerId", OleDbType.BigInt);
                _containerIdParameter.Direction = ParameterDirection.Input;
                _observationUpdateCommand.Parameters.Add(_containerIdParameter);
                var _dataSourceIdParameter = new OleDbParameter("DataSourceId", OleDbType.BigInt);
                _dataSourceIdParameter.Direction = ParameterDirection.Input;
                _observationUpdateCommand.Parameters.Add(_dataSourceIdParameter);
                var _idParameter = new OleDbParameter("Index", OleDbType.BigInt);
                _idParameter.Direction = ParameterDirection.Input;
                _observationUpdateCommand.Parameters.Add(_idParameter);
            }

            // endTime is the latest time sample seen, or the start when the observation has none.
            // It is bound as given, without SpecifyKind.
            _observationUpdateCommand.Parameters["Duration"].Value = endTime;
            _observationUpdateCommand.Parameters["Voltage1Minimum"].Value = voltageMin;
            _observationUpdateCommand.Parameters["Voltage1Maximum"].Value = voltageMax;
            _observationUpdateCommand.Parameters["ModifiedBy"].Value = "System User";
            _observationUpdateCommand.Parameters["ModifiedDate"].Value = DateTime.UtcNow;
            _observationUpdateCommand.Parameters["PqdifFileGuid"].Value = fileGuid;
            _observationUpdateCommand.Parameters["ContainerId"].Value = containerId;
            _observationUpdateCommand.Parameters["DataSourceId"].Value = dataSourceId;
            _observationUpdateCommand.Parameters["Index"].Value = observationId;

            int iResult = _observationUpdateCommand.ExecuteNonQuery();

            // If update not successful, bail out.
            return iResult == 1;
        }

        /// <summary>
        /// Inserts one ChannelInstance row for each channel instance of an observation and saves
        /// the series instances of each one that was inserted. The ref arguments carry the
        /// observation start, end and voltage extremes down to the series value builder and back to
        /// the import.
        /// </summary>
        private bool SaveChannelInstances(Guid fileGuid, int containerId, int dataSourceId, int observationId, IList<ChannelInstance> channelInstances, ref DateTime observationStart, ref DateTime observationEnd, ref double voltageMin, ref double voltageMax) {
            try {
                if (_channelInstanceCommand == null) {
                    _channelInstanceCommand = new OleDbCommand("", _connection);
                    _channelInstanceCommand.CommandType = CommandType.Text;

                    StringBuilder commandBuilder = new StringBuilder();
                    commandBuilder.Append("INSERT INTO ChannelInstance (PqdifFileGuid, ContainerId, DataSourceId, ObservationId, Index, ChannelDefinitionIndex, ");
                    commandBuilder.Append("LabelIndex, Label, ChannelName, ValueMinimum, ValueMaximum, ValueCount, NominalMagnitude, DataQualityMask, ");
                    commandBuilder.Append("Duration, NumberOfSeries, CreatedBy, CreatedDate");
                    commandBuilder.Append(") VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)");

                    _channelInstanceCommand.CommandText = commandBuilder.ToString();

                    var _guidParameter = new OleDbParameter("PqdifFileGuid", OleDbType.Guid);
                    _guidParameter.Direction = ParameterDirection.Input;
                    _channelInstanceCommand.Parameters.Add(_guidParameter);
                    var _containerIdParameter = new OleDbParameter("ContainerId", OleDbType.BigInt);
                    _containerIdParameter.Direction = ParameterDirection.Input;
                    _channelInstanceCommand.Parameters.Add(_containerIdParameter);
                    var _dataSourceIdParameter = new OleDbParameter("DataSourceId", OleDbType.BigInt);
                    _dataSourceIdParameter.Direction = ParameterDirection.Input;
                    _channelInstanceCommand.Parameters.Add(_dataSourceIdParameter);
                    var _observationIdParameter = new OleDbParameter("ObservationId", OleDbType.BigInt);
                    _observationIdParameter.Direction = ParameterDirection.Input;
                    _channelInstanceCommand.Parameters.Add(_observationIdParameter);
                    var _indexParameter = new OleDbParameter("Index", OleDbType.BigInt);
                    _indexParameter.Direction = ParameterDirection.Input;
                    _channelInstanceCommand.Parameters.Add(_indexParameter);
                    var _channelDefinitionIndexParameter = new OleDbParameter("ChannelDefinitionIndex", OleDbType.BigInt);
                    _channelDefinitionIndexParameter.Direction = ParameterDirection.Input;
                    _channelInstanceCommand.Parameters.Add(_channelDefinitionIndexParameter);
                    var _labelIndexParameter = new OleDbParameter("LabelIndex", OleDbType.Single);
                    _labelIndexParameter.Direction = ParameterDirection.Input;
                    _channelInstanceCommand.Parameters.Add(_labelIndexParameter);
                    var _labelParameter = new OleDbParameter("Label", OleDbType.BigInt);
                    _labelParameter.Direction = ParameterDirection.Input;
                    _channelInstanceCommand.Parameters.Add(_labelParameter);
                    var _channelNameParameter = new OleDbParameter("ChannelName", OleDbType.VarChar, 100);
                    _channelNameParameter.Direction = ParameterDirection.Input;
                    _channelInstanceCommand.Parameters.Add(_channelNameParameter);
                    var _valueMinimumParameter = new OleDbParameter("ValueMinimum", OleDbType.Single);
                    _valueMinimumParameter.Direction = ParameterDirection.Input;
                    _channelInstanceCommand.Parameters.Add(_valueMinimumParameter);
                    var _valueMaximumParameter = new OleDbParameter("ValueMaximum", OleDbType.Single);
                    _valueMaximumParameter.Direction = ParameterDirection.Input;
                    _channelInstanceCommand.Parameters.Add(_valueMaximumParameter);
                    var _valueCountParameter = new OleDbParameter("ValueCount", OleDbType.BigInt);
                    _valueCountParameter.Direction = ParameterDirection.Input;
                    _channelInstanceCommand.Parameters.Add(_valueCountParameter);
                    var _nominalMagnitudeParameter = new OleDbParameter("NominalMagnitude", OleDbType.VarChar, 100);
                    _nominalMagnitudeParameter.Direction = ParameterDirection.Input;
                    _channelInstanceCommand.Parameters.Add(_nominalMagnitudeParameter);
                    var _dataQualityMask = new OleDbParameter("DataQualityMask", OleDbType.Integer);
                    _dataQualityMask.Direction = ParameterDirection.Input;
                    _channelInstanceCommand.Parameters.Add(_dataQualityMask);
                    var _durationTimeParameter = new OleDbParameter("Duration", OleDbType.VarChar, 100);
                    _durationTimeParameter.Direction = ParameterDirection.Input;
                    _channelInstanceCommand.Parameters.Add(_durationTimeParameter);
                    var _numberOfSeriesParameter = new OleDbParameter("NumberOfSeries", OleDbType.BigInt);
                    _numberOfSeriesParameter.Direction = ParameterDirection.Input;
                    _channelInstanceCommand.Parameters.Add(_numberOfSeriesParameter);
                    var _createdByParameter = new OleDbParameter("CreatedBy", OleDbType.VarChar, 30);
                    _createdByParameter.Direction = ParameterDirection.Input;
                    _channelInstanceCommand.Parameters.Add(_createdByParameter);
                    var _createdDateParameter = new OleDbParameter("CreatedDate", OleDbType.DBTimeStamp);
                    _createdDateParameter.Direction = ParameterDirection.Input;
                    _channelInstanceCommand.Parameters.Add(_createdDateParameter);
                }

                // The counter is the channel instance's position in the observation. It becomes
                // the ChannelInstanceId of its series and values, and it advances on failures too.
                int _xmlChannelInstanceCounter = 0;

                foreach (ChannelInstance item in channelInstances) {
                    Thread.Sleep(0);
                    _channelInstanceCommand.Parameters["PqdifFileGuid"].Value = fileGuid;
                    _channelInstanceCommand.Parameters["ContainerId"].Value = containerId;
                    _channelInstanceCommand.Parameters["DataSourceId"].Value = dataSourceId;
                    _channelInstanceCommand.Parameters["ObservationId"].Value = observationId;
                    _channelInstanceCommand.Parameters["Index"].Value = _xmlChannelInstanceCounter;
                    // ChannelDefinitionIndex links this instance to the definition at that
                    // position in the current data source. Series value lookups use the same key.
                    _channelInstanceCommand.Parameters["ChannelDefinitionIndex"].Value = item.ChannelDefinitionIndex;
                    _channelInstanceCommand.Parameters["LabelIndex"].Value = item.LabelIndex;
                    _channelInstanceCommand.Parameters["Label"].Value = (long)item.Designation;
                    // ChannelName comes from the linked definition's conductor name, not from the
                    // generated name the cached definition may carry. An unnamed conductor
                    // therefore stays unnamed here.
                    _channelInstanceCommand.Parameters["ChannelName"].Value = item.Definition.ConductorName;
                    _channelInstanceCommand.Parameters["ValueMinimum"].Value = item.MinimumA;
                    _channelInstanceCommand.Parameters["ValueMaximum"].Value = item.MaximumA;
                    _channelInstanceCommand.Parameters["ValueCount"].Value = item.ValueCount;
                    _channelInstanceCommand.Parameters["NominalMagnitude"].Value = item.NominalMagnitude;
                    _channelInstanceCommand.Parameters["DataQualityMask"].Value = item.DataQualityFlags;
                    _channelInstanceCommand.Parameters["Duration"].Value = item.Duration;
                    _channelInstanceCommand.Parameters["NumberOfSeries"].Value = item.SeriesCount;
                    _channelInstanceCommand.Parameters["CreatedBy"].Value = "System User";
                    _channelInstanceCommand.Parameters["CreatedDate"].Value = DateTime.UtcNow;

                    int iResult = _channelInstanceCommand.ExecuteNonQuery();

                    // If insert not successful, continue. Why bail out, already saved some.
                    if (iResult == 1) {
                        if (item.SeriesInstances != null) {
                            if (item.SeriesInstances.Count > 0) {
                                // Series instances are saved only for channel instances whose
                                // insert succeeded. Samples of a failed instance are neither built
                                // nor counted in the time range or the voltage extremes.
                                bool i = SaveSeriesInstances(fileGuid, containerId, dataSourceId, observationId, _xmlChannelInstanceCounter, (int)item.ChannelDefinitionIndex, item.SeriesInstances, ref observationStart, ref observationEnd, ref voltageMin, ref voltageMax);
                            }
                        }
                    } else {
                        _errorBuilder.AppendFormat("File {0}, Container {1}, DataSource {2}, Observation {3}, and ChannelInstance {4} - Not Inserted.", fileGuid, containerId, dataSourceId, observationId, _xmlChannelInstanceCounter);
                        _errorBuilder.AppendLine();
                    }

                    _xmlChannelInstanceCounter++;
                }

                return true;
            } catch (Exception ex) {
                _errorBuilder.AppendFormat("PqdifHandler.SaveChannelInstance Exception: {0}", ex.ToMessageAndStackTrace());
                _errorBuilder.AppendLine();

                return false;
            }
        }

        /// <summary>
        /// Builds each series instance of a channel instance together with its values, caches it
        /// and inserts a SeriesInstance row. Building the values is what advances observationEnd
        /// and the voltage extremes through the ref arguments.
        /// </summary>
        private bool SaveSeriesInstances(Guid fileGuid, int containerId, int dataSourceId, int observationId, int channelInstanceId, int channelDefinitionIndex, IList<SeriesInstance> seriesInstances, ref DateTime observationStart, ref DateTime observationEnd, ref double voltageMin, ref double voltageMax) {
            try {
                if (_seriesInstancecommand == null) {
                    _seriesInstancecommand = new OleDbCommand("", _connection);
                    _seriesInstancecommand.CommandType = CommandType.Text;

                    StringBuilder commandBuilder = new StringBuilder();
                    commandBuilder.Append("INSERT INTO SeriesInstance (PqdifFileGuid, ContainerId, DataSourceId, ObservationId, ChannelInstanceId, Index, ");
                    commandBuilder.Append("ChannelDefinitionIndex, ValueIndex, TimeRangeScalar, NominalMagnitude, InitialValue, PhysicalType, Slope, ");
                    commandBuilder.Append("StorageMethod, Duration, DataQualityFlags, CreatedBy, CreatedDate");
                    commandBuilder.Append(") VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)");

                    _seriesInstancecommand.CommandText = commandBuilder.ToString();

                    var _guidParameter = new OleDbParameter("PqdifFileGuid", OleDbType.Guid);
                    _guidParameter.Direction = ParameterDirection.Input;
                    _seriesInstancecommand.Parameters.Add(_guidParameter);
                    var _containerIdParameter = new OleDbParameter("ContainerId", OleDbType.BigInt);
                    _containerIdParameter.Direction = ParameterDirection.Input;
                    _seriesInstancecommand.Parameters.Add(_containerIdParameter);
                    var _dataSourceIdParameter = new OleDbParameter("DataSourceId", OleDbType.BigInt);
                    _dataSourceIdParameter.Direction = ParameterDirection.Input;
                    _seriesInstancecommand.Parameters.Add(_dataSourceIdParameter);
                    var _observationIdParameter = new OleDbParameter("ObservationId", OleDbType.BigInt);
                    _observationIdParameter.Direction = ParameterDirection.Input;
                    _seriesInstancecommand.Parameters.Add(_observationIdParameter);
                    var _channelInstanceIdParameter = new OleDbParameter("ChannelInstanceId", OleDbType.BigInt);
                    _channelInstanceIdParameter.Direction = ParameterDirection.Input;
                    _seriesInstancecommand.Parameters.Add(_channelInstanceIdParameter);
                    var _indexParameter = new OleDbParameter("Index", OleDbType.BigInt);
                    _indexParameter.Direction = ParameterDirection.Input;
                    _seriesInstancecommand.Parameters.Add(_indexParameter);
                    var _channelIndexParameter = new OleDbParameter("ChannelDefinitionIndex", OleDbType.BigInt);
                    _channelIndexParameter.Direction = ParameterDirection.Input;
                    _seriesInstancecommand.Parameters.Add(_channelIndexParameter);
                    var _valueIndexParameter = new OleDbParameter("ValueIndex", OleDbType.BigInt);
                    _valueIndexParameter.Direction = ParameterDirection.Input;
                    _seriesInstancecommand.Parameters.Add(_valueIndexParameter);
                    var _timeRangeScaleParameter = new OleDbParameter("TimeRangeScalar", OleDbType.Single);
                    _timeRangeScaleParameter.Direction = ParameterDirection.Input;
                    _seriesInstancecommand.Parameters.Add(_timeRangeScaleParameter);
                    var _nominalMagnitudeParameter = new OleDbParameter("NominalMagnitude", OleDbType.Single);
                    _nominalMagnitudeParameter.Direction = ParameterDirection.Input;
                    _seriesInstancecommand.Parameters.Add(_nominalMagnitudeParameter);
                    var _initialValueParameter = new OleDbParameter("InitialValue", OleDbType.VarChar, 100);
                    _initialValueParameter.Direction = ParameterDirection.Input;
                    _seriesInstancecommand.Parameters.Add(_initialValueParameter);
                    var _physicalTypeParameter = new OleDbParameter("PhysicalType", OleDbType.Integer);
                    _physicalTypeParameter.Direction = ParameterDirection.Input;
                    _seriesInstancecommand.Parameters.Add(_physicalTypeParameter);
                    var _slopeParameter = new OleDbParameter("Slope", OleDbType.Double);
                    _slopeParameter.Direction = ParameterDirection.Input;
                    _seriesInstancecommand.Parameters.Add(_slopeParameter);
                    var _storageMethodParameter = new OleDbParameter("StorageMethod", OleDbType.BigInt);
                    _storageMethodParameter.Direction = ParameterDirection.Input;
                    _seriesInstancecommand.Parameters.Add(_storageMethodParameter);
                    var _durationTimeParameter = new OleDbParameter("Duration", OleDbType.BigInt);
                    _durationTimeParameter.Direction = ParameterDirection.Input;
                    _seriesInstancecommand.Parameters.Add(_durationTimeParameter);
                    var _dataQulityMask = new OleDbParameter("DataQualityFlags", OleDbType.Binary);
                    _dataQulityMask.Direction = ParameterDirection.Input;
                    _seriesInstancecommand.Parameters.Add(_dataQulityMask);
                    var _createdByParameter = new OleDbParameter("CreatedBy", OleDbType.VarChar, 30);
                    _createdByParameter.Direction = ParameterDirection.Input;
                    _seriesInstancecommand.Parameters.Add(_createdByParameter);
                    var _createdDateParameter = new OleDbParameter("CreatedDate", OleDbType.DBTimeStamp);
                    _createdDateParameter.Direction = ParameterDirection.Input;
                    _seriesInstancecommand.Parameters.Add(_createdDateParameter);
                }

                // The counter is the series' position in the channel instance. It must match the
                // definition's position for the definition and time lookups to succeed.
                int _xmlSeriesInstanceCounter = 0;

                foreach (SeriesInstance item in seriesInstances) {
                    Thread.Sleep(0);
                    // The instance is built before it is cached, so it cannot find itself as a
                    // time source. Only series earlier in the same channel instance are in the
                    // cache at this point.
                    DataClasses.SeriesInstance xSeriesInstance = BuildSeriesInstance(fileGuid, containerId, dataSourceId, observationId, channelInstanceId, _xmlSeriesInstanceCounter, channelDefinitionIndex, item, ref observationStart, ref observationEnd, ref voltageMin, ref voltageMax);

                    // A null instance is logged and skipped, and the counter still advances, so
                    // later indexes keep their file position.
                    if (xSeriesInstance != null) {
                        _seriesInstances.Add(xSeriesInstance);

                        _seriesInstancecommand.Parameters["PqdifFileGuid"].Value = fileGuid;
                        _seriesInstancecommand.Parameters["ContainerId"].Value = containerId;
                        _seriesInstancecommand.Parameters["DataSourceId"].Value = dataSourceId;
                        _seriesInstancecommand.Parameters["ObservationId"].Value = observationId;
                        _seriesInstancecommand.Parameters["ChannelInstanceId"].Value = channelInstanceId;
                        _seriesInstancecommand.Parameters["Index"].Value = _xmlSeriesInstanceCounter;
                        _seriesInstancecommand.Parameters["ChannelDefinitionIndex"].Value = channelDefinitionIndex;
                        // ValueIndex is the same zero-based position as Index.
                        _seriesInstancecommand.Parameters["ValueIndex"].Value = _xmlSeriesInstanceCounter;
                        // These values come from the built data class, not from the parsed record.
                        // The sample start, for example, arrives as text, and a missing series
                        // scale arrives as 1.
                        _seriesInstancecommand.Parameters["TimeRangeScalar"].Value = xSeriesInstance.TimeRangeScalar;
                        _seriesInstancecommand.Parameters["NominalMagnitude"].Value = xSeriesInstance.SeriesNominalQuantity;
                        _seriesInstancecommand.Parameters["InitialValue"].Value = xSeriesInstance.SeriesOffset;
                        _seriesInstancecommand.Parameters["PhysicalType"].Value = xSeriesInstance.SeriesPhysicalType;
                        _seriesInstancecommand.Parameters["Slope"].Value = xSeriesInstance.Slope;
                        _seriesInstancecommand.Parameters["StorageMethod"].Value = xSeriesInstance.StorageMethod;
                        // Duration holds the sample count that BuildSeriesInstance copied from
                        // Samples.
                        _seriesInstancecommand.Parameters["Duration"].Value = xSeriesInstance.Duration;
                        _seriesInstancecommand.Parameters["DataQualityFlags"].Value = xSeriesInstance.DataQualityFlags;
                        _seriesInstancecommand.Parameters["CreatedBy"].Value = "System User";
                        _seriesInstancecommand.Parameters["CreatedDate"].Value = DateTime.UtcNow;

                        // A failed series instance insert is logged and the loop goes on. Sample
                        // values were already read into the cache for the time lookups.
                        int iResult = _seriesInstancecommand.ExecuteNonQuery();

                        // If insert not successful, continue. Why bail out, already saved some.
                        if (iResult != 1) {
                            _errorBuilder.AppendFormat("File {0}, Container {1}, DataSource {2}, Observation {3}, and ChannelInstance {4} - Not Inserted.", fileGuid, containerId, dataSourceId, observationId, _xmlSeriesInstanceCounter);
                            _errorBuilder.AppendLine();
                        }
                    } else {
                        _errorBuilder.AppendFormat("File {0}, Container {1}, DataSource {2}, Observation {3}, and ChannelInstance {4} - Not Inserted.", fileGuid, containerId, dataSourceId, observationId, _xmlSeriesInstanceCounter);
                        _errorBuilder.AppendLine();
                    }

                    _xmlSeriesInstanceCounter++;
                }

                return true;
            } catch (Exception ex) {
                _errorBuilder.AppendFormat("PqdifHandler.SaveSeriesInstance Exception: {0}", ex.ToMessageAndStackTrace());
                _errorBuilder.AppendLine();

                return false;
            }
        }

        /// <summary>
        /// Builds the series values first and then the data class for one series instance. The
        /// instance carries those values, so later series in the same channel instance can read
        /// them as timestamps.
        /// </summary>
        private DataClasses.SeriesInstance BuildSeriesInstance(Guid fileGuid, int containerId, int dataSourceId, int observationId, int channelInstanceId, int id, int channelDefinitionIndex, SeriesInstance seriesInstance, ref DateTime observationStart, ref DateTime observationEnd, ref double voltageMin, ref double voltageMax) {
            ObservableCollection<DataClasses.SeriesValue> seriesValues = BuildSeriesValues(fileGuid, containerId, dataSourceId, observationId, channelInstanceId, id, channelDefinitionIndex, seriesInstance, ref observationStart, ref observationEnd, ref voltageMin, ref voltageMax);

            DataClasses.SeriesInstance xSeriesInstance = new DataClasses.SeriesInstance();
            xSeriesInstance.FileId = fileGuid;
            xSeriesInstance.ContainerId = containerId;
            xSeriesInstance.DataSourceId = dataSourceId;
            xSeriesInstance.ObservationId = observationId;
            xSeriesInstance.ChannelInstanceId = channelInstanceId;
            xSeriesInstance.Id = id;
            xSeriesInstance.ChannelDefinitionId = channelDefinitionIndex;
            xSeriesInstance.ValueIndex = id;
            xSeriesInstance.TimeRangeScalar = seriesInstance.TimeScale;
            // The sample start is stored as text, and any value within 0.00001 of zero is written
            // as 0. For example, 0.000004 becomes 0 while 2.5 stays 2.5.
            // GetTimestampForSeriesValue converts this text back to a double and uses it as a time
            // offset.
            xSeriesInstance.SeriesOffset = (Math.Abs(seriesInstance.SampleStart) > 0.00001)
                ? seriesInstance.SampleStart.ToString()
                : "0";
            xSeriesInstance.SeriesPhysicalType = (PhysicalType)seriesInstance.SampleType;
            // A missing series scale is stored as 1, so a scaled value equals the raw value.
            xSeriesInstance.SeriesNominalQuantity = seriesInstance.SeriesScale != null ? seriesInstance.Scale : 1d;
            xSeriesInstance.StorageMethod = (StorageMethod)seriesInstance.StorageMethod;
            // Duration takes the record's Samples value.
            xSeriesInstance.Duration = seriesInstance.Samples;
            xSeriesInstance.SeriesValues = seriesValues;
            xSeriesInstance.LastEditor = "System User";
            xSeriesInstance.LastEditDate = DateTime.UtcNow;

            return xSeriesInstance;
        }

        /// <summary>
        /// Turns the raw buffer of one series instance into value objects, one per sample, each
        /// with its scaled value as text and a timestamp. Along the way it widens the observation's
        /// voltage extremes, and for time series it advances the observation end.
        /// </summary>
        private ObservableCollection<DataClasses.SeriesValue> BuildSeriesValues(Guid fileGuid, int containerId, int dataSourceId, int observationId, int channelInstanceId, int id, int channelDefinitionIndex, SeriesInstance seriesInstance, ref DateTime observationStart, ref DateTime observationEnd, ref double voltageMin, ref double voltageMax) {
            var seriesValues = new ObservableCollection<DataClasses.SeriesValue>();

            // indexAmount is the sample's position in the buffer. It becomes the value's Id and is
            // also the position used to read the matching time value.
            int indexAmount = 0;

            // Each buffered sample is converted to double. A value that is not IConvertible stays
            // 0, and NaN or infinity is replaced by 0 before scaling.
            foreach (object timeItem in seriesInstance.DataBuffer) {
                // Both lookups run for every sample. They match the channel by its zero-based
                // position and the series by its position within that channel.
                DataClasses.ChannelDefinition channel = _channelDefinitions.FirstOrDefault(x => x.FileId == fileGuid &&
                                                                                               x.ContainerId == containerId &&
                                                                                               x.DataSourceId == dataSourceId &&
                                                                                               x.Id == channelDefinitionIndex);
                DataClasses.SeriesDefinition seriesDef = _seriesDefinitions.FirstOrDefault(x => x.FileId == fileGuid &&
                                                                                               x.ContainerId == containerId &&
                                                                                               x.DataSourceId == dataSourceId &&
                                                                                               x.ChannelDefinitionId == channelDefinitionIndex &&
                                                                                               x.Id == id);

                double thisCycleTime = 0;

                // Samples that do not implement IConvertible keep the value 0 and are not scaled.
                var servObj = timeItem as IConvertible;
                if (servObj != null) {
                    // A null format provider means the current culture is used for any conversion
                    // that depends on format, such as a string sample.
                    thisCycleTime = servObj.ToDouble(null);
                    if (double.IsNaN(thisCycleTime) || double.IsInfinity(thisCycleTime)) {
                        thisCycleTime = 0;
                    }

                    // The stored value is the raw sample times the series scale. For example, 1200
                    // × 0.1 gives 120.
                    thisCycleTime *= seriesInstance.Scale;
                }

                // Only RMS voltage in volts on phase-to-neutral channels (AN, BN, CN) with value,
                // minimum or maximum series feeds the observation voltage extremes.
                if (channel != null && seriesDef != null && channel.QuantityMeasured == QuantityMeasured.Voltage) {
                    // Only value-log and phasor channels qualify for the voltage extremes. Voltage
                    // channels of other quantity types are skipped.
                    if (channel.QuantityType == QuantityType.ValueLog || channel.QuantityType == QuantityType.Phasor) {
                        if (channel.Phase == Phase.AN || channel.Phase == Phase.BN || channel.Phase == Phase.CN) {
                            if (seriesDef.ValueType == SeriesValueType.Value ||
                                seriesDef.ValueType == SeriesValueType.Minimum ||
                                seriesDef.ValueType == SeriesValueType.Maximum) {
                                if (seriesDef.QuantityUnits == QuantityUnit.Volts) {
                                    if (seriesDef.QuantityCharacteristic == QuantityCharacteristic.RMS) {
                                        // voltageMin and voltageMax are shared through ref across
                                        // every channel and series of the observation, so they end
                                        // as the extremes over all qualifying samples. For
                                        // example, samples of 118.2, 121.4 and 119.9 give 118.2
                                        // and 121.4.
                                        if (thisCycleTime < voltageMin) {
                                            voltageMin = thisCycleTime;
                                        }

                                        if (thisCycleTime > voltageMax) {
                                            voltageMax = thisCycleTime;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                var xSeriesValue = new DataClasses.SeriesValue();
                xSeriesValue.FileId = fileGuid;
                xSeriesValue.ContainerId = containerId;
                xSeriesValue.DataSourceId = dataSourceId;
                xSeriesValue.ObservationId = observationId;
                xSeriesValue.ChannelInstanceId = channelInstanceId;
                xSeriesValue.SeriesInstanceId = id;
                xSeriesValue.Id = indexAmount;
                // The timestamp is computed after the value is scaled, so the timestamps of a time
                // series' own samples use the scaled seconds.
                xSeriesValue.Timestamp = GetTimestampForSeriesValue(fileGuid, containerId, dataSourceId, observationId, channelDefinitionIndex, channelInstanceId, id, indexAmount, thisCycleTime, ref observationStart, ref observationEnd);
                xSeriesValue.Value = thisCycleTime.ToString();

                seriesValues.Add(xSeriesValue);

                indexAmount++;
            }

            return seriesValues;
        }

        /// <summary>
        /// Returns the timestamp of one sample. A time series dates each sample from its own value.
        /// Any other series borrows the value at the same position from its channel's first series,
        /// when that one is a time series. Otherwise the sample gets the observation start.
        /// </summary>
        private DateTime GetTimestampForSeriesValue(Guid fileGuid, int containerId, int dataSourceId, int observationId, int channelDefinitionIndex, int channelInstanceId, int seriesInstanceId, int index, double value, ref DateTime observationStart, ref DateTime observationEnd) {
            DateTime result = default(DateTime);

            // This finds the definition at this series' own position in its channel.
            DataClasses.SeriesDefinition seriesDef = _seriesDefinitions.FirstOrDefault(s => s.FileId == fileGuid && s.ContainerId == containerId && s.DataSourceId == dataSourceId && s.ChannelDefinitionId == channelDefinitionIndex && s.Id == seriesInstanceId);

            if (seriesDef != null) {
                if (seriesDef.ValueType == SeriesValueType.Time) {
                    // The time value is in seconds and a tick is 100 ns, so it is multiplied by
                    // 1e7. For example, 0.5 s becomes 5,000,000 ticks after observationStart. Any
                    // later point pushes observationEnd forward, so the end time tracks the
                    // largest time sample seen.
                    DateTime timeValue = observationStart.AddTicks((long)(value * 1e+07));
                    // The comparison uses raw ticks, so the Kind of either value plays no part.
                    if (observationEnd.Ticks < timeValue.Ticks) {
                        observationEnd = timeValue;
                    }

                    // A time series' own samples do not add its sample start offset, unlike the
                    // borrowed seconds case below.
                    return timeValue;
                }
            }

            // This is the fallback for a series that is not itself a time series. It looks up the
            // channel's first series definition, and if that one is a time series, it reads the
            // value at the same position in its already built series instance.
            DataClasses.SeriesDefinition seriesDefinition = _seriesDefinitions.FirstOrDefault(s => s.FileId == fileGuid && s.ContainerId == containerId && s.DataSourceId == dataSourceId && s.ChannelDefinitionId == channelDefinitionIndex);

            if (seriesDefinition != null) {
                if (seriesDefinition.ValueType == SeriesValueType.Time) {
                    // This search works only if the time series instance was built and added to
                    // _seriesInstances before this one. It relies on the series order within the
                    // channel instance and on the list being reset for each observation.
                    DataClasses.SeriesInstance seriesInstance = _seriesInstances.FirstOrDefault(s => s.FileId == fileGuid && s.ContainerId == containerId && s.DataSourceId == dataSourceId && s.ObservationId == observationId && s.ChannelInstanceId == channelInstanceId && s.Id == seriesDefinition.Id);

                    if (seriesInstance != null) {
                        // If the time series has no values, every sample of this series gets the
                        // observation start.
                        if (seriesInstance.SeriesValues == null || seriesInstance.SeriesValues.Count == 0) {
                            return observationStart;
                        }

                        // The index is clamped to the last time value, so a value series longer
                        // than its time series reuses the final timestamp instead of going out of
                        // range.
                        if (index > seriesInstance.SeriesValues.Count - 1) {
                            // For example, with 10 time values, an index of 12 becomes 9, the last
                            // position.
                            index = seriesInstance.SeriesValues.Count - 1;
                        }

                        // SeriesOffset is the time series' sample start as text, or 0.
                        double initialValue = System.Convert.ToDouble(seriesInstance.SeriesOffset);

                        switch (seriesDefinition.QuantityUnits) {
                            case QuantityUnit.Seconds: {
                                    // The relative seconds are offset by the time series
                                    // InitialValue. For example, 0.25 + 1.0 gives 1.25 s, which is
                                    // 12,500,000 ticks after observationStart.
                                    double incrementValue = System.Convert.ToDouble(seriesInstance.SeriesValues[index].Value) + initialValue;
                                    // The borrowed value is already scaled, because it was stored
                                    // after being multiplied by the time series' scale.
                                    result = observationStart.AddTicks((long)(incrementValue * 1e+07));
                                    break;
                                }
                            case QuantityUnit.Timestamp: {
                                    DateTime parsedTime;

                                    // Timestamp values are first parsed as date text. When they do
                                    // not parse, they are read as seconds from the observation
                                    // start.
                                    if (DateTime.TryParse(seriesInstance.SeriesValues[index].Value, out parsedTime)) {
                                        // TryParse uses the current culture. A parsed text gives
                                        // an absolute time that ignores observationStart.
                                        result = parsedTime;
                                    } else {
                                        // For example, a value of 2 becomes observationStart plus
                                        // 20,000,000 ticks. The time series' sample start offset
                                        // is not added in this branch.
                                        double secondsValue = System.Convert.ToDouble(seriesInstance.SeriesValues[index].Value);
                                        result = observationStart.AddTicks((long)(secondsValue * 1e+07));
                                    }
                                    break;
                                }
                        }
                    }

                    // If the time unit is neither Seconds nor Timestamp, or no matching instance
                    // is found, this returns default(DateTime) rather than the observation start.
                    return result;
                }
            }

            // This is reached when no time series definition applies. The sample then takes the
            // observation start.
            return observationStart;
        }

        #endregion

        #region [ Helpers ]

        // The cached commands are bound to one connection, so they are rebuilt for each new one.
        private void ResetCommands() {
            // All thirteen command fields are cleared, so each Save or Update method rebuilds its
            // SQL text and parameters on its next call.
            _fileCommand = null;
            _fileUpdateCommand = null;
            _containerCommand = null;
            _dataSourceCommand = null;
            _channelDefinitioncommand = null;
            _seriesDefinitionCommand = null;
            _monitorSettingsCommand = null;
            _monitorSettingsUpdateCommand = null;
            _channelSettingCommand = null;
            _observationCommand = null;
            _observationUpdateCommand = null;
            _channelInstanceCommand = null;
            _seriesInstancecommand = null;
        }

        /// <summary>
        /// This is a case-insensitive replace, because String.Replace in this framework has no
        /// comparison option. For example, "Provider=mysql, x" with "MySql, " →
        /// "MySql.Data.MySqlClient, " gives "Provider=MySql.Data.MySqlClient, x".
        /// </summary>
        private static string ReplaceString(string str, string oldValue, string newValue, StringComparison comparison) {
            // The result is assembled in a StringBuilder from the unmatched stretches of the input
            // and the replacement text.
            var sb = new StringBuilder();

            int previousIndex = 0;
            // IndexOf with the given comparison finds the first match. When it returns -1, the
            // loop is skipped and the input is copied unchanged.
            int index = str.IndexOf(oldValue, comparison);

            while (index != -1) {
                // Append all characters until the found replacement.
                sb.Append(str.Substring(previousIndex, index - previousIndex));
                sb.Append(newValue);
                // The index moves past the matched text in the input, not in the output, so every
                // position refers to the input string.
                index += oldValue.Length;

                previousIndex = index;
                // The search resumes after the inserted match, so text produced by the replacement
                // is never searched again.
                index = str.IndexOf(oldValue, index, comparison);
            }

            // Append the rest of the characters from the string.
            sb.Append(str.Substring(previousIndex));

            // When there are no matches, the returned text equals the input.
            return sb.ToString();
        }

        #endregion

        #endregion
    }
}
