/*
 * Maps the Recovery entity to the Recovery table for Entity Framework, keyed on Id stored in
 * column ID.
 */
using System.Data.Entity.ModelConfiguration;

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    public class RecoveryMap : EntityTypeConfiguration<Recovery>
    {
        public RecoveryMap()
        {
            this.HasKey(e => e.Id);
            this.ToTable("Recovery");
            this.Property(e => e.Id).HasColumnName("ID");
            // These bare Property calls add no settings, so each column keeps its convention name
            // and type.
            this.Property(e => e.Timestamp);
            this.Property(e => e.SourceId);
            this.Property(e => e.StartDate);
            this.Property(e => e.EndDate);
            this.Property(e => e.ProcessTime);
            this.Property(e => e.ChannelId);
        }
    }
}
