using DraraLix.DataLayer.EfClasses;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace DraraLix.DataLayer.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class DraraLixObjects_Version_PM10_2 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DraraLixObjects_Version_PM10_2));

        public DraraLixObjects_Version_PM10_2()
        {
        }
        public override void Up()
        {
            string ownerSchema = default(System.String);
            try {
                ownerSchema = Support.ManifestResourceLoader.GetString2(147808);
                if (Support.MigrationDatabase.GetDatabaseType() == DatabaseType.MySql) {
                    ownerSchema = Support.ManifestResourceLoader.GetString2(147827);
                }
                else {
                    DatabaseType type = Support.MigrationDatabase.GetDatabaseType();
                }
                this.Sql(Support.ManifestResourceLoader.GetString2(7805077), false, null);
                this.Sql(Support.MigrationScripts.FormatScript(Support.ManifestResourceLoader.GetString2(7805213), ownerSchema), false, null);
            }
            catch (System.Exception exception) {
                Support.ExceptionLogger.Log(exception, this, ownerSchema);
                throw;
            }
        }
        public override void Down()
        {
            try {
                this.Sql(Support.ManifestResourceLoader.GetString2(7805077), false, null);
            }
            catch (System.Exception exception) {
                Support.ExceptionLogger.Log(exception, this);
                throw;
            }
        }
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id {
            get {
                try {
                    return Support.ManifestResourceLoader.GetString2(7805681);
                }
                catch (System.Exception exception) {
                    Support.ExceptionLogger.Log(exception, this);
                    throw;
                }
            }
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source {
            get {
                try {
                    return null;
                }
                catch (System.Exception exception) {
                    Support.ExceptionLogger.Log(exception, this);
                    throw;
                }
            }
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target {
            get {
                try {
                    return this.Resources.GetString(Support.ManifestResourceLoader.GetString2(143141));
                }
                catch (System.Exception exception) {
                    Support.ExceptionLogger.Log(exception, this);
                    throw;
                }
            }
        }
    }
}
