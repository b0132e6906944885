using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
using DraraLix.DataLayer.EfClasses;

namespace DraraLix.DataLayer.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class DraraLixObjects_201707131630 : DbMigration, IMigrationMetadata
    {
        
        private readonly ResourceManager Resources = new ResourceManager(typeof(DraraLixObjects_201707131630));
        
        public override void Up()
        {
        }
        
        public override void Down()
        {
            Sql("DROP TABLE CostCenterSelections", false, null);
        }
        
        string IMigrationMetadata.Id
        {
            get
            {
                return "201707131630000_DraraLixObjects";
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
