/*
 * Maps the DataSource entity to the "DataSource" table through Entity Framework's fluent
 * configuration. It sets a three-part key of FileId, ContainerId and Id, caps string lengths,
 * names each column, and ties every data source to one Container. The configuration takes effect
 * only when it is registered with the model builder.
 */
using System;
using System.Data.Entity.ModelConfiguration;
using DraraLix.DataLayer.Helpers;

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    public class PqdifDataSourceMap : EntityTypeConfiguration<DataSource>
    {
        public PqdifDataSourceMap()
        {
            // Composite key
            HasKey(ds => new { ds.FileId, ds.ContainerId, ds.Id });

            // Both key parts are marked as not database-generated, so the caller must assign
            // ContainerId and Id before saving.
            Property(ds => ds.ContainerId)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            Property(ds => ds.Id)
                .HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            Property(ds => ds.CoordinatesString).HasMaxLength(100);
            Property(ds => ds.Location).HasMaxLength(100);
            // Name is the only string property marked required, so a null Name fails validation
            // and its column is NOT NULL.
            Property(ds => ds.Name).IsRequired().HasMaxLength(100);
            Property(ds => ds.Owner).HasMaxLength(100);
            Property(ds => ds.SerialNumber).HasMaxLength(100);
            Property(ds => ds.TimeZone).HasMaxLength(100);
            Property(ds => ds.Version).HasMaxLength(100);
            // LastEditor is capped at 30 characters, while the other limited strings allow 100.
            Property(ds => ds.LastEditor).HasMaxLength(30);

            ToTable("DataSource");

            // Column-name casing varies from column to column, so each name must match the table
            // exactly.
            Property(ds => ds.FileId).HasColumnName("fileId");
            Property(ds => ds.ContainerId).HasColumnName("containerId");
            Property(ds => ds.Id).HasColumnName("Id");

            Property(ds => ds.CoordinatesString).HasColumnName("coordinatesString");
            Property(ds => ds.DataSourceType).HasColumnName("dataSourceType");
            Property(ds => ds.Effective).HasColumnName("effective");
            Property(ds => ds.Equipment).HasColumnName("Equipment");
            Property(ds => ds.Location).HasColumnName("Location");
            Property(ds => ds.Name).HasColumnName("name");
            Property(ds => ds.Owner).HasColumnName("Owner");
            Property(ds => ds.SerialNumber).HasColumnName("serialNumber");
            Property(ds => ds.TimeZone).HasColumnName("timeZone");
            Property(ds => ds.Vendor).HasColumnName("vendor");
            Property(ds => ds.Version).HasColumnName("Version");
            Property(ds => ds.LastEditor).HasColumnName("LastEditor");
            Property(ds => ds.LastEditDate).HasColumnName("LastEditDate");

            // Define relationship to Container
            HasRequired(ds => ds.Container)
                .WithMany(c => c.DataSources)
                .HasForeignKey(ds => new { ds.FileId, ds.ContainerId })
                .WillCascadeOnDelete(true);
        }
    }
}
