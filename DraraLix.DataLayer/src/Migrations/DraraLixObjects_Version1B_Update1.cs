/*
 * Adds three foreign keys that point from the resource-list, baseline and exclusion tables at
 * columns of SystemConfigurations, each with cascading delete. Entity Framework's migrator calls
 * Up to apply the step and Down to revert it. Each member catches any exception, logs it through
 * the shared error-log instance with this migration as context, and rethrows it. The
 * IMigrationMetadata members supply the identifier, a null source model and a target model read
 * from resources.
 */
namespace DraraLix.DataLayer.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    /// <summary>
    /// Adds foreign keys from the resource-list, baseline and exclusion tables to
    /// SystemConfigurations, each with cascading delete.
    /// </summary>
    public sealed class DraraLixObjects_Version1B_Update1 : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        /// <summary>
        /// Resolves resources named after this type's full name, so the Target string must be
        /// embedded under that name.
        /// </summary>
        readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(DraraLixObjects_Version1B_Update1));

        public DraraLixObjects_Version1B_Update1()
        {
        }

        public override void Up()
        {
            try
            {
                // Here SystemConfigurations is the principal. Deleting a configuration row deletes
                // the matching resource-list rows.
                this.AddForeignKey("MeterPowerSystemResourceLists", "PowerSystemResourceListID", "SystemConfigurations", "MeterPowerSystemResourceListID", cascadeDelete: true);
                // A configuration row's delete also removes BaselinePeriodDurations rows whose ID
                // equals its BaselinePeriodDurationID.
                this.AddForeignKey("BaselinePeriodDurations", "ID", "SystemConfigurations", "BaselinePeriodDurationID", cascadeDelete: true);
                this.AddForeignKey("GeneralExclusionCalendars", "ID", "SystemConfigurations", "GeneralExclusionCalendarID", cascadeDelete: true);
            }
            catch (System.Exception ex)
            {
                DraraLix.ErrorLog.ErrorLog.Instance.LogException(ex, this);

                // The bare throw keeps the original stack trace, so the migration still fails
                // after logging.
                throw;
            }
        }

        /// <summary>
        /// Down drops the three keys that Up added, in reverse order.
        /// </summary>
        public override void Down()
        {
            try
            {
                // A key is found by dependent table, dependent column and principal table, which
                // match the arguments Up used.
                this.DropForeignKey("GeneralExclusionCalendars", "ID", "SystemConfigurations");
                this.DropForeignKey("BaselinePeriodDurations", "ID", "SystemConfigurations");
                this.DropForeignKey("MeterPowerSystemResourceLists", "PowerSystemResourceListID", "SystemConfigurations");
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
                    // Entity Framework orders migrations by this identifier, and its leading
                    // timestamp digits decide the order.
                    return "201504011629450_DraraLixObjects_Version1B_Update1";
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
                    // Returning null supplies no source model for this step.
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
                    // ResourceManager.GetString returns null when no "Target" entry exists.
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
