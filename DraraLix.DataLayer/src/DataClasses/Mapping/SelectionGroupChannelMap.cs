/*
 * Configures the Entity Framework mapping for SelectionGroupChannel rows. It sets a three-part
 * key, column lengths and names, and a required link to SelectionGroup through SelectionGroupId.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using DraraLix.DataLayer.DataClasses;

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    public class SelectionGroupChannelMap : EntityTypeConfiguration<SelectionGroupChannel>
    {
        public SelectionGroupChannelMap()
        {
            // Primary Key
            this.HasKey(t => new { t.SelectionGroupId, t.SourceId, t.ChannelId });

            // Properties
            this.Property(t => t.SelectionGroupId)
                .IsRequired()
                .HasMaxLength(5);

            this.Property(t => t.SourceId)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            this.Property(t => t.ChannelId)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            this.Property(t => t.LastEditor)
                .HasMaxLength(30);

            // Table & Column Mappings
            this.ToTable("SelectionGroupChannel");
            this.Property(t => t.SelectionGroupId).HasColumnName("SelectionGroupId");
            this.Property(t => t.SourceId).HasColumnName("SourceId");
            this.Property(t => t.ChannelId).HasColumnName("ChannelId");
            this.Property(t => t.LastEditor).HasColumnName("LastEditor");
            this.Property(t => t.LastEditDate).HasColumnName("LastEditDate");

            // Relationships
            this.HasRequired(t => t.SelectionGroup)
                .WithMany(t => t.SelectedChannels)
                .HasForeignKey(d => d.SelectionGroupId);
        }
    }
}
