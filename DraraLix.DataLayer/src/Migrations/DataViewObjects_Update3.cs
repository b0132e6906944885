/*
 * Up adds a string column QUERYID to dbo.BulkEventTotalView; Down drops it, losing any values
 * stored there.
 */
namespace DraraLix.DataLayer.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class DataViewObjects_Update3 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.BulkEventTotalView", "QUERYID", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.BulkEventTotalView", "QUERYID");
        }
    }
}
