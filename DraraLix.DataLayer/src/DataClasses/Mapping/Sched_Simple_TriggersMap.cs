/*
 * Configures the EF6 mapping of Sched_Simple_Trigger to quartz.Sched_Simple_Triggers, keyed by
 * scheduler name, trigger name and trigger group together, so a trigger name may repeat across
 * groups or schedulers.
 */
using System.Data.Entity.ModelConfiguration;

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    public class Sched_Simple_TriggersMap : EntityTypeConfiguration<Sched_Simple_Trigger>
    {
        public Sched_Simple_TriggersMap()
        {
            // Primary Key
            this.HasKey(t => new { t.Sched_Name, t.Trigger_Name, t.Trigger_Group });

            // Properties
            this.Property(t => t.Sched_Name)
                .IsRequired()
                .HasMaxLength(100);

            this.Property(t => t.Trigger_Name)
                .IsRequired()
                .HasMaxLength(150);

            this.Property(t => t.Trigger_Group)
                .IsRequired()
                .HasMaxLength(150);

            // Table & Column Mappings
            this.ToTable("Sched_Simple_Triggers", "quartz");
            // Property returns the same configuration each time, so these column names add to the
            // required and length rules set above rather than replacing them.
            this.Property(t => t.Sched_Name).HasColumnName("SCHED_NAME");
            this.Property(t => t.Trigger_Name).HasColumnName("TRIGGER_NAME");
            this.Property(t => t.Trigger_Group).HasColumnName("TRIGGER_GROUP");
            // The three counters get no size or required rule here, so EF conventions for their
            // types decide them.
            this.Property(t => t.Repeat_Count).HasColumnName("REPEAT_COUNT");
            this.Property(t => t.Repeat_Interval).HasColumnName("REPEAT_INTERVAL");
            this.Property(t => t.Times_Triggered).HasColumnName("TIMES_TRIGGERED");
        }
    }
}
