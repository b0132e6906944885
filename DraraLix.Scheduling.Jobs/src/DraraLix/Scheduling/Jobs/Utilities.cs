using System;
using System.Linq;
using System.Net.Mail;
using DraraLix.DataLayer.DataClasses;
using DraraLix.DataLayer.EfClasses;

namespace DraraLix.Scheduling.Jobs
{
    /// <summary>
    /// The Schedule view's data: the job store's context, each user's scheduler mail address and
    /// scheduler access right (kept as Parameters rows named after the login), e-mail checks.
    /// </summary>
    public static class Utilities
    {
        private const string MailAddressParameter = "SchedulerMailAddress.";
        private const string AccessRightParameter = "SchedulerAccessRight.";

        public static DraraLixDbContext CreateContext()
        {
            return new DraraLixDbContext();
        }

        /// <summary>
        /// The recipients the user scheduled with last time, or an empty string.
        /// </summary>
        public static string GetSchedulerMailAddress(string loginName)
        {
            using (var context = CreateContext())
            {
                var name = MailAddressParameter + loginName;
                var parameter = context.Parameters.FirstOrDefault(p => p.Name == name);
                return parameter == null ? "" : parameter.Value;
            }
        }

        public static void SaveSchedulerMailAddress(string loginName, string mailAddress)
        {
            SaveParameter(loginName, MailAddressParameter + loginName, mailAddress);
        }

        /// <summary>
        /// Records that the user schedules jobs.
        /// </summary>
        public static void CreateSchedulerAccessRight(string loginName)
        {
            SaveParameter(loginName, AccessRightParameter + loginName, bool.TrueString);
        }

        /// <summary>
        /// True for one plain e-mail address (no display name).
        /// </summary>
        public static bool IsEmailValid(string address)
        {
            try
            {
                return !string.IsNullOrEmpty(address) && new MailAddress(address).Address == address;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        private static void SaveParameter(string loginName, string name, string value)
        {
            using (var context = CreateContext())
            {
                var parameter = context.Parameters.FirstOrDefault(p => p.Name == name);
                if (parameter == null)
                {
                    parameter = new Parameter { Name = name };
                    context.Parameters.Add(parameter);
                }
                parameter.Value = value;
                parameter.LastEditor = loginName;
                parameter.LastEditDate = DateTime.Now;
                context.SaveChanges();
            }
        }
    }
}
