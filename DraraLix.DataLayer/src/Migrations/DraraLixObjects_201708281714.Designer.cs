using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
using DraraLix.DataLayer.EfClasses;

namespace DraraLix.DataLayer.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class DraraLixObjects_201708281714 : DbMigration, IMigrationMetadata
    {
        
        private readonly ResourceManager Resources = new ResourceManager(typeof(DraraLixObjects_201708281714));
        
        public override void Up()
        {
            string defaultValue = "" ;
            defaultValue = "GETUTCDATE()";

            if (Setup.DatabaseType == DatabaseType.MySql)
            {
                defaultValue = "UTC_TIMESTAMP()";
            }
            else if (Setup.DatabaseType == DatabaseType.Oracle)
            {
                defaultValue = "SYS_EXTRACT_UTC(SYSTIMESTAMP)";
            }

            Sql("ALTER TABLE Logs ADD CreatedOn DATETIME NULL DEFAULT " + defaultValue, false, null);
            Sql("ALTER TABLE Logs ADD ModifiedOn DATETIME NULL" + (Setup.DatabaseType == DatabaseType.MySql ? " ON UPDATE CURRENT_TIMESTAMP" : ""), false, null);
            Sql("ALTER TABLE ModbusIpMaps ADD CreatedOn DATETIME NULL", false, null);
        }
        
        public override void Down()
        {
            DropColumn("ModbusIpMaps", "CreatedOn");
            DropColumn("Logs", "ModifiedOn");
            DropColumn("Logs", "CreatedOn");
        }
        
        string IMigrationMetadata.Id
        {
            get
            {
                return "201708281714000_DraraLixObjects";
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
