/*
 * Writes one log row per call through its own database context and saves it at once. A failure is
 * shown to the user instead of being thrown, so logging never interrupts the caller.
 */
using DraraLix.Common.Helpers;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;
using System;

namespace DraraLix.Scheduling.Jobs.Helpers
{
    public class Log
    {
        #region Methods

        public static void AddLogging(
            string psSource,
            LogLevel pLevel,
            LogCategory pCategory,
            string psFunction,
            string psMessage)
        {
            DraraLixDbContext impl = null;
            LogItem lt_item = null;

            try
            {
                impl = new DraraLixDbContext();

                lt_item = new LogItem();
                lt_item.Class = psSource;
                // The timestamp is the local clock time at the moment the row is built.
                lt_item.Timestamp = DateTime.Now;
                lt_item.Level = pLevel;
                lt_item.Category = pCategory;
                lt_item.Function = psFunction;
                lt_item.Message = psMessage;

                impl.Logging.Add(lt_item);
                impl.SaveChanges();
            }
            catch (Exception ex)
            {
                // Walks to the innermost exception so the message shown is the deepest cause
                // rather than a wrapper.
                Exception _e = ex;

                while (_e.InnerException != null)
                    _e = _e.InnerException;

                MessageHelper.ShowExecutionSystemError(_e);
            }
            finally
            {
                // The context is disposed whether or not the save succeeded.
                if (impl != null)
                    impl.Dispose();
            }
        }
        #endregion
    }
}
