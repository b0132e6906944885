/*
 * Schema migration for dbo.ActionObjects: Up adds a Description column of integer type, and Down
 * drops it again, discarding whatever values it held.
 */
namespace DraraLix.DataLayer.Migrations
{
    using System.Data.Entity.Migrations;
    
    /// <summary>
    /// Adds column to Description in ActionObjects table.
    /// </summary>
    public sealed partial class ActionObjects_Update1 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ActionObjects", "Description", c => c.Int());
        }
        
        public override void Down()
        {
            DropColumn("dbo.ActionObjects", "Description");
        }
    }
}
