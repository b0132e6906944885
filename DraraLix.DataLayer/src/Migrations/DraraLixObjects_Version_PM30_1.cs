using DraraLix.DataLayer.EfClasses;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace DraraLix.DataLayer.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class DraraLixObjects_Version_PM30_1 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DraraLixObjects_Version_PM30_1));

        public DraraLixObjects_Version_PM30_1()
        {
        }

        public override void Up()
        {
            try {
                this.RenameColumn(Support.ManifestResourceLoader.GetString2(144546), Support.ManifestResourceLoader.GetString2(368), Support.ManifestResourceLoader.GetString2(7884), null);
                this.RenameColumn(Support.ManifestResourceLoader.GetString2(144546), Support.ManifestResourceLoader.GetString2(385), Support.ManifestResourceLoader.GetString2(7903), null);
                this.AddColumn(Support.ManifestResourceLoader.GetString2(144546), Support.ManifestResourceLoader.GetString2(7924), c => {
                    try {
                        return c.Int(new System.Nullable<bool>(false), false, default(System.Nullable<int>), null, null, null, null);
                    }
                    catch (System.Exception exception) {
                        Support.ExceptionLogger.Log(exception, c);
                        throw;
                    }
                }, null);
                this.AddColumn(Support.ManifestResourceLoader.GetString2(144546), Support.ManifestResourceLoader.GetString2(7943), c => {
                    try {
                        return c.Int(new System.Nullable<bool>(false), false, default(System.Nullable<int>), null, null, null, null);
                    }
                    catch (System.Exception exception) {
                        Support.ExceptionLogger.Log(exception, c);
                        throw;
                    }
                }, null);
                this.AddColumn(Support.ManifestResourceLoader.GetString2(144546), Support.ManifestResourceLoader.GetString2(7964), c => {
                    try {
                        return c.Int(new System.Nullable<bool>(false), false, default(System.Nullable<int>), null, null, null, null);
                    }
                    catch (System.Exception exception) {
                        Support.ExceptionLogger.Log(exception, c);
                        throw;
                    }
                }, null);
                this.AddColumn(Support.ManifestResourceLoader.GetString2(144546), Support.ManifestResourceLoader.GetString2(7983), c => {
                    try {
                        return c.Int(new System.Nullable<bool>(false), false, default(System.Nullable<int>), null, null, null, null);
                    }
                    catch (System.Exception exception) {
                        Support.ExceptionLogger.Log(exception, c);
                        throw;
                    }
                }, null);
                this.AddColumn(Support.ManifestResourceLoader.GetString2(144546), Support.ManifestResourceLoader.GetString2(10921), c => {
                    try {
                        return c.String(default(System.Nullable<bool>), default(System.Nullable<int>), default(System.Nullable<bool>), default(System.Nullable<bool>), null, null, null, null, null);
                    }
                    catch (System.Exception exception) {
                        Support.ExceptionLogger.Log(exception, c);
                        throw;
                    }
                }, null);
                this.AddColumn(Support.ManifestResourceLoader.GetString2(144546), Support.ManifestResourceLoader.GetString2(10934), c => {
                    try {
                        return c.String(default(System.Nullable<bool>), default(System.Nullable<int>), default(System.Nullable<bool>), default(System.Nullable<bool>), null, null, null, null, null);
                    }
                    catch (System.Exception exception) {
                        Support.ExceptionLogger.Log(exception, c);
                        throw;
                    }
                }, null);
                this.AddColumn(Support.ManifestResourceLoader.GetString2(144546), Support.ManifestResourceLoader.GetString2(10947), c => {
                    try {
                        return c.String(default(System.Nullable<bool>), default(System.Nullable<int>), default(System.Nullable<bool>), default(System.Nullable<bool>), null, null, null, null, null);
                    }
                    catch (System.Exception exception) {
                        Support.ExceptionLogger.Log(exception, c);
                        throw;
                    }
                }, null);
                this.AddColumn(Support.ManifestResourceLoader.GetString2(144546), Support.ManifestResourceLoader.GetString2(10960), c => {
                    try {
                        return c.Int(new System.Nullable<bool>(false), false, default(System.Nullable<int>), null, null, null, null);
                    }
                    catch (System.Exception exception) {
                        Support.ExceptionLogger.Log(exception, c);
                        throw;
                    }
                }, null);
                this.AddColumn(Support.ManifestResourceLoader.GetString2(144523), Support.ManifestResourceLoader.GetString2(8514), c => {
                    try {
                        return c.Binary(default(System.Nullable<bool>), default(System.Nullable<int>), default(System.Nullable<bool>), null, null, false, null, null, null);
                    }
                    catch (System.Exception exception) {
                        Support.ExceptionLogger.Log(exception, c);
                        throw;
                    }
                }, null);
                this.Sql(Support.ManifestResourceLoader.GetString2(7691679), false, null);
                this.Sql(Support.ManifestResourceLoader.GetString2(7691770), false, null);
                InsertParameter();
            }
            catch (System.Exception exception) {
                Support.ExceptionLogger.Log(exception, this);
                throw;
            }
        }

        public override void Down()
        {
            try {
                this.RenameColumn(Support.ManifestResourceLoader.GetString2(144546), Support.ManifestResourceLoader.GetString2(7884), Support.ManifestResourceLoader.GetString2(368), null);
                this.RenameColumn(Support.ManifestResourceLoader.GetString2(144546), Support.ManifestResourceLoader.GetString2(7903), Support.ManifestResourceLoader.GetString2(385), null);
                this.DropColumn(Support.ManifestResourceLoader.GetString2(144523), Support.ManifestResourceLoader.GetString2(8514), null);
                this.DropColumn(Support.ManifestResourceLoader.GetString2(144546), Support.ManifestResourceLoader.GetString2(10960), null);
                this.DropColumn(Support.ManifestResourceLoader.GetString2(144546), Support.ManifestResourceLoader.GetString2(10947), null);
                this.DropColumn(Support.ManifestResourceLoader.GetString2(144546), Support.ManifestResourceLoader.GetString2(10934), null);
                this.DropColumn(Support.ManifestResourceLoader.GetString2(144546), Support.ManifestResourceLoader.GetString2(10921), null);
                this.DropColumn(Support.ManifestResourceLoader.GetString2(144546), Support.ManifestResourceLoader.GetString2(7983), null);
                this.DropColumn(Support.ManifestResourceLoader.GetString2(144546), Support.ManifestResourceLoader.GetString2(7964), null);
                this.DropColumn(Support.ManifestResourceLoader.GetString2(144546), Support.ManifestResourceLoader.GetString2(7943), null);
                this.DropColumn(Support.ManifestResourceLoader.GetString2(144546), Support.ManifestResourceLoader.GetString2(7924), null);
                this.Sql(Support.ManifestResourceLoader.GetString2(7691679), false, null);
                DeleteParameter();
            }
            catch (System.Exception exception) {
                Support.ExceptionLogger.Log(exception, this);
                throw;
            }
        }

        private void InsertParameter()
        {
            try {
                if (Support.MigrationDatabase.GetDatabaseType() == DatabaseType.MySql) {
                    this.Sql(Support.ManifestResourceLoader.GetString2(7692182), false, null);
                    return;
                }
                if (Support.MigrationDatabase.GetDatabaseType() == DatabaseType.Oracle) {
                    return;
                }
                this.Sql(Support.ManifestResourceLoader.GetString2(7692524), false, null);
            }
            catch (System.Exception exception) {
                Support.ExceptionLogger.Log(exception, this);
                throw;
            }
        }
        private void DeleteParameter()
        {
            try {
                this.Sql(Support.ManifestResourceLoader.GetString2(7692874), false, null);
            }
            catch (System.Exception exception) {
                Support.ExceptionLogger.Log(exception, this);
                throw;
            }
        }
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id {
            get {
                try {
                    return Support.ManifestResourceLoader.GetString2(7692979);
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
