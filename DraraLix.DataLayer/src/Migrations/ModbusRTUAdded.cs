/*
 * Entity Framework migration that adds serial-line settings to dbo.Dataloggers: a nullable
 * Protocol string of up to 10 characters and four non-nullable integer columns; Down drops all
 * five.
 */
namespace DraraLix.DataLayer.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ModbusRTUAdded : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Dataloggers", "Protocol", c => c.String(maxLength: 10));
            AddColumn("dbo.Dataloggers", "Parity", c => c.Int(nullable: false));
            AddColumn("dbo.Dataloggers", "DataBits", c => c.Int(nullable: false));
            AddColumn("dbo.Dataloggers", "StopBits", c => c.Int(nullable: false));
            AddColumn("dbo.Dataloggers", "ModbusOption", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            // Down drops each column Up added, last-added first, so any values stored in these
            // columns are lost on rollback.
            DropColumn("dbo.Dataloggers", "ModbusOption");
            DropColumn("dbo.Dataloggers", "StopBits");
            DropColumn("dbo.Dataloggers", "DataBits");
            DropColumn("dbo.Dataloggers", "Parity");
            DropColumn("dbo.Dataloggers", "Protocol");
        }
    }
}
