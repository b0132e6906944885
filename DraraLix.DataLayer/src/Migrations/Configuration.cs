/*
 * Sets up Entity Framework migrations for the context so schema changes run only through explicit
 * migration classes, with a longer command timeout and one SQL generator per provider name.
 */
using System.Data.Entity;
using System.Data.Entity.Migrations;
using DraraLix.DataLayer.EfClasses;
using System.Data.Entity.SqlServer;

namespace DraraLix.DataLayer.Migrations
{
    internal sealed class Configuration : DbMigrationsConfiguration<DraraLixDbContext>
    {
        public Configuration()
        {

            AutomaticMigrationsEnabled = false;
            // Measured in seconds, so each migration command may run up to five minutes.
            CommandTimeout = 300;
            SetSqlGenerator("MySql.Data.MySqlClient", new MySqlGenerator());
            SetSqlGenerator("System.Data.SqlClient", new SqlServerMigrationSqlGenerator());
            SetSqlGenerator("Oracle.ManagedDataAccess.Client", new SqlServerMigrationSqlGenerator());
        }
    }
}
