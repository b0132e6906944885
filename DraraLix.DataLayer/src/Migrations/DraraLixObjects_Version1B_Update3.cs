/*
 * Adds two keys that make ExternalDataPointCollectionErrors and SystemConfigurations point at each
 * other, and Down removes them. Neither call passes cascadeDelete, so both take Entity Framework's
 * default of no cascade. Because each table refers to the other, a row in one needs its referenced
 * row in the other to exist first.
 */
namespace DraraLix.DataLayer.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed class DraraLixObjects_Version1B_Update3 : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(DraraLixObjects_Version1B_Update3));

        public DraraLixObjects_Version1B_Update3()
        {
        }

        public override void Up()
        {
            try
            {
                // Restores a key with the same dependent table, column and principal as the one
                // Update2 drops, this time naming ID as the principal column.
                this.AddForeignKey("ExternalDataPointCollectionErrors", "ImportConfigurationID", "SystemConfigurations", "ID");
                // TemplateName must already exist on SystemConfigurations, with a type matching
                // ExternalDataPointCollectionErrors.ID, or the key cannot be created.
                this.AddForeignKey("SystemConfigurations", "TemplateName", "ExternalDataPointCollectionErrors", "ID");
            }
            catch (System.Exception ex)
            {
                DraraLix.ErrorLog.ErrorLog.Instance.LogException(ex, this);

                throw;
            }
        }

        /// <summary>
        /// Down drops the two keys that Up added, in reverse order.
        /// </summary>
        public override void Down()
        {
            try
            {
                this.DropForeignKey("SystemConfigurations", "TemplateName", "ExternalDataPointCollectionErrors");
                this.DropForeignKey("ExternalDataPointCollectionErrors", "ImportConfigurationID", "SystemConfigurations");
            }
            catch (System.Exception ex)
            {
                DraraLix.ErrorLog.ErrorLog.Instance.LogException(ex, this);

                throw;
            }
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get
            {
                try
                {
                    // Sorts after Update2's Id, so the key Update2 drops is gone before this
                    // migration adds it back.
                    return "201409190539082_DraraLixObjects_Version1B_Update3";
                }
                catch (System.Exception ex)
                {
                    DraraLix.ErrorLog.ErrorLog.Instance.LogException(ex, this);

                    throw;
                }
            }
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get
            {
                try
                {
                    return null;
                }
                catch (System.Exception ex)
                {
                    DraraLix.ErrorLog.ErrorLog.Instance.LogException(ex, this);

                    throw;
                }
            }
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get
            {
                try
                {
                    return Resources.GetString("Target");
                }
                catch (System.Exception ex)
                {
                    DraraLix.ErrorLog.ErrorLog.Instance.LogException(ex, this);

                    throw;
                }
            }
        }
    }
}
