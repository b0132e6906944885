/*
 * Adds SQL Server spatial indexes on RecordedEvent.EventLocation and Line.CoveragePolygon, drops
 * the IDX_Line_Filters index from Line, and finally sets ARITHABORT OFF. Down drops only the two
 * spatial indexes. Every step logs and rethrows on failure.
 */
using System;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
using DraraLix.DataLayer.EfClasses;

namespace DraraLix.DataLayer.Migrations
{
    public sealed class DraraLixObjects_Version1B_4 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DraraLixObjects_Version1B_4));

        public DraraLixObjects_Version1B_4()
        {
        }

        public override void Up()
        {
            string DatabaseTypeName = null;

            try
            {
                // Chosen as in Version1B_2: SqlServer, unless DatabaseType is MySql or Oracle.
                DatabaseTypeName = "SqlServer";

                if (DataContext.DatabaseType == DatabaseType.MySql)
                    DatabaseTypeName = "MySql";
                else if (DataContext.DatabaseType == DatabaseType.Oracle)
                    DatabaseTypeName = "Oracle";

                // Built with string.Format, which reads { and } as format items, so any brace
                // added to this text must be doubled or the call throws FormatException. The grid
                // matches IDX_Line_Location: x and y from 0 to 1000, medium density at all four
                // levels, at most 16 cells per shape.
                Sql(string.Format("CREATE SPATIAL INDEX [IDX_RecordedEvent_EventLocation] ON [dbo].[RecordedEvent] ([EventLocation])" + Environment.NewLine
                    + "USING GEOMETRY_GRID" + Environment.NewLine
                    + "WITH ( " + Environment.NewLine
                    + "    BOUNDING_BOX = ( xmin = 0, ymin = 0, xmax = 1000, ymax = 1000 )," + Environment.NewLine
                    + "    GRIDS = ( LEVEL_1 = MEDIUM, LEVEL_2 = MEDIUM, LEVEL_3 = MEDIUM, LEVEL_4 = MEDIUM ), " + Environment.NewLine
                    + "    CELLS_PER_OBJECT = 16" + Environment.NewLine
                    + ");" + Environment.NewLine, DatabaseTypeName));

                Sql(string.Format("CREATE SPATIAL INDEX [IDX_Line_CoveragePolygon] ON [dbo].[Line] ([CoveragePolygon])" + Environment.NewLine
                    + "USING GEOMETRY_GRID" + Environment.NewLine
                    + "WITH ( " + Environment.NewLine
                    + "    BOUNDING_BOX = ( xmin = 0, ymin = 0, xmax = 1000, ymax = 1000 )," + Environment.NewLine
                    + "    GRIDS = ( LEVEL_1 = MEDIUM, LEVEL_2 = MEDIUM, LEVEL_3 = MEDIUM, LEVEL_4 = MEDIUM ), " + Environment.NewLine
                    + "    CELLS_PER_OBJECT = 16" + Environment.NewLine
                    + ");" + Environment.NewLine, DatabaseTypeName));

                // Removed by name, and nothing in Down recreates it.
                DropIndex("dbo.Line", "IDX_Line_Filters");
                // Queued last, after both spatial indexes; Version1B_2 turns the same setting on.
                Sql("SET ARITHABORT OFF");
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
                // Uses the same table-qualified T-SQL as the creates and is sent with no provider
                // check.
                Sql("DROP INDEX IDX_RecordedEvent_EventLocation ON dbo.[RecordedEvent]");
                Sql("DROP INDEX IDX_Line_CoveragePolygon ON dbo.[Line]");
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
                // Its numeric prefix is larger than Version1B_3's, so EF applies this migration
                // after that one.
                return "202003090500000_DraraLixObjects_Version1B_4";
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
