/*
 * Removes the two foreign keys that tie SystemConfigurations to MeterPowerSystemResourceLists and
 * to BaselinePeriodDurations, and Down puts them back with cascade delete. Each call names the
 * dependent table, its column and the principal table, from which Entity Framework builds the
 * constraint name, so those three must match the ones used when the key was created.
 */
namespace DraraLix.DataLayer.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed class DraraLixObjects_Version1B_6 : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(DraraLixObjects_Version1B_6));

        public DraraLixObjects_Version1B_6()
        {
        }

        public override void Up()
        {
            try
            {
                // With these keys gone, SystemConfigurations can hold list and duration IDs that
                // have no matching row in the principal tables.
                this.DropForeignKey("SystemConfigurations", "MeterPowerSystemResourceListID", "MeterPowerSystemResourceLists");
                this.DropForeignKey("SystemConfigurations", "BaselinePeriodDurationID", "BaselinePeriodDurations");
            }
            catch (System.Exception ex)
            {
                DraraLix.ErrorLog.ErrorLog.Instance.LogException(ex, this);

                throw;
            }
        }

        /// <summary>
        /// Down adds back the two keys that Up drops, each pointing from SystemConfigurations
        /// to the primary key of its principal table.
        /// </summary>
        public override void Down()
        {
            try
            {
                // Cascade delete means removing a referenced MeterPowerSystemResourceLists row
                // also removes the configuration rows that point at it.
                this.AddForeignKey("SystemConfigurations", "MeterPowerSystemResourceListID", "MeterPowerSystemResourceLists", cascadeDelete: true);
                this.AddForeignKey("SystemConfigurations", "BaselinePeriodDurationID", "BaselinePeriodDurations", cascadeDelete: true);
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
                    // Sorted with the other migration Ids to place this one, and recorded as
                    // applied once Up succeeds.
                    return "201504010022550_DraraLixObjects_Version1B_6";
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
                    // The lookup base name is this type's full name, so a rename breaks this read.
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
