using DraraLix.DataLayer.EfClasses;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace DraraLix.DataLayer.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class DraraLixObjects_Version_PM10_1 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DraraLixObjects_Version_PM10_1));

        public DraraLixObjects_Version_PM10_1()
        {
        }
        public override void Up()
        {
            string ownerSchema = default(System.String);
            try {
                ownerSchema = "";
                if (Support.MigrationDatabase.GetDatabaseType() == DatabaseType.MySql) {
                    ownerSchema = Support.ManifestResourceLoader.GetString2(147827);
                }
                else if (Support.MigrationDatabase.GetDatabaseType() == DatabaseType.Oracle) {
                    ownerSchema = Support.ManifestResourceLoader.GetString2(147838);
                }
                else {
                    ownerSchema = Support.ManifestResourceLoader.GetString2(147808);
                }
                this.Sql(Support.ManifestResourceLoader.GetString2(7693080), false, null);
                this.Sql(Support.ManifestResourceLoader.GetString2(7693436), false, null);
                this.Sql(Support.MigrationScripts.FormatScript(Support.ManifestResourceLoader.GetString2(7693636), ownerSchema), false, null);
                this.Sql(Support.MigrationScripts.FormatScript(Support.ManifestResourceLoader.GetString2(7747634), ownerSchema), false, null);
            }
            catch (System.Exception exception) {
                Support.ExceptionLogger.Log(exception, this, ownerSchema);
                throw;
            }
        }
        public override void Down()
        {
            try {
                this.Sql(Support.ManifestResourceLoader.GetString2(7804286), false, null);
                this.Sql(Support.ManifestResourceLoader.GetString2(7804426), false, null);
                this.Sql(Support.ManifestResourceLoader.GetString2(7804776), false, null);
            }
            catch (System.Exception exception) {
                Support.ExceptionLogger.Log(exception, this);
                throw;
            }
        }
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id {
            get {
                try {
                    return Support.ManifestResourceLoader.GetString2(7804976);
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
