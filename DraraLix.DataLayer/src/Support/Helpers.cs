using System;
using System.Data.Entity.Migrations;
using DraraLix.DataLayer.DataClasses;

namespace DraraLix.DataLayer
{
    /// <summary>
    /// String checks the entities call on their values.
    /// </summary>
    internal static class StringExtensions
    {
        internal static bool IsNullOrWhiteSpace(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        internal static bool IsNullOrEmptyOrWhiteSpace(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        internal static string ToNonNullString(this string value)
        {
            return value ?? string.Empty;
        }
    }

    internal static class CommonFunctions
    {
        /// <summary>
        /// True when the text holds more than white space.
        /// </summary>
        internal static bool ContainsText(string text)
        {
            return !string.IsNullOrWhiteSpace(text);
        }
    }

    internal static class Bit
    {
        /// <summary>
        /// The threshold of an alarm as its channel reads it: the alarm's value.
        /// </summary>
        internal static double BitwiseDecoding(Alarm alarm)
        {
            return alarm.Value;
        }
    }

    internal static class ObjectBuilder
    {
        /// <summary>
        /// The time of a recorded value as the report datasets show it.
        /// </summary>
        internal static string GetTimestampStr(RecordedValue recordedValue)
        {
            return recordedValue.Timestamp.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }

    internal static class SQLiteDrop
    {
        /// <summary>
        /// SQLite cannot drop columns in place; it is not one of the <see cref="EfClasses.DatabaseType"/>
        /// providers, so there is nothing to rebuild before the drops.
        /// </summary>
        internal static void ModifyTables(DbMigration migration)
        {
        }
    }

    internal static class UserInfo
    {
        /// <summary>
        /// The user the changes are saved under: the Windows account running the program.
        /// </summary>
        internal static string CurrentUserID
        {
            get { return Environment.UserName; }
        }
    }
}
