using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
using DraraLix.DataLayer.EfClasses;

namespace DraraLix.DataLayer.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class DraraLixObjects_201703021615 : DbMigration, IMigrationMetadata
    {
        
        private readonly ResourceManager Resources = new ResourceManager(typeof(DraraLixObjects_201703021615));
        
        public override void Up()
        {
            if (Setup.DatabaseType == DatabaseType.MySql)
            {
                Sql("ALTER TABLE CostCenterSelections ADD IsEditable TINYINT(1) NOT NULL DEFAULT 0", false, null);
            }
            else if (Setup.DatabaseType == DatabaseType.Oracle)
            {
                Sql("ALTER TABLE CostCenterSelections ADD IsEditable NUMBER(1) DEFAULT 0 NOT NULL", false, null);
            }
            else
            {
                Sql("ALTER TABLE CostCenterSelections ADD IsEditable BIT NOT NULL DEFAULT 0", false, null);
            }
        }
        
        public override void Down()
        {
            if (Setup.DatabaseType == DatabaseType.MySql)
            {
                Sql("ALTER TABLE CostCenterSelections DROP COLUMN IsEditable", false, null);
            }
            else if (Setup.DatabaseType == DatabaseType.Oracle)
            {
                Sql("ALTER TABLE CostCenterSelections DROP COLUMN IsEditable", false, null);
            }
            else
            {
                DropColumn("dbo.CostCenterSelections", "IsEditable");
            }
        }
        
        string IMigrationMetadata.Id
        {
            get
            {
                return "201703021615000_DraraLixObjects";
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
                return Resources.GetString("Target");
            }
        }
    }
}
