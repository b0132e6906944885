using System;
using DraraLix.DataLayer.EfClasses;

namespace Support
{
    /// <summary>
    /// Puts the schema (owner) or the database variant into a script.
    /// </summary>
    internal static class MigrationScripts
    {
        internal static string FormatScript(string script, string databaseVariant)
        {
            return string.Format(script, databaseVariant);
        }
    }

    /// <summary>
    /// The database type of the migrations: the one the context found for its connection.
    /// </summary>
    internal static class MigrationDatabase
    {
        internal static DatabaseType GetDatabaseType()
        {
            return DraraLixDbContext.DatabaseType;
        }
    }

    internal static class InstanceHolder448
    {
        /// <summary>
        /// The identifier is hidden like the other keys of its table; it is not known here.
        /// </summary>
        internal static Guid GetGuid()
        {
            return Guid.Empty;
        }
    }
}
