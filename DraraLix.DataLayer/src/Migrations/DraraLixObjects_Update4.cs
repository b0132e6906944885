/*
 * Adds a nullable Description column of at most 50 characters to SourceDevice and drops it again
 * on downgrade. Any exception raised while the operation is queued is logged and rethrown.
 */
using System;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace DraraLix.DataLayer.Migrations
{
    public sealed class DraraLixObjects_Update4 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DraraLixObjects_Update4));

        public DraraLixObjects_Update4()
        {
        }

        public override void Up()
        {
            try
            {
                // With maxLength 50 the column becomes nvarchar(50) on SQL Server rather than
                // nvarchar(max).
                AddColumn("dbo.SourceDevice", "Description", c => c.String(maxLength: 50));
            }
            catch (Exception ex)
            {
                LogEvent.LogException(ex, this);
                throw;
            }
        }

        public override void Down()
        {
            try
            {
                DropColumn("dbo.SourceDevice", "Description");
            }
            catch (Exception ex)
            {
                LogEvent.LogException(ex, this);
                throw;
            }
        }

        string IMigrationMetadata.Id
        {
            get
            {
                // Its numeric prefix is larger than Update3's, so EF applies this migration after
                // that one.
                return "202501170853316_DraraLixObjects_Update4";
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
                // Every migration here uses the same key, but each class reads its own resource
                // set, selected by its type.
                return Resources.GetString("EntityFrameworkTarget");
            }
        }
    }
}
