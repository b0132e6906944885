/*
 * Configures how Entity Framework maps Channel to the database: a composite key of SourceId and
 * Id, required and length-capped string columns, properties left unmapped, and required links to
 * Source and Unit.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    public class ChannelMap : EntityTypeConfiguration<Channel>
    {
        /// <summary>
        /// All mapping rules are set in the constructor, so they are in place as soon as an
        /// instance exists.
        /// </summary>
        public ChannelMap()
        {
            // Primary Key
            this.HasKey(t => new { t.SourceId, t.Id });

            // Properties
            this.Property(t => t.SourceId)
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // Neither key part is generated by the database, so both SourceId and Id must be set
            // before a Channel is inserted, and the pair must be unique.
            this.Property(t => t.Id)
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            this.Property(t => t.Tag)
                .IsRequired()
                .HasMaxLength(50);

            this.Property(t => t.Description)
                .HasMaxLength(250);

            this.Property(t => t.UnitStr)
                .HasMaxLength(50);

            this.Property(t => t.OpcItemPath)
                .HasMaxLength(250);

            this.Property(t => t.Calculation)
                .HasMaxLength(250);

            this.Property(t => t.LastEditor)
                .HasMaxLength(30);

            this.Property(t => t.EclFunction)
                .HasMaxLength(100);

            this.Property(t => t.Group)
                .IsRequired()
                .HasMaxLength(50);

            this.Property(t => t.ChannelName)
                .HasMaxLength(50);

            // Ignore Properties
            this.Ignore(t => t.ChannelType);
            // Ignored properties get no column, so their values are neither saved nor loaded.
            this.Ignore(t => t.RegisterType);
            this.Ignore(t => t.DataType);
            this.Ignore(t => t.FactorDataType);
            this.Ignore(t => t.NextCollectTime);
            this.Ignore(t => t.LastRecordedValue);
            this.Ignore(t => t.LastStoredRecordedValue);
            this.Ignore(t => t.IsNew);
            this.Ignore(t => t.IsSelected);
            
            // Relationships
            this.HasRequired(t => t.Source)
                .WithMany(t => t.Channels)
                .HasForeignKey(t => t.SourceId);
            // The required relationship makes UnitId a non-nullable foreign key, so every Channel
            // must reference an existing Unit.
            this.HasRequired(t => t.Unit)
                .WithMany(t => t.Channels)
                .HasForeignKey(t => t.UnitId);
        }
    }
}
