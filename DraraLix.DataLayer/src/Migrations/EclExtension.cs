/*
 * Up adds ECLExtension to dbo.Analytics as a string column with maxLength 100, so longer values
 * cannot be stored; Down drops the column and its data.
 */
namespace DraraLix.DataLayer.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    /// <summary>
    /// Adds column to ECLExtension in Analytics table.
    /// </summary>
    public sealed partial class EclExtension : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Analytics", "ECLExtension", c => c.String(maxLength: 100));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Analytics", "ECLExtension");
        }
    }
}
