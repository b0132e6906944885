/*
 * Sends mail through the SMTP server named by the EmailSMTPServer and optional EmailSMTPPort
 * settings, from the EmailAddress setting, with the process's default network credentials.
 * SendMail formats an error report for the EmailRecipient list and suppresses a repeat of the same
 * source, function and message within 59 seconds. SendMailWithoutCheck sends any subject and body
 * without that check. Delivery failures come back as false with the reason in errMsg; only errors
 * outside the send block are logged and rethrown.
 */
namespace DraraLix.Service.Proxies
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Net;
    using System.Net.Mail;
    using DraraLix.Service.Resources;
    using Support;

    public static class EmailProxy
    {
        #region Fields

        /// <summary>
        /// Maps source\function\message to the time of its last successful send. It is static, so
        /// the throttle spans all callers in the process, and an entry is only replaced when the
        /// same key comes back after the window.
        /// </summary>
        private static readonly Dictionary<string, DateTime> mSentMails = new Dictionary<string, DateTime>();

        #endregion Fields

        #region Methods

        public static bool SendMail(string timestamp, string source, string function, string message, out string errMsg)
        {
            DateTime lastDate = new DateTime();
            string body = string.Empty;
            TimeSpan difference = new TimeSpan();
            MailMessage mailMessage = null;
            SmtpClient smtpClient = null;
            MailMessage mail = null;

            try
            {
                body = String.Format(ModuleStrings.messageEmailBodyError, timestamp, source, function, message);
                // Example: a report sent at t=0 and repeated at t=30 s gives 30 < 59 and is
                // refused; repeated at t=65 s, the old entry is removed and the mail goes out
                // again.
                if (mSentMails.TryGetValue(source + "\\" + function + "\\" + message, out lastDate))
                {
                    difference = DateTime.Now - lastDate;
                    if (difference.TotalSeconds < 59)
                    {
                        errMsg = ModuleStrings.messageEmailAlreadySent;
                        return false;
                    }
                    else
                    {
                        // The old entry must go before the Add below, since Dictionary.Add throws
                        // on an existing key and the inner catch would then report a failure for a
                        // mail already sent.
                        mSentMails.Remove(source + "\\" + function + "\\" + message);
                    }
                }

                try
                {
                    mail = new MailMessage();
                    mail.From = new MailAddress(ConfigurationManager.AppSettings.Get("EmailAddress"));
                    mail.Subject = ModuleStrings.messageEmailSubjectError;
                    mail.Body = body;
                    mailMessage = mail;
                    AddRecipients(mailMessage, ConfigurationManager.AppSettings.Get("EmailRecipient"));
                    smtpClient = new SmtpClient(ConfigurationManager.AppSettings.Get("EmailSMTPServer"));
                    // The default credentials are set below (Credentials = DefaultNetworkCredentials), which is what
                    // UseDefaultCredentials = true sets; Mono refuses that flag itself.
                    using (SmtpClient smtp = smtpClient)
                    {
                        // Without a configured port the SmtpClient keeps its default; a
                        // non-numeric value makes Int32.Parse throw, which the inner catch turns
                        // into false.
                        if (!String.IsNullOrEmpty(ConfigurationManager.AppSettings.Get("EmailSMTPPort")))
                        {
                            smtp.Port = Int32.Parse(ConfigurationManager.AppSettings.Get("EmailSMTPPort"));
                        }
                        smtp.Credentials = CredentialCache.DefaultNetworkCredentials;
                        smtp.Send(mailMessage);
                    }
                    // Recorded only after Send succeeds, so a failed attempt does not start the
                    // 59-second window and can be retried at once.
                    mSentMails.Add(source + "\\" + function + "\\" + message, DateTime.Now);
                    errMsg = String.Empty;

                    return true;
                }
                catch (Exception exception)
                {
                    // Bad addresses, port parsing and SMTP errors all end here as a false result
                    // rather than an exception.
                    errMsg = exception.Message;
                    return false;
                }
            }
            catch (Exception exception)
            {
                ExceptionLogger.DebugErrorStringToFile(exception, new object[] { timestamp, source, function, message, lastDate, body, difference, mailMessage, smtpClient, mail });
                throw;
            }
        }

        public static bool SendMailWithoutCheck(string emailAddress, string subject, string message, out string errMsg)
        {
            MailMessage mailMessage = null, mail = null;

            try
            {
                try
                {
                    mail = new MailMessage();
                    mail.From = new MailAddress(ConfigurationManager.AppSettings.Get("EmailAddress"));
                    mail.Subject = subject;
                    mail.Body = message;
                    mailMessage = mail;
                    AddRecipients(mailMessage, emailAddress);

                    // Send creates its own SmtpClient with the same settings as SendMail and
                    // passes its result and errMsg straight back.
                    return Send(mailMessage, out errMsg);
                }
                catch (Exception exception)
                {
                    errMsg = exception.Message;
                    return false;
                }
            }
            catch (Exception exception)
            {
                ExceptionLogger.DebugErrorStringToFile(exception, new object[] { emailAddress, subject, message, mailMessage, mail });
                throw;
            }
        }

        private static void AddRecipients(MailMessage message, string to)
        {
            string[] recipients = null;
            string recipient = null;

            try
            {
                // A semicolon-separated list is split with empty entries dropped, so
                // first;;second; adds two recipients; a string without a semicolon is added whole.
                // A null string throws at Contains.
                if (to.Contains(";"))
                {
                    recipients = to.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string recip in recipients)
                    {
                        recipient = recip;
                        message.To.Add(recipient);
                    }
                    return;
                }

                message.To.Add(to);
            }
            catch (Exception exception)
            {
                ExceptionLogger.DebugErrorStringToFile(exception, new object[] { message, to, recipients, recipient });
                throw;
            }
        }

        private static bool Send(MailMessage message, out string errMsg)
        {
            SmtpClient smtpClient = null;

            try
            {
                try
                {
                    // Each call creates its own client and the using block disposes it after the
                    // send, so no client is shared between calls.
                    smtpClient = new SmtpClient(ConfigurationManager.AppSettings.Get("EmailSMTPServer"));
                    // The default credentials are set below (Credentials = DefaultNetworkCredentials), which is what
                    // UseDefaultCredentials = true sets; Mono refuses that flag itself.
                    using (SmtpClient smtp = smtpClient)
                    {
                        if (!String.IsNullOrEmpty(ConfigurationManager.AppSettings.Get("EmailSMTPPort")))
                        {
                            smtp.Port = Int32.Parse(ConfigurationManager.AppSettings.Get("EmailSMTPPort"));
                        }
                        smtp.Credentials = CredentialCache.DefaultNetworkCredentials;
                        smtp.Send(message);
                        errMsg = "";
                    }
                }
                catch (Exception exception)
                {
                    errMsg = exception.Message;
                    return false;
                }

                // Reached only when Send returned without throwing; errMsg is then empty.
                return true;
            }
            catch (Exception exception)
            {
                ExceptionLogger.DebugErrorStringToFile(exception, new object[] { message, smtpClient });
                throw;
            }
        }

        #endregion Methods
    }
}
