/*
 * Adds a non-null boolean column whose table and column names are read from this type's resources,
 * and links PowerSystemResourceGroupPowerSystemResourceLists to the group and list tables with
 * cascading keys. Down reads the same two resource keys, so their values must stay the same for
 * both directions to touch the same column.
 */
namespace DraraLix.DataLayer.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed class DraraLixObjects_Version1B_Update4 : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(DraraLixObjects_Version1B_Update4));

        public DraraLixObjects_Version1B_Update4()
        {
        }

        public override void Up()
        {
            try
            {
                // Names are resolved at run time, so changing the resource values after Up has run
                // would make Down drop a different column.
                this.AddColumn(Resources.GetString("DraraLixCompanyName"), Resources.GetString("DraraLixName"), c =>
                {
                    // An exception from the column builder is logged with the builder as context
                    // and rethrown to AddColumn.
                    try
                    {
                        return c.Boolean(nullable: false);
                    }
                    catch (System.Exception ex)
                    {
                        DraraLix.ErrorLog.ErrorLog.Instance.LogException(ex, c);

                        throw;
                    }
                });
                // With both keys cascading, deleting a group or a list removes its link rows:
                // removing list 5 clears every row with PowerSystemResourceListID 5.
                this.AddForeignKey("PowerSystemResourceGroupPowerSystemResourceLists", "PowerSystemResourceGroupID", "PowerSystemResourceGroups", "ID", cascadeDelete: true);
                this.AddForeignKey("PowerSystemResourceGroupPowerSystemResourceLists", "PowerSystemResourceListID", "PowerSystemResourceLists", "ID", cascadeDelete: true);
            }
            catch (System.Exception ex)
            {
                DraraLix.ErrorLog.ErrorLog.Instance.LogException(ex, this);

                throw;
            }
        }

        /// <summary>
        /// Down drops the resource-named column, then drops the group and list keys that Up added.
        /// </summary>
        public override void Down()
        {
            try
            {
                // Reads the same resource keys as Up to find the column to drop.
                this.DropColumn(Resources.GetString("DraraLixCompanyName"), Resources.GetString("DraraLixName"));
                this.DropForeignKey("PowerSystemResourceGroupPowerSystemResourceLists", "PowerSystemResourceGroupID", "PowerSystemResourceGroups");
                this.DropForeignKey("PowerSystemResourceGroupPowerSystemResourceLists", "PowerSystemResourceListID", "PowerSystemResourceLists");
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
                    // Sorts after Update3's Id and before Update5's, which fixes where this
                    // migration runs among them.
                    return "201502252249483_DraraLixObjects_Version1B_Update4";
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
                    // Model snapshot after this migration, read from the resource set named after
                    // this type.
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
