/*
 * Renames three tables, adds AgentID to the renamed digital fault table, and adds an IsValid
 * column to RecordedEvent through raw SQL. Down undoes each of these steps, and every step logs
 * and rethrows on failure.
 */
using System;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace DraraLix.DataLayer.Migrations
{
    public sealed class DraraLixObjects_Version1B : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DraraLixObjects_Version1B));

        public DraraLixObjects_Version1B()
        {
        }

        public override void Up()
        {
            try
            {
                RenameTable("dbo.Alarm", "AlarmDescription");
                RenameTable("dbo.FaultReports", "FaultReport");
                RenameTable("dbo.DigitalFaultReports", "DigitalFaultReport");
                // Must follow the rename, because it refers to the table by its new name.
                AddColumn("dbo.DigitalFaultReport", "AgentID", c => c.Int(nullable: false));
                // Raw SQL with no schema prefix, so it targets RecordedEvent in the connection's
                // default schema.
                Sql("ALTER TABLE RecordedEvent ADD IsValid NVARCHAR(50) NULL");
            }
            catch (Exception ex)
            {
                LogEvent.LogException(ex, this);
                throw;
            }
        }

        public override void Down()
        {
            try
            {
                // IsValid and AgentID are dropped before the tables regain their old names, since
                // DropColumn refers to dbo.DigitalFaultReport.
                Sql("ALTER TABLE RecordedEvent DROP COLUMN IsValid");
                DropColumn("dbo.DigitalFaultReport", "AgentID");
                RenameTable("dbo.FaultReport", "FaultReports");
                RenameTable("dbo.AlarmDescription", "Alarm");
                // Renamed back last; the two renames above it do not depend on it.
                RenameTable("dbo.DigitalFaultReport", "DigitalFaultReports");
            }
            catch (Exception ex)
            {
                LogEvent.LogException(ex, this);
                throw;
            }
        }

        string IMigrationMetadata.Id
        {
            get
            {
                return "202001170853305_DraraLixObjects_Version1B";
            }
        }

        string IMigrationMetadata.Source
        {
            get
            {
                return null;
            }
        }

        string IMigrationMetadata.Target
        {
            get
            {
                return Resources.GetString("EntityFrameworkTarget");
            }
        }
    }
}
