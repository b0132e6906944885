/*
 * Adds five typed value columns to the parameters table, picking the SQL dialect from
 * StaticContextIni.DatabaseType at run time. MySql and the remaining database types each get one
 * ALTER TABLE, while Oracle gets no change. Down drops the named defaults, then the columns.
 */
using System;
using System.Data.Entity.Migrations;
using System.Data.SqlClient;
using DraraLix.DataLayer.EfClasses;

namespace DraraLix.DataLayer.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddParameters : DbMigration
    {
        public override void Up()
        {
            if (StaticContextIni.DatabaseType == DatabaseType.MySql)
            {
                // The NOT NULL columns carry defaults so existing rows get a value; only ValueText
                // stays nullable.
                Sql("ALTER TABLE parameters ADD COLUMN ValueText longtext NULL, ADD COLUMN ValueNumeric double NOT NULL DEFAULT 0, ADD COLUMN ValueDateTime datetime NOT NULL DEFAULT '1900-01-01 00:00:00', ADD COLUMN ValueBool tinyint(1) NOT NULL DEFAULT 0, ADD COLUMN ValueType int NOT NULL DEFAULT 0");
                return;
            }

            if (StaticContextIni.DatabaseType == DatabaseType.Oracle)
            {
                return;
            }
            // Defaults are named constraints so Down can drop them by name, since SQL Server
            // refuses to drop a column still bound to a default.
            Sql("ALTER TABLE dbo.Parameters ADD ValueText nvarchar(max) NULL, ValueNumeric float NOT NULL CONSTRAINT DF_Parameters_ValueNumeric DEFAULT 0, ValueDateTime datetime NOT NULL CONSTRAINT DF_Parameters_ValueDateTime DEFAULT '1900-01-01', ValueBool bit NOT NULL CONSTRAINT DF_Parameters_ValueBool DEFAULT 0, ValueType int NOT NULL CONSTRAINT DF_Parameters_ValueType DEFAULT 0");
        }
        
        public override void Down()
        {
            Sql("ALTER TABLE dbo.Parameters DROP CONSTRAINT DF_Parameters_ValueType, DF_Parameters_ValueBool, DF_Parameters_ValueDateTime, DF_Parameters_ValueNumeric; ALTER TABLE dbo.Parameters DROP COLUMN ValueType, ValueBool, ValueDateTime, ValueNumeric, ValueText");
        }
    }
}
