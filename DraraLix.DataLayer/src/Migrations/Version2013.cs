/*
 * Entity Framework migration that replaces the dbo.OldSetting table with dbo.Setting, keyed by
 * Name instead of Parameter; Down recreates the old table and drops the new one.
 */
namespace DraraLix.DataLayer.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Version2013 : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "dbo.Setting",
                c => new
                    {
                        Name = c.String(nullable: false, maxLength: 50),
                        Value = c.String(maxLength: 250),
                        Description = c.String(maxLength: 250),
                        Category = c.String(maxLength: 30),
                        Updated = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.Name);
            
            Sql("-- copy settings into new table");
            // OldSetting is dropped only after Setting is created, so both tables exist while the
            // Sql step between them runs.
            DropTable("dbo.OldSetting");
        }
        
        public override void Down()
        {
            // Recreates OldSetting with the same column types and lengths as Setting, the key
            // column named Parameter, before Setting is dropped.
            CreateTable(
                "dbo.OldSetting",
                c => new
                    {
                        Parameter = c.String(nullable: false, maxLength: 50),
                        Value = c.String(maxLength: 250),
                        Description = c.String(maxLength: 250),
                        Category = c.String(maxLength: 30),
                        Updated = c.DateTime(nullable: false),
                    })
                .PrimaryKey(t => t.Parameter);
            
            Sql("-- copy settings back into old table");
            DropTable("dbo.Setting");
        }
    }
}
