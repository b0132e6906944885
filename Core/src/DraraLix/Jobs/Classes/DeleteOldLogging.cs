/*
 * Deletes logging records older than a given number of days. Start opens a connection from
 * ConnectionFactory and calls DeleteLogging only when the connection state is Connecting or Open;
 * DeleteLogging runs one formatted delete statement, and Start then closes the connection. Both
 * methods log and swallow errors inside their inner try and report failure through a false result.
 * Their outer catch hands the local values to ExceptionLogger and rethrows.
 */
using System;
using System.Data;
using System.Data.OleDb;

namespace DraraLix.Jobs.Classes
{
    public class DeleteOldLogging
    {
        public DeleteOldLogging()
        {
        }

        /// <summary>
        /// Returns true when the delete succeeded, or when it was skipped because the connection
        /// was in neither accepted state. Returns false when DeleteLogging fails or when opening or
        /// deleting throws.
        /// </summary>
        public bool Start(int olderThanDays)
        {
            bool flag = false;
            System.Data.OleDb.OleDbConnection connection = null;
            Exception exception = null;
            try
            {
                Core.Log.WriteLine(Core.StringLookup.iv(4305));
                flag = true;
                try
                {
                    connection = Core.ConnectionFactory.Create();
                    Core.ConnectionPrep.Open(connection);
                    if ((Core.ConnectionInspector.GetState(connection) == ConnectionState.Connecting) || (Core.ConnectionInspector.GetState(connection) == ConnectionState.Open))
                    {
                        if (!this.DeleteLogging(ref connection, olderThanDays))
                        {
                            Core.Log.WriteLine(Core.StringLookup.iv(4366));
                            flag = false;
                        }
                        Core.ConnectionCloser.Close(connection);
                    }
                }
                catch (Exception exception1)
                {
                    exception = exception1;
                    Core.Log.WriteLine(Core.MessageFormatter.Concat(Core.StringLookup.iv(4439), Core.ExceptionDetails.GetMessage(exception), Core.StringLookup.iv(258)));
                    flag = false;
                }
                return flag;
            }
            catch (Exception exception2)
            {
                // Reached only if code inside the outer try, such as the logging in the inner
                // catch, throws; the exception is logged with the arguments and locals, then
                // rethrown unchanged.
                Core.ExceptionLogger.LogStartFailure(exception2, this, olderThanDays, flag, connection, exception);
                throw;
            }
        }

        private bool DeleteLogging(ref System.Data.OleDb.OleDbConnection connection, int olderThanDays)
        {
            bool flag = false;
            OleDbCommand command = null;
            int num = 0;
            Exception exception = null;
            try
            {
                flag = true;
                command = new OleDbCommand();
                try
                {
                    Core.Log.WriteLine(Core.StringLookup.iv(4494));
                    command.Connection = connection;
                    // Gives the delete up to 300 seconds; a timeout throws, is caught below and
                    // makes the result false.
                    command.CommandTimeout = 300;
                    command.CommandText = Core.DayCountFormatter.Format(Core.StringLookup.iv(4593), olderThanDays);
                    // DayCountFormatter places the day count into the statement text instead of
                    // binding it as a parameter; the number of affected rows is traced afterwards.
                    num = command.ExecuteNonQuery();
                    Core.TraceWriter.WriteLine(Core.StringLookup.iv(4733), num);
                }
                catch (Exception exception1)
                {
                    exception = exception1;
                    Core.Log.WriteLine(Core.MessageFormatter.Concat(Core.StringLookup.iv(4832), Core.ExceptionDetails.GetMessage(exception), Core.StringLookup.iv(2132)));
                    flag = false;
                }
                return flag;
            }
            catch (Exception exception2)
            {
                Core.ExceptionLogger.LogStepFailure(exception2, this, connection, olderThanDays, flag, command, num, exception);
                throw;
            }
        }
    }
}
