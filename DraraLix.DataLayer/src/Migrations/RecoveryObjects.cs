/*
 * Adds the AutoCompute column to tblDataViewObjects and, on every engine except Oracle, a
 * composite index on tblUnitDefinition over ClassID and Code, and Down removes both. The engine is
 * checked before each raw SQL statement so that the statement's quoting style suits that engine.
 */
namespace DraraLix.DataLayer.Migrations
{
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    using DraraLix.DataLayer.EfClasses;
    using Support;

    public sealed class RecoveryObjects : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(RecoveryObjects));

        /// <summary>
        /// Applies the migration changes
        /// </summary>
        public override void Up()
        {

                // The column is added before any engine check so every engine gets it, even when a
                // branch returns early.
                AddColumn("tblDataViewObjects", "AutoCompute", c => c.Int(nullable: false));
                if (MigrationDatabase.GetDatabaseType() == DatabaseType.MySql)
                {
                    Sql("CREATE INDEX `IX_ClassID_Code` ON `tblUnitDefinition` (`ClassID`, `Code`)");
                    // Returning here keeps the bracket-quoted statement below, which is the
                    // fallback for any other engine, from also running on MySQL.
                    return;
                }
                if (MigrationDatabase.GetDatabaseType() == DatabaseType.Oracle)
                {
                    return;
                }
                Sql("CREATE INDEX [IX_ClassID_Code] ON [tblUnitDefinition] ([ClassID], [Code])");
        }

        public override void Down()
        {
            DropColumn("tblDataViewObjects", "AutoCompute");
            // This drop runs on every engine except Oracle, where Up created no index.
            if (MigrationDatabase.GetDatabaseType() != DatabaseType.Oracle)
            {
                Sql("DROP INDEX IX_ClassID_Code ON tblUnitDefinition");
            }
        }

        string IMigrationMetadata.Id
        {
            get { return "201604220353556_RecoveryObjects"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
