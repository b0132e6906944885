/*
 * Maps the Sched_Cron_Trigger entity onto the Sched_Cron_Triggers table for Entity Framework,
 * setting its composite key, string column sizes and column names.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace DraraLix.DataLayer.DataClasses.Mapping
{
    public class Sched_Cron_TriggersMap : EntityTypeConfiguration<Sched_Cron_Trigger>
    {
        public Sched_Cron_TriggersMap()
        {
            // A row is identified by the three names together, and the anonymous type's member
            // order sets the key order that lookups by key values expect.
            this.HasKey(t => new { t.Sched_Name, t.Trigger_Name, t.Trigger_Group });

            // These maximum lengths size the string columns when the schema is created from this
            // model.
            this.Property(t => t.Sched_Name)
                .HasMaxLength(100);

            this.Property(t => t.Trigger_Name)
                .HasMaxLength(150);

            this.Property(t => t.Trigger_Group)
                .HasMaxLength(150);

            this.Property(t => t.Cron_Expression)
                .HasMaxLength(120);

            this.Property(t => t.Time_Zone_Id)
                .HasMaxLength(80);

            this.ToTable("Sched_Cron_Triggers");

            // Naming columns explicitly keeps the table mapping fixed even if a property is later
            // renamed.
            this.Property(t => t.Sched_Name).HasColumnName(@"Sched_Name");
            this.Property(t => t.Trigger_Name).HasColumnName(@"Trigger_Name");
            this.Property(t => t.Trigger_Group).HasColumnName(@"Trigger_Group");
            this.Property(t => t.Cron_Expression).HasColumnName(@"Cron_Expression");
            this.Property(t => t.Time_Zone_Id).HasColumnName(@"Time_Zone_Id");
        }
    }
}
