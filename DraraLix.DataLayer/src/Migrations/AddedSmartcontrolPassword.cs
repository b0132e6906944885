/*
 * Entity Framework migration that adds a nullable SmartcontrolPassword text column, up to 250
 * characters, to dbo.Dataloggers; Down removes it again.
 */
namespace DraraLix.DataLayer.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddedSmartcontrolPassword : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Dataloggers", "SmartcontrolPassword", c => c.String(maxLength: 250));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Dataloggers", "SmartcontrolPassword");
        }
    }
}
