/*
 * Tells Entity Framework how to store RecordedValueHistory rows in the RecordedValue_History
 * table, with a composite key, 50-character text columns and explicit column names.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    public class RecordedValuesHistoryMap : EntityTypeConfiguration<RecordedValueHistory>
    {
        public RecordedValuesHistoryMap()
        {
            // Rows are identified by timestamp, source and channel together, so there is one value
            // per source and channel per instant.
            HasKey(x => new { x.Timestamp, x.SourceId, x.ChannelId });

            // These key ids come from the application, not the database, so callers must set them
            // before saving.
            Property(x => x.SourceId).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.ChannelId).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.Unit).HasMaxLength(50);
            Property(x => x.Value).HasMaxLength(50);
            Property(x => x.DeltaValue).HasMaxLength(50);
            Property(x => x.SourceTag).HasMaxLength(50);
            Property(x => x.ChannelTag).HasMaxLength(50);

            ToTable("RecordedValue_History");

            // Raw SQL must use these column names rather than the property names.
            Property(x => x.Timestamp).HasColumnName("datetime2");
            Property(x => x.SourceId).HasColumnName("Source_Id");
            Property(x => x.ChannelId).HasColumnName("Channel_Id");

            Property(x => x.Unit).HasColumnName("unit");
            Property(x => x.Value).HasColumnName("value");
            Property(x => x.DeltaValue).HasColumnName("deltavalue");
            Property(x => x.SourceTag).HasColumnName("sourcetag");
            Property(x => x.ChannelTag).HasColumnName("channeltag");
        }
    }
}
