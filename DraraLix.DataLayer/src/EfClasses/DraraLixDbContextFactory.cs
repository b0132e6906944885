using System;
using System.Data.Common;
using DraraLix.Utilities.Utilities;

namespace DraraLix.DataLayer.EfClasses
{
    /// <summary>
    /// This is used as an abstraction of the database which is accessed in only one place.
    /// </summary>
    public static class DraraLixDbContextFactory
    {
        /// <summary>
        /// The database <see cref="DbConnection"/>.
        /// </summary>
        public static DbConnection Connection { get; set; }

        /// <summary>
        /// Create an instance of <see cref="Interfaces.IDraraLixDbContext"/>.
        /// </summary>
        /// <returns><see cref="Interfaces.IDraraLixDbContext"/></returns>
        public static Interfaces.IDraraLixDbContext Create()
        {
            try
            {
                // The shared Connection is used when one is set, so callers can supply their own
                // connection. Otherwise the context's parameterless constructor chooses the
                // connection.
                if (Connection != null)
                {
                    return new DraraLixDbContext(Connection);
                }
                else
                {
                    return new DraraLixDbContext();
                }
            }
            catch (Exception ex)
            {
                // The calling namespace is attached to the exception and it is rethrown unchanged.
                ex.AddCallingNamespace();
                throw;
            }
        }
    }
}
