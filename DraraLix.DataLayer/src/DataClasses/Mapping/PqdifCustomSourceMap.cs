/*
 * Configures how Entity Framework maps CustomSource rows. It sets a four-part composite key,
 * length limits on text columns, and a required link to a parent DataSource whose foreign key is
 * the first three key parts. As a result, Id only has to be unique within its data source, and
 * deleting a data source deletes its custom sources.
 */
using System.Data.Entity.ModelConfiguration;

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    public class PqdifCustomSourceMap : EntityTypeConfiguration<CustomSource>
    {
        public PqdifCustomSourceMap()
        {
            //Primary Key
            this.HasKey(t => new { t.FileId, t.ContainerId, t.DataSourceId, t.Id });
            // Values for these three key parts come from the application rather than the database,
            // so they must be set before insert; FileId is left to Entity Framework's conventions.
            this.Property(t => t.ContainerId).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            this.Property(t => t.DataSourceId).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);
            this.Property(t => t.Id).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            // Properties
            this.Property(t => t.InstrumentModelName).HasMaxLength(100);
            this.Property(t => t.InstrumentModelNumber).HasMaxLength(100);
            this.Property(t => t.LastEditor).HasMaxLength(30);

            // Primitive type properties
            this.Property(t => t.FileId);
            this.Property(t => t.ContainerId);
            this.Property(t => t.DataSourceId);
            this.Property(t => t.Id);
            this.Property(t => t.InstrumentModelName);
            this.Property(t => t.InstrumentModelNumber);
            this.Property(t => t.InstrumentType);
            this.Property(t => t.LastEditor);
            this.Property(t => t.LastEditDate);

            // Relationships
            this.HasRequired(t => t.DataSource)
                .WithMany(t => t.CustomSources)
                .HasForeignKey(d => new { d.FileId, d.ContainerId, d.DataSourceId })
                .WillCascadeOnDelete(true);

        }
    }
}
