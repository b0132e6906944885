using DraraLix.DataLayer.EfClasses;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace DraraLix.DataLayer.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class DraraLixObjects_Version_PM20_2 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DraraLixObjects_Version_PM20_2));

        public DraraLixObjects_Version_PM20_2()
        {
        }

        public override void Up()
        {
            try {
                this.CreateStoredProcedures();
                this.ImportReports();
                this.Sql(Support.ManifestResourceLoader.GetString2(1040494), false, null);
                this.Sql(Support.ManifestResourceLoader.GetString2(1040720), false, null);
            }
            catch (System.Exception exception) {
                Support.ExceptionLogger.Log(exception, this);
                throw;
            }
        }

        public override void Down()
        {
            try {
                this.DropReports();
                this.DropStoredProcedures();
            }
            catch (System.Exception exception) {
                Support.ExceptionLogger.Log(exception, this);
                throw;
            }
        }

        private void CreateStoredProcedures()
        {
            try {
                if (Support.MigrationDatabase.GetDatabaseType() == DatabaseType.MySql) {
                    this.Sql(Support.ManifestResourceLoader.GetString2(1040946), false, null);
                    this.Sql(Support.ManifestResourceLoader.GetString2(1041059), false, null);
                    this.Sql(Support.ManifestResourceLoader.GetString2(1042637), false, null);
                    this.Sql(Support.ManifestResourceLoader.GetString2(1042714), false, null);
                    this.Sql(Support.ManifestResourceLoader.GetString2(1045242), false, null);
                    this.Sql(Support.ManifestResourceLoader.GetString2(1047678), false, null);
                    return;
                }
                if (Support.MigrationDatabase.GetDatabaseType() == DatabaseType.Oracle) {
                    return;
                }
                this.Sql(Support.ManifestResourceLoader.GetString2(1050000), false, null);
                this.Sql(Support.ManifestResourceLoader.GetString2(1052040), false, null);
                this.Sql(Support.ManifestResourceLoader.GetString2(1055150), false, null);
                this.Sql(Support.ManifestResourceLoader.GetString2(1058106), false, null);
            }
            catch (System.Exception exception) {
                Support.ExceptionLogger.Log(exception, this);
                throw;
            }
        }

        private void DropStoredProcedures()
        {
            try {
                if (Support.MigrationDatabase.GetDatabaseType() == DatabaseType.MySql) {
                    this.Sql(Support.ManifestResourceLoader.GetString2(1040946), false, null);
                    this.Sql(Support.ManifestResourceLoader.GetString2(1042637), false, null);
                    this.Sql(Support.ManifestResourceLoader.GetString2(1060962), false, null);
                    this.Sql(Support.ManifestResourceLoader.GetString2(1061053), false, null);
                    return;
                }
                if (Support.MigrationDatabase.GetDatabaseType() == DatabaseType.Oracle) {
                    this.Sql(Support.ManifestResourceLoader.GetString2(1061142), false, null);
                    this.Sql(Support.ManifestResourceLoader.GetString2(1061516), false, null);
                    this.Sql(Support.ManifestResourceLoader.GetString2(1061818), false, null);
                    this.Sql(Support.ManifestResourceLoader.GetString2(1062148), false, null);
                    return;
                }
                this.Sql(Support.ManifestResourceLoader.GetString2(1061142), false, null);
                this.Sql(Support.ManifestResourceLoader.GetString2(1061516), false, null);
                this.Sql(Support.ManifestResourceLoader.GetString2(1061818), false, null);
                this.Sql(Support.ManifestResourceLoader.GetString2(1062148), false, null);
            }
            catch (System.Exception exception) {
                Support.ExceptionLogger.Log(exception, this);
                throw;
            }
        }

        private void ImportReports()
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
                this.Sql(Support.MigrationScripts.FormatScript(Support.ManifestResourceLoader.GetString2(1062474), ownerSchema), false, null);
                this.Sql(Support.MigrationScripts.FormatScript(Support.ManifestResourceLoader.GetString2(3474978), ownerSchema), false, null);
            }
            catch (System.Exception exception) {
                Support.ExceptionLogger.Log(exception, this, ownerSchema);
                throw;
            }
        }

        private void DropReports()
        {
            try {
                this.Sql(Support.ManifestResourceLoader.GetString2(7691294), false, null);
                this.Sql(Support.ManifestResourceLoader.GetString2(7691436), false, null);
            }
            catch (System.Exception exception) {
                Support.ExceptionLogger.Log(exception, this);
                throw;
            }
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id {
            get {
                try {
                    return Support.ManifestResourceLoader.GetString2(7691578);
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
