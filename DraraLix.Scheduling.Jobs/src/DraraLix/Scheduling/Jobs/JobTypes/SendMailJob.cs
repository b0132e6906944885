using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Mail;
using Quartz;
using DraraLix.DataLayer.DataClasses;
using DraraLix.Scheduling.Jobs.Helpers;

namespace DraraLix.Scheduling.Jobs.JobTypes
{
    /// <summary>
    /// Send Mail Job <para/>
    /// <para><b>Used for....</b></para> mailing an exported report, queued by <see cref="ReportJob"/>:
    /// the job data hold the recipients (separated by semicolons) and the report's file. The sender
    /// and the SMTP server come from the scheduler service's appSettings (EmailAddress,
    /// EmailSMTPServer, EmailSMTPPort). -<seealso cref="Quartz.IJob"/>
    /// </summary>
    public class SendMailJob : IJob
    {
        #region Public Methods
        /// <summary>
        /// Executes <para/>
        /// sends the report to the recipients; a failure is logged, not thrown to the scheduler
        /// </summary>
        /// <param name="context">The current execution context</param>
        public virtual void Execute(IJobExecutionContext context)
        {
            try
            {
                string recipients = context.JobDetail.JobDataMap.GetString("Recipients");
                string reportPath = context.JobDetail.JobDataMap.GetString("ReportPath");

                using (var mail = new MailMessage())
                {
                    mail.From = new MailAddress(ConfigurationManager.AppSettings.Get("EmailAddress"));
                    foreach (var recipient in recipients.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                        mail.To.Add(recipient.Trim());
                    mail.Subject = Path.GetFileNameWithoutExtension(reportPath);
                    mail.Body = Path.GetFileName(reportPath);
                    mail.Attachments.Add(new Attachment(reportPath));

                    using (var smtp = new SmtpClient(ConfigurationManager.AppSettings.Get("EmailSMTPServer")))
                    {
                        if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings.Get("EmailSMTPPort")))
                            smtp.Port = int.Parse(ConfigurationManager.AppSettings.Get("EmailSMTPPort"));
                        smtp.Credentials = CredentialCache.DefaultNetworkCredentials;
                        smtp.Send(mail);
                    }
                }
            }
            catch (Exception ex)
            {
                while (ex.InnerException != null)
                    ex = ex.InnerException;

                Log.AddLogging("SendMailJob", LogLevel.FatalError, LogCategory.Communication,
                    Resources.ModuleStrings.messageUnableToSendMail, ex.Message);
            }
        }
        #endregion
    }
}
