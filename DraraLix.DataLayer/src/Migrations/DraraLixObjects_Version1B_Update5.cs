/*
 * Ties each RecenterValidationBaselineCalendars row to a location by making its own primary key a
 * foreign key to Locations.ID. Because one column is both keys, each location can have at most one
 * validation calendar, and the calendar's ID must equal that location's ID.
 */
namespace DraraLix.DataLayer.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed class DraraLixObjects_Version1B_Update5 : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(DraraLixObjects_Version1B_Update5));

        public DraraLixObjects_Version1B_Update5()
        {
        }

        public override void Up()
        {
            try
            {
                // A calendar row with ID 7 can only be inserted while location 7 exists, and
                // deleting location 7 deletes that row through cascade delete. Existing rows whose
                // ID matches no location keep the key from being created.
                this.AddForeignKey("RecenterValidationBaselineCalendars", "ID", "Locations", "ID", cascadeDelete: true);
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
                    // Sorts after every other Update Id and before those of 1B_5 and 1B_6.
                    return "201503130425585_DraraLixObjects_Version1B_Update5";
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
                    // Entity Framework takes this resource as the model after this migration.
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
