/*
 * Links ObjRent.UnitKind_ID to Customers.ID and indexes it; Down undoes both.
 */
using System.Data.Entity.Migrations;

namespace DraraLix.DataLayer.Migrations
{
    public partial class DbChanges20130702 : DbMigration
    {
        public override void Up()
        {
            // With cascade delete, removing a Customers row also removes the ObjRent rows that
            // reference it.
            AddForeignKey("ObjRent", "UnitKind_ID", "dbo.Customers", "ID", cascadeDelete: true);
            CreateIndex("ObjRent", "UnitKind_ID");
        }

        public override void Down()
        {
            DropIndex("ObjRent", new[] { "UnitKind_ID" });
            DropForeignKey("ObjRent", "UnitKind_ID", "dbo.Customers");
        }
    }
}
