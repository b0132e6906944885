/*
 * Reshapes dbo.BulkEventTotalView: Up renames five QOS_ columns and adds five new ones, and Down
 * undoes both steps in mirror order so the table returns to its earlier shape.
 */
namespace DraraLix.DataLayer.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class DataViewObjects_Update2 : DbMigration
    {
        public override void Up()
        {
            // Renames keep each column's data and type; only the name changes.
            RenameColumn(table: "dbo.BulkEventTotalView", name: "QOS_SHORTTERM_1000MS", newName: "QOS_SHORT_TERM");
            RenameColumn(table: "dbo.BulkEventTotalView", name: "QOS_EVENTREPORT", newName: "QOS_EVENT_REPORT");
            RenameColumn(table: "dbo.BulkEventTotalView", name: "QOS_OUTAGE", newName: "QOS_INTERRUPTION");
            RenameColumn(table: "dbo.BulkEventTotalView", name: "QOS_DISTURBANCE", newName: "QOS_TRANSIENT");
            RenameColumn(table: "dbo.BulkEventTotalView", name: "QOS_DISTURBANCETIMESERIES", newName: "QOS_TRANSIENT_WAVEFORM");
            // SEVERITY is the only Boolean column added here; the other four are strings.
            AddColumn("dbo.BulkEventTotalView", "STAGE", c => c.String());
            AddColumn("dbo.BulkEventTotalView", "VALIDMEASUREMENT", c => c.String());
            AddColumn("dbo.BulkEventTotalView", "SEVERITY", c => c.Boolean());
            AddColumn("dbo.BulkEventTotalView", "INFLUENCEDBYTHIRDPARTY", c => c.String());
            AddColumn("dbo.BulkEventTotalView", "REPORTINGINCLUDED", c => c.String());
        }
        
        /// <summary>
        /// Drops the added columns first, then renames back from the new names, so it only succeeds
        /// against a table that Up has already migrated.
        /// </summary>
        public override void Down()
        {
            // Dropping loses any data written to these columns since Up ran.
            DropColumn("dbo.BulkEventTotalView", "REPORTINGINCLUDED");
            DropColumn("dbo.BulkEventTotalView", "INFLUENCEDBYTHIRDPARTY");
            DropColumn("dbo.BulkEventTotalView", "SEVERITY");
            DropColumn("dbo.BulkEventTotalView", "VALIDMEASUREMENT");
            DropColumn("dbo.BulkEventTotalView", "STAGE");
            // These renames run in the reverse of Up's order, each turning a new name back into
            // its original one.
            RenameColumn(table: "dbo.BulkEventTotalView", name: "QOS_TRANSIENT_WAVEFORM", newName: "QOS_DISTURBANCETIMESERIES");
            RenameColumn(table: "dbo.BulkEventTotalView", name: "QOS_TRANSIENT", newName: "QOS_DISTURBANCE");
            RenameColumn(table: "dbo.BulkEventTotalView", name: "QOS_INTERRUPTION", newName: "QOS_OUTAGE");
            RenameColumn(table: "dbo.BulkEventTotalView", name: "QOS_EVENT_REPORT", newName: "QOS_EVENTREPORT");
            RenameColumn(table: "dbo.BulkEventTotalView", name: "QOS_SHORT_TERM", newName: "QOS_SHORTTERM_1000MS");
        }
    }
}
