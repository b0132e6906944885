namespace DraraLix.DataLayer.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using DraraLix.DataLayer.EfClasses;

    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class DraraLixObjects_2016021201 : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(DraraLixObjects_2016021201));
        
        public override void Up()
        {
            var databaseVariant = Support.ManifestResourceLoader.GetString2(147808);
            if (Support.MigrationDatabase.GetDatabaseType() == DatabaseType.MySql)
            {
                databaseVariant = Support.ManifestResourceLoader.GetString2(147827);
            }
            else if (Support.MigrationDatabase.GetDatabaseType() == DatabaseType.Oracle)
            {
                databaseVariant = Support.ManifestResourceLoader.GetString2(147838);
            }

            this.Sql(Support.ManifestResourceLoader.GetString2(7805782));
            this.AlterColumn(Support.ManifestResourceLoader.GetString2(133635), Support.ManifestResourceLoader.GetString2(1710), c => c.String(maxLength: 50));

            this.Sql(Support.ManifestResourceLoader.GetString2(7805968));
            this.Sql(Support.ManifestResourceLoader.GetString2(7806562));
            this.Sql(Support.ManifestResourceLoader.GetString2(7806704));

            this.Sql(Support.MigrationScripts.FormatScript(Support.ManifestResourceLoader.GetString2(7806846), databaseVariant));
            this.Sql(Support.MigrationScripts.FormatScript(Support.ManifestResourceLoader.GetString2(7807376), databaseVariant));
            this.Sql(Support.MigrationScripts.FormatScript(Support.ManifestResourceLoader.GetString2(7869582), databaseVariant));
        }
        
        public override void Down()
        {
            this.AlterColumn(Support.ManifestResourceLoader.GetString2(133635), Support.ManifestResourceLoader.GetString2(1710), c => c.String());
            this.Sql(Support.ManifestResourceLoader.GetString2(7806562));
            this.Sql(Support.ManifestResourceLoader.GetString2(7806704));
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return Support.ManifestResourceLoader.GetString2(7929270); }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return this.Resources.GetString(Support.ManifestResourceLoader.GetString2(143141)); }
        }
    }
}
