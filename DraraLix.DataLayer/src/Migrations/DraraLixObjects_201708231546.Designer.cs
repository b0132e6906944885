using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
using DraraLix.DataLayer.EfClasses;

namespace DraraLix.DataLayer.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class DraraLixObjects_201708231546 : DbMigration, IMigrationMetadata
    {
        
        private readonly ResourceManager Resources = new ResourceManager(typeof(DraraLixObjects_201708231546));
        
        public override void Up()
        {
        }
        
        public override void Down()
        {
            Sql("DROP TABLE ModbusIpMaps", false, null);
        }
        
        string IMigrationMetadata.Id
        {
            get
            {
                return "201708231546000_DraraLixObjects";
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
