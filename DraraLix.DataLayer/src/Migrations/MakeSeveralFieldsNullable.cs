namespace DraraLix.DataLayer.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class MakeSeveralFieldsNullable : DbMigration
    {
        /// <summary>
        /// Makes nine Customers columns optional, keeping their types: Code is a number, the others
        /// hold text. Without a nullable argument EF creates a nullable column, so existing rows are
        /// kept and new rows may leave these fields empty.
        /// </summary>
        public override void Up()
        {
            AlterColumn("dbo.Customers", "Code", c => c.Int());
            AlterColumn("dbo.Customers", "Name", c => c.String());
            AlterColumn("dbo.Customers", "Address1", c => c.String());
            AlterColumn("dbo.Customers", "Address2", c => c.String());
            AlterColumn("dbo.Customers", "ZIP", c => c.String());
            AlterColumn("dbo.Customers", "City", c => c.String());
            AlterColumn("dbo.Customers", "Country", c => c.String());
            AlterColumn("dbo.Customers", "Phone", c => c.String());
            AlterColumn("dbo.Customers", "BankAccount1", c => c.String());
        }
        
        /// <summary>
        /// Restores NOT NULL in the reverse order of Up. This fails if any row holds NULL in one of
        /// these columns, so such values must be filled before rolling back.
        /// </summary>
        public override void Down()
        {
            AlterColumn("dbo.Customers", "BankAccount1", c => c.String(nullable: false));
            AlterColumn("dbo.Customers", "Phone", c => c.String(nullable: false));
            AlterColumn("dbo.Customers", "Country", c => c.String(nullable: false));
            AlterColumn("dbo.Customers", "City", c => c.String(nullable: false));
            AlterColumn("dbo.Customers", "ZIP", c => c.String(nullable: false));
            AlterColumn("dbo.Customers", "Address2", c => c.String(nullable: false));
            AlterColumn("dbo.Customers", "Address1", c => c.String(nullable: false));
            AlterColumn("dbo.Customers", "Name", c => c.String(nullable: false));
            AlterColumn("dbo.Customers", "Code", c => c.Int(nullable: false));
        }
    }
}
