/*
 * Deletes recorded value history older than a given number of days. Start opens a connection,
 * checks that it is Connecting or Open, calls DeleteFromRecordedValuesHistory and closes the
 * connection, turning any failure into a false result. The delete step reads a list of rows and
 * runs one parameterized delete per row, using two integer keys from that row and a shared cutoff
 * time. It then runs one final delete bound only to the cutoff. JobCommandTimeout is read when the
 * delete command is prepared, so set it before Start.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace DraraLix.Jobs.Classes
{
    public class DeleteRecordedValuesHistory
    {
        /// <summary>
        /// Seconds given to CommandTimeout of the delete command; if left at 0, ADO.NET lets that
        /// command run without a time limit.
        /// </summary>
        private int jobCommandTimeout;
        private bool displayCounter;

        public DeleteRecordedValuesHistory()
        {
        }

        /// <summary>
        /// Each accessor wraps the field access in a try that logs any exception with this
        /// instance, plus the value for setters, and then rethrows.
        /// </summary>
        public int JobCommandTimeout
        {
            get
            {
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

        public bool DisplayCounter
        {
            get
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
        /// Returns false if the delete step reports failure or anything in the connect, delete or
        /// close sequence throws. A connection in neither accepted state skips the delete and still
        /// returns true.
        /// </summary>
        public bool Start(int olderThanDays)
        {
            bool flag = false;
            System.Data.OleDb.OleDbConnection connection = null;
            Exception exception = null;
            try
            {
                Core.Log.WriteLine(Core.StringLookup.iv(1));
                flag = true;
                try
                {
                    connection = Core.ConnectionFactory.Create();
                    Core.ConnectionPrep.Open(connection);
                    if ((Core.ConnectionInspector.GetState(connection) == ConnectionState.Connecting) || (Core.ConnectionInspector.GetState(connection) == ConnectionState.Open))
                    {
                        if (!this.DeleteFromRecordedValuesHistory(ref connection, olderThanDays))
                        {
                            Core.Log.WriteLine(Core.StringLookup.iv(84));
                            flag = false;
                        }
                        Core.ConnectionCloser.Close(connection);
                    }
                }
                catch (Exception exception1)
                {
                    exception = exception1;
                    Core.Log.WriteLine(Core.MessageFormatter.Concat(Core.StringLookup.iv(181), Core.ExceptionDetails.GetMessage(exception), Core.StringLookup.iv(258)));
                    flag = false;
                }
                return flag;
            }
            catch (Exception exception2)
            {
                Core.ExceptionLogger.LogStartFailure(exception2, this, olderThanDays, flag, connection, exception);
                throw;
            }
        }

        /// <summary>
        /// Returns true when both delete phases ran, and false when the listing query gave no
        /// reader or any statement threw. Exceptions inside the inner try are logged and swallowed,
        /// and the finally closes a reader left open on either path.
        /// </summary>
        private bool DeleteFromRecordedValuesHistory(ref System.Data.OleDb.OleDbConnection connection, int olderThanDays)
        {
            bool flag = false;
            OleDbCommand command = null;
            OleDbCommand command2 = null;
            OleDbDataReader reader = null;
            DateTime time = default(DateTime);
            int num = 0;
            OleDbParameter parameter = null;
            OleDbParameter parameter2 = null;
            OleDbParameter parameter3 = null;
            OleDbParameter parameter4 = null;
            Exception exception = null;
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
                        Core.Log.WriteLine(Core.StringLookup.iv(263));
                        // The cutoff is computed once, so every delete in this run uses the same
                        // moment. For olderThanDays 7 it is exactly 168 hours before now, and a
                        // negative count moves it into the future.
                        time = DateTime.Now.AddDays(-olderThanDays);
                        num = 0;
                        command.Connection = connection;
                        // Only the delete command gets the configured timeout; command2 keeps
                        // OleDbCommand's default.
                        command.CommandTimeout = this.JobCommandTimeout;
                        command2.Connection = connection;
                        command2.CommandText = Core.StringLookup.iv(421);
                        reader = command2.ExecuteReader();
                        if (reader != null)
                        {
                            // When the listing returns no rows, the per-row phase is skipped, but
                            // the final cutoff delete below still runs.
                            if (reader.HasRows)
                            {
                                // Parameters are added once before the loop, and only their values
                                // change per row. OleDb binds parameters by position, so the add
                                // order of the two integers and the timestamp has to match the
                                // statement's markers.
                                command.CommandText = Core.StringLookup.iv(589);
                                parameter = new OleDbParameter(Core.StringLookup.iv(795), OleDbType.Integer);
                                parameter.Direction = ParameterDirection.Input;
                                command.Parameters.Add(parameter);
                                parameter2 = new OleDbParameter(Core.StringLookup.iv(810), OleDbType.Integer);
                                parameter2.Direction = ParameterDirection.Input;
                                command.Parameters.Add(parameter2);
                                parameter3 = new OleDbParameter(Core.StringLookup.iv(825), OleDbType.DBTimeStamp);
                                parameter3.Direction = ParameterDirection.Input;
                                command.Parameters.Add(parameter3);
                                while (reader.Read())
                                {
                                    // Both integer values are copied from named columns of the
                                    // current reader row, so each row yields one delete scoped to
                                    // that pair and the cutoff.
                                    command.Parameters[Core.StringLookup.iv(795)].Value = reader[Core.StringLookup.iv(840)];
                                    command.Parameters[Core.StringLookup.iv(810)].Value = reader[Core.StringLookup.iv(857)];
                                    command.Parameters[Core.StringLookup.iv(825)].Value = time;
                                    // ExecuteNonQuery returns the number of rows it affected, so
                                    // num sums deletions across the listed rows; for three rows
                                    // deleting 4, 0 and 2, num is 6 before the final delete.
                                    num += command.ExecuteNonQuery();
                                }
                            }
                            // The reader is closed before the final statement runs. The earlier
                            // parameters are cleared so that the reused name added next does not
                            // clash with the one already present, leaving the final statement only
                            // the single timestamp value.
                            reader.Close();
                            command.Parameters.Clear();
                            command.CommandText = Core.StringLookup.iv(862);
                            parameter4 = new OleDbParameter(Core.StringLookup.iv(795), OleDbType.DBTimeStamp);
                            parameter4.Direction = ParameterDirection.Input;
                            command.Parameters.Add(parameter4);
                            command.Parameters[Core.StringLookup.iv(795)].Value = time;
                            num += command.ExecuteNonQuery();
                            Core.TraceWriter.WriteLine(Core.StringLookup.iv(992), num);
                        }
                        else
                        {
                            // A null reader is treated as failure and logged, and no delete runs.
                            Core.Log.WriteLine(Core.StringLookup.iv(1113));
                            flag = false;
                        }
                    }
                    catch (Exception exception1)
                    {
                        exception = exception1;
                        Core.Log.WriteLine(Core.MessageFormatter.Concat(Core.StringLookup.iv(1289), Core.ExceptionDetails.GetMessage(exception), Core.StringLookup.iv(258)));
                        flag = false;
                    }
                }
                finally
                {
                    // Runs after success and after a caught exception alike, so a reader still
                    // open after a failed row delete is closed here; the IsClosed check avoids
                    // closing it again after the normal path.
                    if (reader != null)
                    {
                        if (!reader.IsClosed)
                        {
                            reader.Close();
                        }
                    }
                }
                return flag;
            }
            catch (Exception exception2)
            {
                // Packs the arguments, flag, both commands, reader, cutoff, running count, all
                // four parameters and the caught inner exception into fourteen fixed slots for
                // ExceptionLogger before rethrowing.
                object[] parameters5 = new object[14];
                parameters5[0] = this;
                parameters5[1] = connection;
                parameters5[2] = olderThanDays;
                parameters5[3] = flag;
                parameters5[4] = command;
                parameters5[5] = command2;
                parameters5[6] = reader;
                parameters5[7] = time;
                parameters5[8] = num;
                parameters5[9] = parameter;
                parameters5[10] = parameter2;
                parameters5[11] = parameter3;
                parameters5[12] = parameter4;
                parameters5[13] = exception;
                Core.ExceptionLogger.LogFailure(exception2, parameters5);
                throw;
            }
        }
    }
}
