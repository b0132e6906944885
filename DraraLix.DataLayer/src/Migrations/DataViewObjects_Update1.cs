/*
 * Defines a reversible schema change to tblDataViewChannelSetting: Up adds two columns, makes
 * three integer columns non-nullable and drops one, and Down undoes each step in reverse order.
 * The IMigrationMetadata members give the framework this migration's identity and its stored
 * target model.
 */
namespace DraraLix.DataLayer.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    using DraraLix.DataLayer.EfClasses;

    public sealed class DataViewObjects_Update1 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DataViewObjects_Update1));

        public override void Up()
        {
            AddColumn("tblDataViewChannelSetting", "AutoScale", c => c.Double(nullable: false));
            AddColumn("tblDataViewChannelSetting", "EnableTooltip", c => c.String());
            // Making these columns non-nullable requires that no existing row holds null in them,
            // or the alter fails.
            AlterColumn("tblDataViewChannelSetting", "DimGridOnPause", c => c.Int(nullable: false));
            AlterColumn("tblDataViewChannelSetting", "IgnoreSelectionOnPause", c => c.Int(nullable: false));
            AlterColumn("tblDataViewChannelSetting", "YMinimum", c => c.Int(nullable: false));
            DropColumn("tblDataViewChannelSetting", "RemovedColumn");
        }

        public override void Down()
        {
            // Recreates the dropped column as nullable and empty, because its earlier values are
            // not brought back.
            AddColumn("tblDataViewChannelSetting", "RemovedColumn", c => c.Int());
            AlterColumn("tblDataViewChannelSetting", "YMinimum", c => c.Int());
            AlterColumn("tblDataViewChannelSetting", "IgnoreSelectionOnPause", c => c.Int());
            AlterColumn("tblDataViewChannelSetting", "DimGridOnPause", c => c.Int());
            DropColumn("tblDataViewChannelSetting", "EnableTooltip");
            DropColumn("tblDataViewChannelSetting", "AutoScale");
        }

        /// <summary>
        /// Entity Framework orders migrations by this Id and records it once applied, so changing
        /// it makes the migration look unapplied.
        /// </summary>
        string IMigrationMetadata.Id
        {
            get { return "201506230212568_DataViewObjects_Update1"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            // Reads the stored model snapshot from the resources embedded under this class's type.
            get { return Resources.GetString("Target"); }
        }
    }
}
