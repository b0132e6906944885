/*
 * Maps Sched_Blob_Trigger to the Sched_Blob_Triggers table with a three-part key of scheduler
 * name, trigger name and trigger group, each required and length-limited, plus a Blob_Data column.
 */
using System.Data.Entity.ModelConfiguration;

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    public class Sched_Blob_TriggersMap : EntityTypeConfiguration<Sched_Blob_Trigger>
    {
        public Sched_Blob_TriggersMap()
        {
            // Primary Key
            this.HasKey(t => new { t.Sched_Name, t.Trigger_Name, t.Trigger_Group });

            // Properties
            this.Property(t => t.Sched_Name)
                .IsRequired()
                .HasMaxLength(100);

            // DbSet.Find takes key values in the key's order: Sched_Name, Trigger_Name,
            // Trigger_Group.
            this.Property(t => t.Trigger_Name)
                .IsRequired()
                .HasMaxLength(150);

            this.Property(t => t.Trigger_Group)
                .IsRequired()
                .HasMaxLength(150);

            // Table & Column Mappings
            this.ToTable("Sched_Blob_Triggers");
            this.Property(t => t.Sched_Name).HasColumnName("Sched_Name");
            this.Property(t => t.Trigger_Name).HasColumnName("Trigger_Name");
            this.Property(t => t.Trigger_Group).HasColumnName("Trigger_Group");
            // Blob_Data has no size or required setting, so it uses convention defaults.
            this.Property(t => t.Blob_Data).HasColumnName("Blob_Data");
        }
    }
}
