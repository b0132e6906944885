/*
 * Rebuilds the keys on FaultReport and DigitalFaultReport, adds a SQL Server spatial index on
 * Line.Location, and sends three SQL comment statements labelled with the provider. Both composite
 * primary keys now start with TimeQuality, which also gets a foreign key to AlarmDescription.ID.
 * DigitalFaultReport's (SourceDeviceID, LineID) pair is also linked to Line. Down only drops the
 * spatial index, so the keys and foreign keys stay as Up left them.
 */
using System;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
using DraraLix.DataLayer.EfClasses;

namespace DraraLix.DataLayer.Migrations
{
    public sealed class DraraLixObjects_Version1B_2 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DraraLixObjects_Version1B_2));

        public DraraLixObjects_Version1B_2()
        {
        }

        public override void Up()
        {
            string DatabaseTypeName = null;

            try
            {
                // The existing key is dropped by name before its replacement is added, because a
                // table can hold only one primary key.
                DropPrimaryKey("FaultReport", "PK_dbo.FaultReport");
                AddPrimaryKey("FaultReport", new[] { "TimeQuality", "SourceDeviceID" });
                DropIndex("FaultReport", "IX_SourceDeviceID");
                AddForeignKey("FaultReport", "TimeQuality", "AlarmDescription", "ID");
                AddForeignKey("FaultReport", "SourceDeviceID", "dbo.SourceDevice", "ID");
                DropPrimaryKey("DigitalFaultReport", "PK_dbo.DigitalFaultReport");
                AddPrimaryKey("DigitalFaultReport", new[] { "TimeQuality", "SourceDeviceID", "LineID" });
                DropIndex("DigitalFaultReport", "IX_SourceDeviceID_LineID");
                // A composite foreign key: its column order must match Line's (SourceDeviceID,
                // ID), and that pair must be a primary key or unique key on Line.
                AddForeignKey("DigitalFaultReport", new[] { "SourceDeviceID", "LineID" }, "dbo.Line", new[] { "SourceDeviceID", "ID" });
                AddForeignKey("DigitalFaultReport", "TimeQuality", "AlarmDescription", "ID");
                DropIndex("DigitalFaultReport", "IX_TimeQuality");
                AddForeignKey("DigitalFaultReport", "SourceDeviceID", "dbo.SourceDevice", "ID");

                // Queued just before the index statement, so it runs first within this migration.
                Sql("SET ARITHABORT ON");
                // Written in T-SQL and sent without a provider check. The grid covers x and y from
                // 0 to 1000 with medium density at all four levels, and each shape may be split
                // over at most 16 cells.
                Sql("CREATE SPATIAL INDEX [IDX_Line_Location] ON [dbo].[Line] ([Location])" + Environment.NewLine 
                    + "USING GEOMETRY_GRID" + Environment.NewLine
                    + "WITH ( " + Environment.NewLine
                    + "    BOUNDING_BOX = ( xmin = 0, ymin = 0, xmax = 1000, ymax = 1000 )," + Environment.NewLine
                    + "    GRIDS = ( LEVEL_1 = MEDIUM, LEVEL_2 = MEDIUM, LEVEL_3 = MEDIUM, LEVEL_4 = MEDIUM ), " + Environment.NewLine
                    + "    CELLS_PER_OBJECT = 16" + Environment.NewLine 
                    + ");" + Environment.NewLine);

                DatabaseTypeName = "SqlServer";

                if (DataContext.DatabaseType == DatabaseType.MySql)
                    DatabaseTypeName = "MySql";
                else if (DataContext.DatabaseType == DatabaseType.Oracle)
                    DatabaseTypeName = "Oracle";

                Sql(string.Format("/* Data script 1: {0} */", DatabaseTypeName));
                Sql(string.Format("/* Data script 2: {0} */", DatabaseTypeName));
                Sql(string.Format("/* Data script 3: {0} */", DatabaseTypeName));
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
                // Set before the drop, mirroring the order used in Up.
                Sql("SET ARITHABORT ON");
                Sql("DROP INDEX IDX_Line_Location ON dbo.[Line]");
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
                return "202001180853360_DraraLixObjects_Version1B_2";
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
