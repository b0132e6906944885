/*
 * Publishes user-facing messages over a Prism event aggregator. Success, notification and error
 * texts are wrapped in their message types and published on the matching event. Exceptions become
 * either a readable list of entity validation errors or the innermost exception. Subscribers to
 * those events decide how to show them; these methods only build and publish. Every method logs a
 * failure with its arguments through ExceptionLogger and rethrows, so a publishing error is never
 * hidden from the caller.
 */
using App.Markers;
using Microsoft.Practices.Prism.PubSubEvents;
using DraraLix.Common.Events;
using DraraLix.Common.Messages;
using System;
using System.Data.Entity.Validation;
using System.Text;

namespace DraraLix.Common.Helpers
{
    /// <summary>
    /// This class provides common functionalitys for Helping of Sending different types of Messages
    /// </summary>
    public static class MessageSender
    {

        /// <summary>
        /// Sends the success operation with title and message
        /// </summary>
        /// <param name="ag">Менеджер событий</param>
        /// <param name="title">Заголовок</param>
        /// <param name="message">Сообщение</param>
        public static void SendSuccess(IEventAggregator ag, string title, string message)
        {
            // Created before the try so the catch always has a non-null message to pass to the
            // logger, even if GetEvent throws before the real message is built.
            SuccessMessage sm = new SuccessMessage();
            try
            {
                RaiseSuccessEvent rse = ag.GetEvent<RaiseSuccessEvent>();
                sm = new SuccessMessage()
                {
                    Message = message,
                    Title = title
                };
                rse.Publish(sm);
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex, ag, title, message, sm);
                throw;
            }
        }

        /// <summary>
        /// Send a Notification Message
        /// </summary>
        public static void SendNotification(IEventAggregator ag, string title, string message)
        {
            // Same pattern as SendSuccess, but the message goes out on RaiseNotifyEvent, so a
            // different set of subscribers receives it.
            NotifyMessage sm = new NotifyMessage();
            try
            {
                RaiseNotifyEvent rne = ag.GetEvent<RaiseNotifyEvent>();
                sm = new NotifyMessage()
                {
                    Message = message,
                    Title = title
                };
                rne.Publish(sm);
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex, ag, title, message, sm);
                throw;
            }
        }


        /// <summary>
        /// Sends a Error Operation
        /// </summary>
        public static void SendErrorMessage(IEventAggregator ag, string title, string message)
        {
            ErrorMessage m = new ErrorMessage();
            try
            {
                RaiseErrorMessage rem = ag.GetEvent<RaiseErrorMessage>();
                m = new ErrorMessage();
                m.Message = message;
                m.Title = title;
                rem.Publish(m);
            }
            catch (Exception ex)
            {

                ExceptionLogger.Log(ex, ag, title, message, m);
                throw;
            }
        }

        /// <summary>
        /// Sends the exception error
        /// </summary>
        public static void SendException(IEventAggregator ag, string title, Exception ex)
        {
            // All working state is declared outside the try so the catch can hand whatever was
            // reached to the logger; variables still null show how far processing got.
            DbEntityValidationException aValidException = null;
            StringBuilder sb = null;
            DbEntityValidationResult entValidResult = null;
            DbValidationError entValidError = null;
            ErrorMessage m = default(ErrorMessage);
            Exception ex2 = null;
            try
            {
                // Entity Framework validation failures carry their details in
                // EntityValidationErrors rather than in Message, so they are flattened into text.
                // Each error message of each invalid entity becomes one line under a header line.
                aValidException = ex as DbEntityValidationException;
                if (aValidException != null)
                {
                    sb = new StringBuilder();
                    sb.AppendLine("Exception message:");

                    foreach (DbEntityValidationResult entValidResult_loopVariable in aValidException.EntityValidationErrors)
                    {
                        entValidResult = entValidResult_loopVariable;

                        foreach (DbValidationError entValidError_loopVariable in entValidResult.ValidationErrors)
                        {
                            entValidError = entValidError_loopVariable;

                            sb.AppendLine(entValidError.ErrorMessage);
                        }
                    }
                    // Validation failures are published on the same RaiseErrorMessage event that
                    // SendErrorMessage uses, with the caller's title.
                    RaiseErrorMessage rem = ag.GetEvent<RaiseErrorMessage>();
                    m = new ErrorMessage();
                    m.Message = sb.ToString();
                    m.Title = title;
                    rem.Publish(m);
                }
                else
                {
                    // Walks to the innermost exception. For A wrapping B wrapping C, ex ends as C
                    // and only C is published on RaiseErrorException. The title is not used on
                    // this path.
                    ex2 = ex.InnerException;
                    while (ex2 != null)
                    {
                        ex = ex2;
                        ex2 = ex2.InnerException;
                    }

                    RaiseErrorException rev = ag.GetEvent<RaiseErrorException>();
                    rev.Publish(ex);
                }
            }
            catch (Exception ex3)
            {
                // By this point ex may already refer to the innermost exception rather than the
                // one passed in.
                ExceptionLogger.Log(ex3, ag, title, ex, aValidException, sb, entValidResult, entValidError, m, ex2);
                throw;
            }
        }
    }
}
