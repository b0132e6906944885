/*
 * Renames the TimeQuality column to AlarmDescriptionID in FaultReport and DigitalFaultReport, and
 * rebuilds the primary keys, indexes and foreign keys to AlarmDescription around it. Every
 * constraint touching the column is removed first, the rename then runs with nothing depending on
 * the column, and the constraints are recreated over the new name. Down runs the same cycle back
 * to TimeQuality.
 */
using System;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace DraraLix.DataLayer.Migrations
{
    public sealed class DraraLixObjects_Version1B_3 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DraraLixObjects_Version1B_3));

        public DraraLixObjects_Version1B_3()
        {
        }

        public override void Up()
        {
            try
            {
                // Index and foreign key drops come before the primary key drops, and all of them
                // come before the rename, so no constraint refers to the old column name when
                // RenameColumn runs.
                DropIndex("FaultReport", new[] { "TimeQuality" });
                DropIndex("DigitalFaultReport", new[] { "TimeQuality" });
                DropForeignKey("FaultReport", "TimeQuality", "AlarmDescription");
                DropForeignKey("DigitalFaultReport", "TimeQuality", "AlarmDescription");
                DropPrimaryKey("FaultReport", new[] { "TimeQuality", "SourceDeviceID" });
                DropPrimaryKey("DigitalFaultReport", new[] { "TimeQuality", "SourceDeviceID", "LineID" });
                // A rename keeps the data, so each row's AlarmDescription link carries over under
                // the new column name.
                RenameColumn("FaultReport", "TimeQuality", "AlarmDescriptionID");
                RenameColumn("DigitalFaultReport", "TimeQuality", "AlarmDescriptionID");
                // The key columns and their order are unchanged except for the first name, so
                // existing rows stay unique.
                AddPrimaryKey("FaultReport", new[] { "AlarmDescriptionID", "SourceDeviceID" });
                AddPrimaryKey("DigitalFaultReport", new[] { "AlarmDescriptionID", "SourceDeviceID", "LineID" });
                CreateIndex("FaultReport", "AlarmDescriptionID");
                CreateIndex("DigitalFaultReport", "AlarmDescriptionID");
                AddForeignKey("FaultReport", "AlarmDescriptionID", "AlarmDescription", "ID");
                AddForeignKey("DigitalFaultReport", "AlarmDescriptionID", "AlarmDescription", "ID");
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
                // Foreign keys are dropped before the indexes and keys, the reverse of the order
                // in which Up builds them.
                DropForeignKey("DigitalFaultReport", "AlarmDescriptionID", "AlarmDescription");
                DropForeignKey("FaultReport", "AlarmDescriptionID", "AlarmDescription");
                DropIndex("DigitalFaultReport", new[] { "AlarmDescriptionID" });
                DropIndex("FaultReport", new[] { "AlarmDescriptionID" });
                DropPrimaryKey("DigitalFaultReport", new[] { "AlarmDescriptionID", "SourceDeviceID", "LineID" });
                DropPrimaryKey("FaultReport", new[] { "AlarmDescriptionID", "SourceDeviceID" });
                // Renamed only once every key and index over AlarmDescriptionID is gone.
                RenameColumn("FaultReport", "AlarmDescriptionID", "TimeQuality");
                RenameColumn("DigitalFaultReport", "AlarmDescriptionID", "TimeQuality");
                AddPrimaryKey("DigitalFaultReport", new[] { "TimeQuality", "SourceDeviceID", "LineID" });
                AddPrimaryKey("FaultReport", new[] { "TimeQuality", "SourceDeviceID" });
                CreateIndex("DigitalFaultReport", "TimeQuality");
                CreateIndex("FaultReport", "TimeQuality");
                // Unlike Up, these foreign keys use cascade delete. After a downgrade, deleting an
                // AlarmDescription row also deletes the fault report rows that reference it.
                AddForeignKey("DigitalFaultReport", "TimeQuality", "AlarmDescription", "ID", cascadeDelete: true);
                AddForeignKey("FaultReport", "TimeQuality", "AlarmDescription", "ID", cascadeDelete: true);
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
                // Shares its numeric prefix with Version1B_2, so the rest of the Id, "_3" sorting
                // after "_2", decides which runs first.
                return "202001180853360_DraraLixObjects_Version1B_3";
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
