/*
 * Drops the key from ExternalDataPointCollectionErrors to SystemConfigurations and moves the key
 * from MeterPowerSystemResourceLists to SystemConfigurations onto a different principal column.
 * Both drops run before the add, and Update3 later adds back a key with the same table, column and
 * principal as the first drop.
 */
namespace DraraLix.DataLayer.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed class DraraLixObjects_Version1B_Update2 : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(DraraLixObjects_Version1B_Update2));

        public DraraLixObjects_Version1B_Update2()
        {
        }

        public override void Up()
        {
            try
            {
                // Until a key is added again, ImportConfigurationID values are not checked against
                // SystemConfigurations.
                this.DropForeignKey("ExternalDataPointCollectionErrors", "ImportConfigurationID", "SystemConfigurations");
                // The key added next has the same dependent table, column and principal table, so
                // Entity Framework gives it the same default name; dropping first keeps the two
                // from clashing.
                this.DropForeignKey("MeterPowerSystemResourceLists", "PowerSystemResourceListID", "SystemConfigurations");
                // It now targets MeterPowerSystemResourceListID instead of the primary key, and
                // without cascade delete a SystemConfigurations row still referenced by link rows
                // cannot be deleted.
                this.AddForeignKey("MeterPowerSystemResourceLists", "PowerSystemResourceListID", "SystemConfigurations", "MeterPowerSystemResourceListID", cascadeDelete: false);
            }
            catch (System.Exception ex)
            {
                DraraLix.ErrorLog.ErrorLog.Instance.LogException(ex, this);

                throw;
            }
        }

        public override void Down()
        {
            try
            {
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
                    // This Id sorts before those of 1B_5 and 1B_6, since its leading digits are
                    // smaller, so Entity Framework applies this migration first.
                    return "201409110249179_DraraLixObjects_Version1B_Update2";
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
