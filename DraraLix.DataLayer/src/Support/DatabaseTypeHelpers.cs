using DraraLix.DataLayer.EfClasses;

namespace DraraLix.DataLayer
{
    // The names under which the migrations and helpers ask which database they run on. Each
    // gives the type the context found for its connection.

    internal static class Common
    {
        /// <summary>
        /// Reads the context's static value on every call and keeps no copy, so this and every
        /// sibling accessor always return the same value as DraraLixDbContext.DatabaseType.
        /// </summary>
        internal static DatabaseType GetDBType()
        {
            return DraraLixDbContext.DatabaseType;
        }
    }

    internal static class DataContext
    {
        internal static DatabaseType DatabaseType
        {
            get { return DraraLixDbContext.DatabaseType; }
        }
    }

    internal static class Setup
    {
        internal static DatabaseType DatabaseType
        {
            get { return DraraLixDbContext.DatabaseType; }
        }
    }

    internal static class StaticContextIni
    {
        internal static DatabaseType DatabaseType
        {
            get { return DraraLixDbContext.DatabaseType; }
        }
    }

    internal static class DBMS
    {
        internal static class Transactional
        {
            internal static DatabaseType DatabaseType
            {
                get { return DraraLixDbContext.DatabaseType; }
            }
        }
    }

    internal static class DatabaseHelper
    {
        internal static DatabaseType GetDatabaseType()
        {
            return DraraLixDbContext.DatabaseType;
        }
    }
}

namespace DraraLix.DataLayer.DataAccess
{
    internal static class AdoDataConnection
    {
        internal static DatabaseType CurrentPersistsConnectionDatabaseType()
        {
            return DraraLixDbContext.DatabaseType;
        }
    }
}

namespace DraraLixCore
{
    /// <summary>
    /// This is a different class from Common in DraraLix.DataLayer. The two share a name in
    /// different namespaces, so the using directives decide which one a call reaches.
    /// </summary>
    internal static class Common
    {
        internal static DatabaseType GetCurrentDatabaseType()
        {
            return DraraLixDbContext.DatabaseType;
        }
    }
}
