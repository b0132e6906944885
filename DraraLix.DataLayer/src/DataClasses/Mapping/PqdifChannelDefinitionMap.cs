/*
 * Maps ChannelDefinition entities to the PqdifChannelDefinition table with Entity Framework's
 * fluent configuration: a four-part composite key, length limits on text columns, column names
 * fetched from ManifestResourceLoader.GetString2, and a required link to a data source. All of it
 * runs in the constructor, so the mapping is fixed once an instance is built.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using Support;

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    public class PqdifChannelDefinitionMap : EntityTypeConfiguration<ChannelDefinition>
    {
        public PqdifChannelDefinitionMap()
        {
            // FileId, ContainerId and DataSourceId lead the key so the same Id can repeat under
            // different data sources; those three parts also form the foreign key at the end.
            this.HasKey(o => new { o.FileId, o.ContainerId, o.DataSourceId, o.Id });

            // Database generation is off for these key parts, so callers must assign their values
            // before inserting a row.
            this.Property(o => o.ContainerId)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            this.Property(o => o.DataSourceId)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            this.Property(o => o.Id)
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // These limits set column sizes, and Entity Framework validation rejects longer values
            // when saving.
            this.Property(o => o.ChannelName)
                .HasMaxLength(100);

            this.Property(o => o.GroupName)
                .HasMaxLength(100);

            this.Property(o => o.OtherChannelIdentifier)
                .HasMaxLength(100);

            this.Property(o => o.QuantityName)
                .HasMaxLength(100);

            this.Property(o => o.LastEditor)
                .HasMaxLength(30);

            this.ToTable("PqdifChannelDefinition");

            // Each column name comes from GetString2 by index rather than from a literal, so the
            // stored column name need not match the property name.
            this.Property(o => o.FileId)
                .HasColumnName(ManifestResourceLoader.GetString2(1897));

            this.Property(o => o.ContainerId)
                .HasColumnName(ManifestResourceLoader.GetString2(1910));

            this.Property(o => o.DataSourceId)
                .HasColumnName(ManifestResourceLoader.GetString2(1933));

            this.Property(o => o.Id)
                .HasColumnName(ManifestResourceLoader.GetString2(1));
            
            this.Property(o => o.ChannelName)
                .HasColumnName(ManifestResourceLoader.GetString2(1447));

            this.Property(o => o.GroupName)
                .HasColumnName(ManifestResourceLoader.GetString2(1958));

            this.Property(o => o.OtherChannelIdentifier)
                .HasColumnName(ManifestResourceLoader.GetString2(1977));

            this.Property(o => o.Phase)
                .HasColumnName(ManifestResourceLoader.GetString2(2022));

            this.Property(o => o.PhysicalChannel)
                .HasColumnName(ManifestResourceLoader.GetString2(2033));

            this.Property(o => o.PrimarySeriesIndex)
                .HasColumnName(ManifestResourceLoader.GetString2(2064));

            this.Property(o => o.QuantityMeasured)
                .HasColumnName(ManifestResourceLoader.GetString2(2101));

            this.Property(o => o.QuantityName)
                .HasColumnName(ManifestResourceLoader.GetString2(2134));

            this.Property(o => o.QuantityType)
                .HasColumnName(ManifestResourceLoader.GetString2(2159));

            this.Property(o => o.LastEditor)
                .HasColumnName(ManifestResourceLoader.GetString2(936));
            
            this.Property(o => o.LastEditDate)
                .HasColumnName(ManifestResourceLoader.GetString2(957));

            // Every channel definition needs a data source, matched on the three leading key
            // parts; deleting a data source deletes its channel definitions too.
            this.HasRequired(o => o.DataSource)
                .WithMany(o => o.ChannelDefinitions)
                .HasForeignKey(o => new { o.FileId, o.ContainerId, o.DataSourceId })
                .WillCascadeOnDelete(true);
        }
    }
}
