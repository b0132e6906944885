/*
 * Moves recorded values older than a cutoff into history over OLE DB, copying before deleting.
 * Start opens a connection and hands it to MoveToHistory, which stamps the run start time and
 * lists source and channel pairs. For each pair it copies the old rows one insert at a time and
 * then deletes them, before an unfiltered copy and a delete driven by a second listing. Every step
 * computes its cutoff from the shared runStart field, so all steps use the same moment. Failures
 * are logged and turned into false results that travel up to Start, and each method's outermost
 * catch passes its locals to the exception logger and rethrows.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;

namespace DraraLix.Jobs.Classes
{
    /// <summary>
    /// Copies recorded values older than the cutoff into history, then deletes them from recorded
    /// values. Each source and channel is handled first, then one pass with no channel filter.
    /// </summary>
    public class MoveRecordedValuesToHistory
    {
        /// <summary>
        /// Seconds applied to every copy and delete command; the two listing queries that drive the
        /// loops keep the provider default. A negative value makes the CommandTimeout setter throw,
        /// which the copy step catches and reports as false, so the whole run returns false.
        /// </summary>
        private int jobCommandTimeout;
        /// <summary>
        /// Starts false, so a caller that never sets it gets a run with no progress output, no
        /// per-row delay and no pauses.
        /// </summary>
        private bool displayCounter;
        /// <summary>
        /// Stamped once by MoveToHistory before any query runs, and read by the copy and delete
        /// helpers to derive their cutoff. Calling those helpers before it is set would subtract
        /// days from DateTime.MinValue, which throws for any positive day count.
        /// </summary>
        private DateTime runStart;

        /// <summary>
        /// Nothing is set up here; the fields start at zero, false and default(DateTime), so
        /// JobCommandTimeout and DisplayCounter should be set before Start.
        /// </summary>
        public MoveRecordedValuesToHistory()
        {
        }

        /// <summary>
        /// The getter is private, so only this class reads the timeout; zero means no limit under
        /// OLE DB.
        /// </summary>
        public int JobCommandTimeout
        {
            private get
            {
                // The catch hands any failure and this instance to the shared exception logger and
                // rethrows, so callers see the original exception; every accessor in this class
                // follows the same pattern.
                try
                {
                    return this.jobCommandTimeout;
                }
                catch (Exception exception)
                {
                    Core.ExceptionLogger.LogFailure(exception, this);
                    throw;
                }
            }
            // The value is stored as is with no range check; it is checked only when a command
            // receives it.
            set
            {
                try
                {
                    this.jobCommandTimeout = value;
                }
                catch (Exception exception)
                {
                    Core.ExceptionLogger.LogSetterFailure(exception, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Turns on progress output, debug tracing and a pause after each channel, and slows each
        /// copied row; keep it off for unattended runs.
        /// </summary>
        public bool DisplayCounter
        {
            private get
            {
                try
                {
                    return this.displayCounter;
                }
                catch (Exception exception)
                {
                    Core.ExceptionLogger.LogFailure(exception, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.displayCounter = value;
                }
                catch (Exception exception)
                {
                    Core.ExceptionLogger.LogSetterFailure(exception, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns false when the move reports failure or anything throws while connecting or
        /// moving. If the state check fails, nothing runs, the connection is not closed and true is
        /// returned.
        /// </summary>
        public bool Start(int olderThanDays)
        {
            bool flag = false;
            System.Data.OleDb.OleDbConnection connection = null;
            Exception exception = null;
            try
            {
                Core.Log.WriteLine(Core.StringLookup.iv(1362));
                // Set to true before any work, so only a logged failure below can turn it false.
                flag = true;
                try
                {
                    connection = Core.ConnectionFactory.Create();
                    Core.ConnectionPrep.Open(connection);
                    if ((Core.ConnectionInspector.GetState(connection) == ConnectionState.Connecting) || (Core.ConnectionInspector.GetState(connection) == ConnectionState.Open))
                    {
                        // A false result still reaches the close call below, but an exception
                        // thrown out of MoveToHistory jumps to the catch and leaves the connection
                        // unclosed.
                        if (!this.MoveToHistory(ref connection, olderThanDays))
                        {
                            Core.Log.WriteLine(Core.StringLookup.iv(1445));
                            flag = false;
                        }
                        Core.ConnectionCloser.Close(connection);
                    }
                }
                catch (Exception exception1)
                {
                    exception = exception1;
                    Core.Log.WriteLine(Core.MessageFormatter.Concat(Core.StringLookup.iv(1540), Core.ExceptionDetails.GetMessage(exception), Core.StringLookup.iv(258)));
                    flag = false;
                }
                return flag;
            }
            catch (Exception exception2)
            {
                // Only faults from the first log line or from the inner catch's own logging reach
                // here, because the inner catch absorbs everything from connecting and moving.
                Core.ExceptionLogger.LogStartFailure(exception2, this, olderThanDays, flag, connection, exception);
                throw;
            }
        }

        /// <summary>
        /// The order copy, then delete, matters: a channel's rows are deleted only after all its
        /// old rows were copied. Any failure returns false at once and skips later channels and the
        /// final pass.
        /// </summary>
        private bool MoveToHistory(ref System.Data.OleDb.OleDbConnection connection, int olderThanDays)
        {
            OleDbCommand command = null;
            OleDbDataReader reader = null;
            int num = 0;
            Exception exception = null;
            try
            {
                command = new OleDbCommand();
                reader = null;
                num = 0;
                // Must be set before any helper runs, because all of them derive their cutoff from
                // it. With 7 days and a start at 08:00 on the 15th, every copy and delete uses
                // 08:00 on the 8th.
                this.runStart = DateTime.Now;
                try
                {
                    Core.Log.WriteLine(Core.StringLookup.iv(1617));
                    command.Connection = connection;
                    // Each row of this listing must carry the two id columns read below; they pass
                    // through Convert.ToInt32, so any numeric column type the provider returns is
                    // accepted.
                    command.CommandText = Core.StringLookup.iv(1738);
                    // This reader stays open while the per-channel steps issue their own commands
                    // on the same connection. That only works if the provider allows several
                    // active result sets.
                    reader = command.ExecuteReader();
                    if (reader != null)
                    {
                        // An empty listing, or a null reader, skips straight to the unfiltered
                        // pass below, so old rows are still copied and deleted.
                        if (reader.HasRows)
                        {
                            // Each row is copied and then deleted before the next row is read, so
                            // a failure part way leaves earlier channels fully moved and the
                            // current channel possibly half copied with nothing of it deleted yet.
                            while (reader.Read())
                            {
                                if (this.DisplayCounter)
                                {
                                    Core.DebugTracer.WriteLine(Core.StringLookup.iv(1876), reader[Core.StringLookup.iv(840)], reader[Core.StringLookup.iv(857)]);
                                }
                                // The listing's source and channel values are converted to int. A
                                // DBNull value makes the conversion throw, which the catch below
                                // turns into false.
                                if (!this.CopyToHistoryPerChannel(ref connection, olderThanDays, Convert.ToInt32(reader[Core.StringLookup.iv(840)]), Convert.ToInt32(reader[Core.StringLookup.iv(857)]), ref num))
                                {
                                    // Returning here still runs the finally block below, which
                                    // closes the listing reader.
                                    return false;
                                }
                                if (this.DisplayCounter)
                                {
                                    Core.ProgressReporter.WriteLine(Core.StringLookup.iv(1953));
                                }
                                // A delete that finds nothing still returns true; only an
                                // exception makes it fail.
                                if (!this.DeleteFromRecordedValuesPerChannel(ref connection, olderThanDays, Convert.ToInt32(reader[Core.StringLookup.iv(840)]), Convert.ToInt32(reader[Core.StringLookup.iv(857)])))
                                {
                                    // When this fails, the channel's rows now exist both in
                                    // history and in recorded values, since its copy already
                                    // succeeded.
                                    return false;
                                }
                                if (this.DisplayCounter)
                                {
                                    Core.DebugPauser.Pause();
                                }
                            }
                        }
                    }
                    if (this.DisplayCounter)
                    {
                        Core.Log.WriteLine(Core.StringLookup.iv(1990));
                    }
                    // Zero for both source and channel means no channel filter. It copies whatever
                    // old rows the per-channel passes did not cover.
                    if (!this.CopyToHistoryPerChannel(ref connection, olderThanDays, 0, 0, ref num))
                    {
                        return false;
                    }
                    if (this.DisplayCounter)
                    {
                        Core.DebugPauser.Pause();
                    }
                    // The unfiltered delete runs last, after every copy, so no old row is removed
                    // before it reaches history.
                    if (!this.DeleteFromRecordedValues(ref connection, olderThanDays))
                    {
                        return false;
                    }
                    // Reached only when every per-channel step, the unfiltered copy and the final
                    // delete all reported success.
                    return true;
                }
                catch (Exception exception2)
                {
                    exception = exception2;
                    // Logs the error and returns false instead of rethrowing, so the outer catch
                    // sees only faults from setup or from the finally block.
                    Core.Log.WriteLine(Core.MessageFormatter.Concat(Core.StringLookup.iv(2097), Core.ExceptionDetails.GetMessage(exception), Core.StringLookup.iv(2132)));
                    return false;
                }
                finally
                {
                    // Needed because the early returns above leave the listing reader open;
                    // nothing else in this method closes it.
                    if (reader != null)
                    {
                        if (!reader.IsClosed)
                        {
                            reader.Close();
                        }
                    }
                }
            }
            catch (Exception exception3)
            {
                // Reached only if creating the command, the logging in the catch or closing the
                // reader throws; the rethrow lands in Start's inner catch, which logs it and
                // returns false.
                Core.ExceptionLogger.LogStepFailure(exception3, this, connection, olderThanDays, command, reader, num, exception);
                throw;
            }
        }

        /// <summary>
        /// Copies old rows, one insert per row, and fails when an insert does not affect exactly
        /// one row. moveCounter is shared across all calls so progress counts up over the whole
        /// run.
        /// </summary>
        private bool CopyToHistoryPerChannel(ref System.Data.OleDb.OleDbConnection connection, int olderThanDays, int sourceId, int channelId, ref int moveCounter)
        {
            // Becomes true before any work; the two inner catches clear it, while the row-count
            // check returns false directly instead.
            bool flag = false;
            OleDbCommand command = null;
            OleDbCommand command2 = null;
            OleDbDataReader reader = null;
            DateTime time = default(DateTime);
            StringBuilder builder = null;
            OleDbParameter parameter = null;
            OleDbParameter parameter2 = null;
            int num = 0;
            OleDbParameter parameter3 = null;
            OleDbParameter parameter4 = null;
            OleDbParameter parameter5 = null;
            OleDbParameter parameter6 = null;
            OleDbParameter parameter7 = null;
            OleDbParameter parameter8 = null;
            OleDbParameter parameter9 = null;
            OleDbParameter parameter10 = null;
            Exception exception = null;
            OleDbParameter parameter11 = null;
            Exception exception2 = null;
            try
            {
                flag = true;
                command = new OleDbCommand();
                command2 = new OleDbCommand();
                reader = null;
                try
                {
                    try
                    {
                        // The cutoff uses the moment taken once at the start of the run, so it
                        // matches the delete's cutoff.
                        time = this.runStart.AddDays(-olderThanDays);
                        command.Connection = connection;
                        command.CommandTimeout = this.JobCommandTimeout;
                        // The cutoff parameter is always added first, so in the unfiltered pass it
                        // is the only parameter, and in the filtered pass it binds to the first
                        // placeholder ahead of source and channel.
                        parameter11 = new OleDbParameter(Core.StringLookup.iv(795), OleDbType.DBTimeStamp);
                        parameter11.Direction = ParameterDirection.Input;
                        parameter11.Value = time;
                        command.Parameters.Add(parameter11);
                        command2.Connection = connection;
                        command2.CommandTimeout = this.JobCommandTimeout;
                        builder = new StringBuilder(Core.StringLookup.iv(2135));
                        // The filter applies only when both ids are nonzero. A real channel with
                        // either id zero is treated like the unfiltered pass.
                        if ((sourceId != 0) && (channelId != 0))
                        {
                            // For example, sourceId 3 and channelId 5 append the filter and bind 3
                            // and 5 after the cutoff, while the call with 0 and 0 from
                            // MoveToHistory runs the base query with the cutoff alone.
                            builder = builder.Append(Core.StringLookup.iv(2845));
                            parameter = new OleDbParameter(Core.StringLookup.iv(810), OleDbType.Integer);
                            parameter.Direction = ParameterDirection.Input;
                            parameter.Value = sourceId;
                            command.Parameters.Add(parameter);
                            parameter2 = new OleDbParameter(Core.StringLookup.iv(825), OleDbType.Integer);
                            parameter2.Direction = ParameterDirection.Input;
                            parameter2.Value = channelId;
                            command.Parameters.Add(parameter2);
                        }
                        // The filter text is appended to the base query, so the parameters must be
                        // added in the same order as the placeholders, because OLE DB binds them
                        // by position.
                        command.CommandText = builder.ToString();
                        // While this reader is open, the insert command below runs on the same
                        // connection, and MoveToHistory's listing reader is still open too, so two
                        // readers and an insert share one connection at that point.
                        reader = command.ExecuteReader();
                        if (this.DisplayCounter)
                        {
                            // Printed whether or not the query returned any rows.
                            Core.ProgressReporter.WriteLine(Core.StringLookup.iv(2936));
                        }
                        // No rows, or a null reader, leaves the result true, so a channel with
                        // nothing old counts as copied.
                        if ((reader != null) && reader.HasRows)
                        {
                            try
                            {
                                // The insert reuses the select's parameter names but with a
                                // timestamp in first place; each command has its own collection,
                                // so the shared names do not link the two commands.
                                command2.CommandText = Core.StringLookup.iv(2971);
                                parameter3 = new OleDbParameter(Core.StringLookup.iv(795), OleDbType.DBTimeStamp);
                                parameter3.Direction = ParameterDirection.Input;
                                command2.Parameters.Add(parameter3);
                                parameter4 = new OleDbParameter(Core.StringLookup.iv(810), OleDbType.Integer);
                                parameter4.Direction = ParameterDirection.Input;
                                command2.Parameters.Add(parameter4);
                                parameter5 = new OleDbParameter(Core.StringLookup.iv(825), OleDbType.Integer);
                                parameter5.Direction = ParameterDirection.Input;
                                command2.Parameters.Add(parameter5);
                                // The text columns are sent as VarChar with length 50; longer
                                // values may be cut short or fail.
                                parameter6 = new OleDbParameter(Core.StringLookup.iv(3269), OleDbType.VarChar, 50);
                                parameter6.Direction = ParameterDirection.Input;
                                command2.Parameters.Add(parameter6);
                                parameter7 = new OleDbParameter(Core.StringLookup.iv(3284), OleDbType.VarChar, 50);
                                parameter7.Direction = ParameterDirection.Input;
                                command2.Parameters.Add(parameter7);
                                parameter8 = new OleDbParameter(Core.StringLookup.iv(3299), OleDbType.VarChar, 50);
                                parameter8.Direction = ParameterDirection.Input;
                                command2.Parameters.Add(parameter8);
                                parameter9 = new OleDbParameter(Core.StringLookup.iv(3314), OleDbType.VarChar, 50);
                                parameter9.Direction = ParameterDirection.Input;
                                command2.Parameters.Add(parameter9);
                                parameter10 = new OleDbParameter(Core.StringLookup.iv(3329), OleDbType.VarChar, 50);
                                parameter10.Direction = ParameterDirection.Input;
                                command2.Parameters.Add(parameter10);
                                // Parameters are created once before the loop and only their
                                // values change per row. Values come straight from the reader
                                // without conversion, so a DBNull column is sent as a database
                                // null.
                                while (reader.Read())
                                {
                                    command2.Parameters[Core.StringLookup.iv(795)].Value = reader[Core.StringLookup.iv(3344)];
                                    command2.Parameters[Core.StringLookup.iv(810)].Value = reader[Core.StringLookup.iv(840)];
                                    command2.Parameters[Core.StringLookup.iv(825)].Value = reader[Core.StringLookup.iv(3363)];
                                    command2.Parameters[Core.StringLookup.iv(3269)].Value = reader[Core.StringLookup.iv(3382)];
                                    command2.Parameters[Core.StringLookup.iv(3284)].Value = reader[Core.StringLookup.iv(3391)];
                                    command2.Parameters[Core.StringLookup.iv(3299)].Value = reader[Core.StringLookup.iv(3402)];
                                    command2.Parameters[Core.StringLookup.iv(3314)].Value = reader[Core.StringLookup.iv(3423)];
                                    command2.Parameters[Core.StringLookup.iv(3329)].Value = reader[Core.StringLookup.iv(3442)];
                                    // Holds only the latest insert's count, not a running total;
                                    // moveCounter is the running total.
                                    num = command2.ExecuteNonQuery();
                                    // Anything other than exactly one affected row stops the copy.
                                    // Rows already inserted stay in history, because there is no
                                    // transaction.
                                    if (num != 1)
                                    {
                                        Core.Log.WriteLine(Core.StringLookup.iv(3463));
                                        // Returning from inside the loop still closes the reader
                                        // through the finally block below.
                                        return false;
                                    }
                                    if (this.DisplayCounter)
                                    {
                                        // The counter only advances when progress display is on,
                                        // so it stays zero otherwise.
                                        moveCounter += 1;
                                        // This deliberate delay on every row makes a
                                        // progress-enabled run much slower on large tables.
                                        Core.ProgressDelay.Sleep(23);
                                        Core.ProgressReporter.WriteLine(Core.CounterFormatter.Format(ref moveCounter));
                                    }
                                }
                            }
                            catch (Exception exception3)
                            {
                                exception = exception3;
                                Core.Log.WriteLine(Core.MessageFormatter.Concat(Core.StringLookup.iv(3574), Core.ExceptionDetails.GetMessage(exception), Core.StringLookup.iv(2132)));
                                // An insert error sets the result to false but does not stop the
                                // inner loop from ending normally.
                                flag = false;
                            }
                        }
                    }
                    catch (Exception exception4)
                    {
                        exception2 = exception4;
                        Core.Log.WriteLine(Core.MessageFormatter.Concat(Core.StringLookup.iv(3574), Core.ExceptionDetails.GetMessage(exception2), Core.StringLookup.iv(2132)));
                        flag = false;
                    }
                }
                finally
                {
                    if (reader != null)
                    {
                        if (!reader.IsClosed)
                        {
                            reader.Close();
                        }
                    }
                }
                // True means every selected row was inserted with a count of exactly one; false
                // comes from the count check, a thrown insert or a failed select.
                return flag;
            }
            catch (Exception exception5)
            {
                // Collects the arguments and every local into one array so the logger receives the
                // method's whole state at the moment of failure.
                object[] parameters13 = new object[26];
                parameters13[0] = this;
                parameters13[1] = connection;
                parameters13[2] = olderThanDays;
                parameters13[3] = sourceId;
                parameters13[4] = channelId;
                parameters13[5] = moveCounter;
                parameters13[6] = flag;
                parameters13[7] = command;
                parameters13[8] = command2;
                parameters13[9] = reader;
                parameters13[10] = time;
                parameters13[11] = builder;
                parameters13[12] = parameter;
                parameters13[13] = parameter2;
                parameters13[14] = num;
                parameters13[15] = parameter3;
                parameters13[16] = parameter4;
                parameters13[17] = parameter5;
                parameters13[18] = parameter6;
                parameters13[19] = parameter7;
                parameters13[20] = parameter8;
                parameters13[21] = parameter9;
                parameters13[22] = parameter10;
                parameters13[23] = exception;
                parameters13[24] = parameter11;
                parameters13[25] = exception2;
                Core.ExceptionLogger.LogFailure(exception5, parameters13);
                // The rethrow lands in MoveToHistory's inner catch, which logs it and returns
                // false for the whole run.
                throw;
            }
        }

        /// <summary>
        /// Deletes one channel's recorded values older than the cutoff. The parameters are added in
        /// positional order: source, channel, then cutoff.
        /// </summary>
        private bool DeleteFromRecordedValuesPerChannel(ref System.Data.OleDb.OleDbConnection connection, int olderThanDays, int sourceId, int channelId)
        {
            bool flag = false;
            OleDbCommand command = null;
            DateTime time = default(DateTime);
            OleDbParameter parameter = null;
            OleDbParameter parameter2 = null;
            OleDbParameter parameter3 = null;
            Exception exception = null;
            try
            {
                flag = true;
                command = new OleDbCommand();
                try
                {
                    // Derived from runStart like the copy that just ran for this channel, so both
                    // use the identical cutoff moment.
                    time = this.runStart.AddDays(-olderThanDays);
                    command.Connection = connection;
                    command.CommandTimeout = this.JobCommandTimeout;
                    // The same statement text is used by DeleteFromRecordedValues, which binds the
                    // same three parameters for each row of its own listing.
                    command.CommandText = Core.StringLookup.iv(3629);
                    // The first parameter here is an integer, while the copy step's parameter with
                    // the same name is a timestamp; each command has its own collection, so only
                    // the order in which they are added decides which placeholder each one fills.
                    parameter = new OleDbParameter(Core.StringLookup.iv(795), OleDbType.Integer);
                    parameter.Direction = ParameterDirection.Input;
                    parameter.Value = sourceId;
                    command.Parameters.Add(parameter);
                    parameter2 = new OleDbParameter(Core.StringLookup.iv(810), OleDbType.Integer);
                    parameter2.Direction = ParameterDirection.Input;
                    parameter2.Value = channelId;
                    command.Parameters.Add(parameter2);
                    parameter3 = new OleDbParameter(Core.StringLookup.iv(825), OleDbType.DBTimeStamp);
                    parameter3.Direction = ParameterDirection.Input;
                    parameter3.Value = time;
                    command.Parameters.Add(parameter3);
                    // The affected-row count is ignored, so deleting nothing still counts as
                    // success.
                    command.ExecuteNonQuery();
                }
                catch (Exception exception1)
                {
                    exception = exception1;
                    Core.Log.WriteLine(Core.MessageFormatter.Concat(Core.StringLookup.iv(3821), Core.ExceptionDetails.GetMessage(exception), Core.StringLookup.iv(258)));
                    flag = false;
                }
                return flag;
            }
            catch (Exception exception2)
            {
                object[] parameters4 = new object[12];
                parameters4[0] = this;
                parameters4[1] = connection;
                parameters4[2] = olderThanDays;
                parameters4[3] = sourceId;
                parameters4[4] = channelId;
                parameters4[5] = flag;
                parameters4[6] = command;
                parameters4[7] = time;
                parameters4[8] = parameter;
                parameters4[9] = parameter2;
                parameters4[10] = parameter3;
                parameters4[11] = exception;
                Core.ExceptionLogger.LogFailure(exception2, parameters4);
                // The rethrow lands in MoveToHistory's inner catch, which returns false.
                throw;
            }
        }

        /// <summary>
        /// Runs the per-channel delete statement for each row returned by the listing query. Each
        /// row gets a new command, and the second id comes from a different column than the one the
        /// copy step used.
        /// </summary>
        private bool DeleteFromRecordedValues(ref System.Data.OleDb.OleDbConnection connection, int olderThanDays)
        {
            bool flag = false;
            OleDbCommand command = null;
            OleDbDataReader reader = null;
            DateTime time = default(DateTime);
            OleDbCommand command2 = null;
            OleDbCommand command3 = null;
            OleDbParameter parameter = null;
            OleDbParameter parameter2 = null;
            OleDbParameter parameter3 = null;
            Exception exception = null;
            try
            {
                flag = true;
                command = new OleDbCommand();
                reader = null;
                try
                {
                    try
                    {
                        Core.Log.WriteLine(Core.StringLookup.iv(3900));
                        // Derived from runStart, so this final delete uses the same cutoff as
                        // every copy that came before it.
                        time = this.runStart.AddDays(-olderThanDays);
                        command.Connection = connection;
                        // A second listing, not the one MoveToHistory loops over, drives this
                        // delete; this query gets no command timeout, unlike the deletes it
                        // starts.
                        command.CommandText = Core.StringLookup.iv(4044);
                        reader = command.ExecuteReader();
                        if (reader != null)
                        {
                            if (reader.HasRows)
                            {
                                while (reader.Read())
                                {
                                    // A new command per row means parameters are built from
                                    // scratch each time, unlike the copy step, which reuses one
                                    // set.
                                    command3 = new OleDbCommand();
                                    command3.Connection = connection;
                                    command3.CommandTimeout = this.JobCommandTimeout;
                                    command3.CommandText = Core.StringLookup.iv(3629);
                                    command2 = command3;
                                    parameter = new OleDbParameter(Core.StringLookup.iv(795), OleDbType.Integer);
                                    parameter.Direction = ParameterDirection.Input;
                                    // Values go from the reader unconverted, so a DBNull id is
                                    // sent as a null parameter instead of throwing as the
                                    // conversion in MoveToHistory's loop does.
                                    parameter.Value = reader[Core.StringLookup.iv(840)];
                                    command2.Parameters.Add(parameter);
                                    parameter2 = new OleDbParameter(Core.StringLookup.iv(810), OleDbType.Integer);
                                    parameter2.Direction = ParameterDirection.Input;
                                    parameter2.Value = reader[Core.StringLookup.iv(3363)];
                                    command2.Parameters.Add(parameter2);
                                    parameter3 = new OleDbParameter(Core.StringLookup.iv(825), OleDbType.DBTimeStamp);
                                    parameter3.Direction = ParameterDirection.Input;
                                    parameter3.Value = time;
                                    command2.Parameters.Add(parameter3);
                                    // The row count is ignored. An exception from any row ends the
                                    // loop, and deletes already run for earlier rows stay done,
                                    // because there is no transaction.
                                    command2.ExecuteNonQuery();
                                }
                            }
                            // Closed here so the finally block sees an already closed reader and
                            // skips the second close.
                            reader.Close();
                        }
                    }
                    catch (Exception exception1)
                    {
                        exception = exception1;
                        Core.Log.WriteLine(Core.MessageFormatter.Concat(Core.StringLookup.iv(4246), Core.ExceptionDetails.GetMessage(exception), Core.StringLookup.iv(258)));
                        flag = false;
                    }
                }
                finally
                {
                    if (reader != null)
                    {
                        if (!reader.IsClosed)
                        {
                            reader.Close();
                        }
                    }
                }
                // Also true when the listing is null or empty, since nothing then clears the
                // result.
                return flag;
            }
            catch (Exception exception3)
            {
                object[] parameters4 = new object[13];
                parameters4[0] = this;
                parameters4[1] = connection;
                parameters4[2] = olderThanDays;
                parameters4[3] = flag;
                parameters4[4] = command;
                parameters4[5] = reader;
                parameters4[6] = time;
                parameters4[7] = command2;
                parameters4[8] = command3;
                parameters4[9] = parameter;
                parameters4[10] = parameter2;
                parameters4[11] = parameter3;
                parameters4[12] = exception;
                Core.ExceptionLogger.LogFailure(exception3, parameters4);
                // The rethrow lands in MoveToHistory's inner catch, which turns it into a false
                // result for the run.
                throw;
            }
        }
    }
}
